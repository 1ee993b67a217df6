/*
 * Shows the outcome panel after a duel: result 0, 1 or 2 selects one of three sub-panels. Results
 * 1 and 2 show maxWinTimes as digit sprites, and result 2 also offers an extra reward that can be
 * claimed or viewed. One instance at a time is kept in the static duelResult. CreateDuelResult
 * builds it only when none exists, and Show registers it. Closing after result 2 without a claimed
 * reward first asks for confirmation through a message panel and destroys the object only from
 * that panel's callback.
 */
using System;
using UnityEngine;

public class DuelResult : ManagerBase
{
	public static DuelResult duelResult;
	public DuelItem duelItem;
	public UISprite[] sprite;
	/// <summary>
	/// The {0} slot is filled with 3 minus roundWin.
	/// </summary>
	public const string txt = "再获得{0}连胜，可获取3连胜宝箱！";
	public UILabel labText;
	public GameObject[] panel;
	public GameObject UI;

	bool isGetReward = false;
	int result;

	private EventHandler handler;

	/// <summary>
	/// panel[0..2] each match one result value, and panel[3] is shown for every result except 2.
	/// seDel on the opponent item is set only for result 0.
	/// </summary>
	public void Show(int result)
	{
		duelResult = this;
		DuelManager.isDuel = false;
		duelItem.seDel = result == 0;
		duelItem.Show(GameData.DuelRolesItem[GameData.DuelIndex]);
		panel[0].SetActive(0 == result);
		panel[1].SetActive(1 == result);
		panel[2].SetActive(2 == result);
		panel[3].SetActive(!(2 == result));
		this.result = result;

		if (result == 0)
		{
		}
		else if (result == 1)
		{
			// Shows the tens digit only from 10 up. For example, maxWinTimes 13 gives "2-1" and
			// "2-3".
			sprite[0].gameObject.SetActive(GameData.role.maxWinTimes >= 10);
			if (GameData.role.maxWinTimes >= 10)
            {
                sprite[0].spriteName = "2-" + GameData.role.maxWinTimes / 10;
            }
            sprite[1].spriteName = "2-" + GameData.role.maxWinTimes % 10;
		}
		else if (result == 2)
		{
			// Result 2 starts with the reward unclaimed and clears the cached opponent list, so
			// the next panel must fetch a fresh one.
			isGetReward = false;
			sprite[2].gameObject.SetActive(GameData.role.maxWinTimes >= 10);
			if (GameData.role.maxWinTimes >= 10)
            {
                sprite[2].spriteName = "2-" + GameData.role.maxWinTimes / 10;
            }
            sprite[3].spriteName = "2-" + GameData.role.maxWinTimes % 10;
			GameData.DuelRolesItem = null;
		}
		// For example, roundWin 1 fills the text with 2.
		labText.text = string.Format(txt, 3 - GameData.role.roundWin);
	}

	public void Close()
	{
		// Closing after result 2 with the reward unclaimed only opens message 140103 and returns.
		// The cached handler destroys this object once that message panel calls it back, and on
		// this path the duel entry UI is not reopened from here.
		if (!isGetReward && result == 2)
		{
			if (handler == null)
			{
				handler = new EventHandler (Closeed);
			}

			GameData.ShowMsgPanel(GameData.MsgData["140103"],handler);
			return;
		}
		Closeed(null, null);
		ToolManager.OpenPrefabUI(BtnType.duel);
	}

	private void Closeed(object sender, EventArgs e)
	{
		Destroy(gameObject);
	}

	#region 下一场
	public void NextDuel()
	{
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 702001);
		LoadDataBase.loadDataBase.SendData(new GetDuelItemInfo(sendData));
	}
	#endregion


	public override void UpDataPanel(DataBase data)
	{
		base.UpDataPanel(data);
	}

	public void CallDuel(EEJson json)
	{
		int rs = json.getInt("rs");
		if (rs == 1)
		{      
			GameData.ShowFightRewardInfo();
			Destroy(this.gameObject);
		}
		else
		{

		}
	}

	#region 领取额外奖励
	public void GetReward()
	{
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 702007);
		LoadDataBase.loadDataBase.SendData(new GetRewardInfo(sendData));
	}

	/// <summary>
	/// The claim flag is set only when rs is 1, but a new opponent list is requested whatever the
	/// reply was.
	/// </summary>
	public void CallGetReward(EEJson json)
	{
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			isGetReward = true;
		}
		NextDuel();
	}
	#endregion

	#region 显示奖励战报
	/// <summary>
	/// Hands this object to the new reward panel and hides it. DuelReward.Close reactivates it when
	/// that panel closes.
	/// </summary>
	public void ShowReward()
	{
		GameObject go = (GameObject)Instantiate((GameObject)Resources.Load("GUI/MainUI/panel(领取决斗连胜奖励)"));
		go.transform.parent = GameData.IdtParent.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(0, 0, 0);
		DuelReward duelReward = go.GetComponent<DuelReward>();
		duelReward.resultPanel = this.gameObject;

		gameObject.SetActive(false);
	}
	#endregion

	#region 添加好友
	public void AddFriend()
	{
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 602005);
		sendData.setValue("roleId", GameData.DuelRolesItem[GameData.DuelIndex].id);
		sendData.setValue("type", 1);
		LoadDataBase.loadDataBase.SendData(new AddFriendInfo(sendData));
	}
	#endregion

	/// <summary>
	/// Does nothing while an instance is registered. Otherwise it loads the prefab under
	/// GameData.IdtParent, and Show stores the new instance in the static field.
	/// </summary>
	public static void CreateDuelResult(int result)
	{
		if (duelResult == null)
		{
			GameObject go = (GameObject)Instantiate((GameObject)Resources.Load("GUI/MainUI/Panel(决斗结果)"));
			go.transform.parent = GameData.IdtParent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, 0, 0);
			DuelResult duelResult = go.GetComponent<DuelResult>();
			duelResult.Show(result);
		}
	}

	public static void CloseDuelResult()
	{
		if (duelResult != null)
		{
			GameObject go = duelResult.gameObject;
			duelResult = null;
			GameObject.Destroy(go);
		}
	}
}
