using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the player runs it: a new account is sent to role choice, an account with a role
/// loads through the chain into the manor.
/// </summary>
public class LoginTests : GameStart
{
	[Fact]
	public void ANewAccountLogsInAndIsSentToRoleChoice()
	{
		LoginAndReach("newcomer", "xuanren");

		Assert.Equal("sid-newcomer", SDKInterface.sId);
		Assert.Equal("1", ServerData.sCurServerData.group);
		Assert.Equal(1, PlayerPrefs.GetInt("machineId", -1));
	}

	[Fact]
	public void AnAccountWithARoleLoadsThroughTheChainIntoTheManor()
	{
		EnterManor("veteran", "Lin");

		Assert.Equal("Lin", GameData.role.name);
		Assert.Equal(server.Commands.RoleOf("veteran").heros.Count, GameData.heros.Length);
		Assert.NotNull(GameData.MyBuilds);
		Assert.Equal("Lin", Object.FindObjectOfType<RoleItemUI>().labText[0].text);
	}
}
