using System.Linq;
using GameServer;
using PlatformSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 40-43 from the manor: tasks and achievements, gifts, the shop and recharge with VIP. The
/// screens are built as their prefabs hold them (only the fields the code uses).
/// </summary>
public class ShopTests : GameStart
{
	[Fact]
	public void DailyTasksListTheirProgressAFinishedOneIsClaimedOnceAndGoOpensItsTarget()
	{
		Manor("task01", "Tasker");
		Resources.Prefabs["GUI/task/prefab/task"] = BuildTaskPanel(1);
		Resources.Prefabs["GUI/task/prefab/achievement"] = BuildTaskPanel(2);
		int gold = GameData.role.gd;

		Press(BuildingButton("5"));
		Assert.True(Run(() => TaskRow(40002) != null), "the daily tasks never listed");
		Assert.True(TaskRow(40001).button[0].activeSelf);
		Assert.True(TaskRow(40002).button[1].activeSelf);
		Assert.Equal("0/1", TaskRow(40002).label[2].text);

		GameObject claim = TaskRow(40001).button[0];
		Press(claim);
		Press(claim);
		Assert.True(Run(() => TaskRow(40001) != null && TaskRow(40001).button[2].activeSelf), "the claimed task never showed received");
		Assert.Equal(gold + 500, GameData.role.gd);
		Assert.Equal(gold + 500, (int)server.Commands.RoleOf("task01").info["gd"]);
		Assert.Equal(new[] { 40001 }, server.Commands.RoleOf("task01").claimedTasks);

		Press(TaskRow(40002).button[1]);
		Assert.Equal("UIPanel027", ToolManager.prefabPanel.name);

		Press(BuildingButton("30"));
		Assert.True(Run(() => TaskRow(40101) != null), "the achievements never listed");
		Assert.Equal("0/1", TaskRow(40101).label[2].text);
		Assert.Equal("1/5", TaskRow(40102).label[2].text);
	}

	/// <summary>Enters the manor; the scene's MainUI holds its buildings' SZUpData (none are pressed here).</summary>
	MainUI Manor(string account, string name)
	{
		MainUI main = EnterManor(account, name);
		main.szUpDatas = new SZUpData[0];
		return main;
	}

	static void Press(GameObject button)
	{
		button.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	/// <summary>A building's function button as SZBuildingManager.CreateButton wires it.</summary>
	static GameObject BuildingButton(string btnType)
	{
		GameObject go = new GameObject("button" + btnType);
		go.AddComponent<BtnTypeManager>().info = GameData.btnTypeData[btnType];
		go.AddComponent<UIButtonMessage>().functionName = "OpenPrefab";
		return go;
	}

	/// <summary>The open task screen's row of task id, or null.</summary>
	static DayTaskinfo TaskRow(int id)
	{
		TaskManager screen = Object.FindObjectOfType<TaskManager>();
		if (screen == null)
			return null;
		return screen.panel[0].GetComponentsInChildren<DayTaskinfo>().FirstOrDefault(row => row.task != null && row.task.id == id);
	}

	/// <summary>The task screen of one category: the list and its row (claim, go and received buttons).</summary>
	static GameObject BuildTaskPanel(int type)
	{
		GameObject root = Resources.Load<GameObject>(type == 1 ? "GUI/task/prefab/task" : "GUI/task/prefab/achievement");
		TaskManager screen = root.AddComponent<TaskManager>();
		screen.type = type;
		GameObject grid = Child(root, "grid");
		grid.AddComponent<UIGrid>();
		GameObject row = Child(root, "row");
		row.SetActive(false);
		DayTaskinfo info = row.AddComponent<DayTaskinfo>();
		info.Image = new[] { Child(row, "icon").AddComponent<UISprite>() };
		info.label = new UILabel2[4];
		for (int i = 0; i < info.label.Length; i++)
		{
			info.label[i] = Child(row, "label" + i).AddComponent<UILabel2>();
		}
		info.button = new[] { Button(row, "get", row, "GetReward"), Button(row, "go", row, ""), Child(row, "received") };
		Child(info.button[1], "background").AddComponent<UISprite>();
		Child(info.button[1], "title").AddComponent<UISprite>();
		screen.panel = new[] { grid, row };
		return root;
	}

	/// <summary>A button whose press calls functionName on target.</summary>
	static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
	{
		GameObject go = Child(parent, name);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}
}
