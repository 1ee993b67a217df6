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
		// The list offers S1 and S2; this device last played on S2.
		PlayerPrefs.SetInt("lastServerGroup", 2);
		LoginAndReach("newcomer", "xuanren");

		Assert.Equal("sid-newcomer", SDKInterface.sId);
		Assert.Equal(new[] { "1", "2" }, ServerData.sServerList.ConvertAll(s => s.group));
		Assert.Equal("S2", ServerData.sCurServerData.name);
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

	[Fact]
	public void ARoleThatQuitInItsHiddenFirstGateLogsInBackToIt()
	{
		// Made over the wire, the role left the game before it passed its hidden first gate.
		MakeRole("quitter", "Qui");
		LoginAndReach("quitter", "gate1");

		Assert.Equal(0, GameData.nowAceVO.isPass);
		Assert.Equal(111001, GameData.nowGateVO[0].id);
	}
}
