/*
 * Drives the duel opponent panel: it shows win-streak digits, a morale bar and the price of the
 * next duel, and lets the player swipe between three opponents and send duel requests. Server
 * replies come back through UpDataPanel, which routes on the response code to CallGetDuelItem,
 * CallDuel or a plain OnEnable refresh. OnEnable rebuilds the whole view from GameData, so every
 * reply path that changes the view just calls it again. Two tween flags, isMoveCentreTP and
 * isMoveCurrTP, are set while a swipe animation runs, and each request method returns early until
 * both tween callbacks have cleared them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DuelManager : ManagerBase
{
	public static bool isDuel = false;
	public DuelItem[] duelItems;
	public UISprite[] sprite;
	public UILabel labCount;
	public UILabel labNumber;
	public GameObject[] objTemp;
	public UISprite icoTemp;//消耗图标
	public DuelItem currDuelItem;//当前显示的对手
	public UISprite duelBtnTitle;

	public static bool isResult = false;
	public static bool isWin = false;

	bool isLeftMove;

	bool isMoveCentreTP;
	bool isMoveCurrTP;
	Vector2 offVec;

	private int _type;

	// Use this for initialization
	void Start()
	{
		InvokeRepeating("SetTime", 0.01f, 0.01f);
        // The tens digit is shown only from 10 wins up. For example, winTimes 27 gives sprites
        // "2-2" and "2-7", while 7 hides the tens sprite and shows "2-7".
        sprite[0].gameObject.SetActive(GameData.role.winTimes >= 10);

        sprite[0].spriteName = "2-" + GameData.role.winTimes / 10;
        sprite[1].spriteName = "2-" + GameData.role.winTimes % 10;
		GameData.CallMsgAnchor(3);
	}


	// Update is called once per frame
	void Update()
	{

	}

	void OnEnable()
	{
		// The morale bar is drawn by stretching sprite[3] on x, and full width is 458 when mo is
		// 3. For example, mo 2 gives 916 / 3 ≈ 305.3.
		Vector3 vec = sprite[3].gameObject.transform.localScale;
		if (GameData.role.mo > 0)
		{
			vec.x = 458f * GameData.role.mo / 3f;
		}
		else
		{
			// A zero or negative morale collapses the bar to a near-zero width rather than an
			// exact 0.
			vec.x = 0.000001f;
		}
		sprite[3].gameObject.transform.localScale = vec;


		// objTemp[4] and objTemp[5] belong to the pre-duel state and are hidden once a result is
		// pending. objTemp[3] is shown only in the result state.
		objTemp[4].SetActive(!isResult);
		objTemp[5].SetActive(!isResult);

		if (isResult)
		{
			if (isWin)
			{
				duelBtnTitle.spriteName = "NewUI_v001_JD_XGZD";
			}
			else
			{
				duelBtnTitle.spriteName = "NewUI_v001_SJ_DC";
			}

			objTemp[0].SetActive(false);
			objTemp[1].SetActive(false);
			objTemp[2].SetActive(false);

			objTemp[3].SetActive(true);
		}
		else
		{
			objTemp[3].SetActive(false);
			duelBtnTitle.spriteName = "NewUI_v001_JsTx_G1"; ;

			// Adds up the stack counts of every inventory entry with this base id. The total
			// drives the count label and which of objTemp[0..2] are visible, with 0 showing
			// objTemp[0] and objTemp[2] and a positive total showing objTemp[1].
			List<Goods> listTemp = GameData.BBGoods.FindAll(x => x.baseId.Equals("4508201"));
			int num = 0;
			for (int i = 0; i < listTemp.Count; i++)
			{
				num += listTemp[i].num;
			}


			labCount.text = num.ToString();
			labCount.gameObject.SetActive(num > 0);

			objTemp[0].SetActive(num == 0);
			objTemp[1].SetActive(num > 0);
			objTemp[2].SetActive(num == 0);

			// The morale value overrides the inventory-based choice. At 0 the price is shown in
			// gold. At 1 and 2 it is shown in the other currency and objTemp[1] is forced off even
			// when num > 0. At 3 all three objects and the count label are hidden. Any other value
			// keeps the inventory-based state.
			switch (GameData.role.mo)
			{
				case 0:
					icoTemp.spriteName = "Gold_0";
					labNumber.text = "1000";
					break;
				case 1:
					icoTemp.spriteName = "YuanBao_0";
					labNumber.text = "10";
					objTemp[0].SetActive(true);
					objTemp[1].SetActive(false);
					objTemp[2].SetActive(true);
					break;
				case 2:
					icoTemp.spriteName = "YuanBao_0";
					labNumber.text = "30";
					objTemp[0].SetActive(true);
					objTemp[1].SetActive(false);
					objTemp[2].SetActive(true);
					break;
				case 3:
					labCount.gameObject.SetActive(false);
					objTemp[0].SetActive(false);
					objTemp[1].SetActive(false);
					objTemp[2].SetActive(false);
					break;
				default:
					break;
			}
			Debug.Log("决斗前士气值：" + GameData.role.mo);
		}
		duelBtnTitle.MakePixelPerfect();

		// Registers this panel as the receiver of server replies, so that UpDataPanel is called on
		// it.
		LoadDataBase.profilerPanel = this;

		// Opponent data is applied only when the server list and the UI slots have the same
		// length. Otherwise the panel stays as it was and an error is logged.
		if (GameData.DuelRolesItem != null && GameData.DuelRolesItem.Length == duelItems.Length)
		{
			for (int i = 0; i < duelItems.Length; i++)
			{
				duelItems[i].Show(GameData.DuelRolesItem[i]);
				bool flag = true;
				if (GameData.DuelIndex != i)
				{
					if (flag)
					{
						flag = false;
						duelItems[i].gameObject.transform.localPosition = new Vector3(-1300, 0, 0);
					}
					else
					{
						duelItems[i].gameObject.transform.localPosition = new Vector3(1300, 0, 0);
					}
				}
			}
		}
		else
		{
			Debug.LogError("初始化决斗面板出错,决斗对象数量不对？");
		}
	}

	public void Show()
	{

	}

	/// <summary>
	/// Routes server replies by code: 702002 answers the opponent request, 702004 answers the duel
	/// request, and 702010 only refreshes the view.
	/// </summary>
	public override void UpDataPanel(DataBase data)
	{
		base.UpDataPanel(data);

		switch (data.C)
		{
			case 702002:
				CallGetDuelItem(data.Json);
				break;
			case 702004:
				CallDuel(data.Json);
				break;
			case 702010:
				OnEnable();
				break;
			default:
				break;
		}
	}

	#region 获取对手
	/// <summary>
	/// Ignored while a swipe tween is running. Otherwise it opens the fight reward info and
	/// requests a new opponent list with code 702001, whose reply arrives as 702002.
	/// </summary>
	public void GetDuelItem()
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 702001);

		GameData.ShowFightRewardInfo();

		LoadDataBase.loadDataBase.SendData(new GetDuelItemInfo(sendData));
	}
	/**
	 * 回调
	 */
	public void CallGetDuelItem(EEJson json)
	{
		// An rs of 1 redraws the panel with the new opponents, and any other rs closes the duel
		// UI.
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			OnEnable();
		}
		else
		{
			Close();
		}
	}

	public void SetTime()
	{

	}

	public void LeftMove()
	{
		MoveTo(true);
	}

	public void RightMove()
	{
		MoveTo(false);
	}

	/// <summary>
	/// Moves the selection by one and wraps within indices 0..2, so exactly three opponent slots
	/// are assumed. For example, moving left from index 2 gives 3, which wraps to 0. The new
	/// opponent slides in from the side opposite the direction of travel while the old one slides
	/// out. Both flags stay set until the matching onFinished callback clears them.
	/// </summary>
	public void MoveTo(bool isLeftMove)
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		isMoveCentreTP = true;
		isMoveCurrTP = true;

		TweenPosition oldTP = duelItems[GameData.DuelIndex].gameObject.GetComponent<TweenPosition>();
		GameData.DuelIndex += isLeftMove ? 1 : -1;
		if (GameData.DuelIndex > 2)
		{
			GameData.DuelIndex = 0;
		}
		if (GameData.DuelIndex < 0)
		{
			GameData.DuelIndex = 2;
		}

		TweenPosition tp = duelItems[GameData.DuelIndex].gameObject.GetComponent<TweenPosition>();

		if (isLeftMove)
		{
			Move(tp, new Vector3(1300, 0, 0), new Vector3(0, 0, 0), centreMoveEnd);
			Move(oldTP, new Vector3(0, 0, 0), new Vector3(-1300, 0, 0), currMoveEnd);
		}
		else
		{
			Move(tp, new Vector3(-1300, 0, 0), new Vector3(0, 0, 0), centreMoveEnd);
			Move(oldTP, new Vector3(0, 0, 0), new Vector3(1300, 0, 0), currMoveEnd);
		}
	}

	/// <summary>
	/// Each tween runs linearly over 5 seconds. Reset rewinds it to the start before it is enabled,
	/// so a tween that already ran plays again from the new from value.
	/// </summary>
	public void Move(TweenPosition tp, Vector3 from, Vector3 to, UITweener.OnFinished onFinished)
	{
		tp.from = from;
		tp.to = to;
		tp.duration = 5;
		tp.animationCurve = AnimationCurve.Linear(0.1f, 0.1f, 1, 1);
		tp.Reset();
		tp.enabled = true;
		tp.onFinished = onFinished;
	}

	public void currMoveEnd(UITweener tw)
	{
		isMoveCurrTP = false;
	}

	public void centreMoveEnd(UITweener tw)
	{
		isMoveCentreTP = false;
	}

	/// <summary>普通战斗</summary>
	public void OrdinaryFighting()
	{
		Debug.Log(GameData.DuelIndex);
	}


	void OnDrag(Vector2 delta)
	{
		offVec += delta;
	}

	/// <summary>
	/// A press clears the drag total. On release, a horizontal drag of more than 10 units picks the
	/// direction: a positive x (dragging right) calls RightMove and a negative x calls LeftMove.
	/// Smaller drags do nothing.
	/// </summary>
	void OnPress(bool press)
	{
		if (press)
		{
			offVec = new Vector2(0, 0);
		}
		else
		{
			if (Mathf.Abs(offVec.x) > 10)
			{
				if (offVec.x > 0)
				{
					RightMove();
				}
				else
				{
					LeftMove();
				}
			}
		}
	}
	#endregion

	#region 初始化胜点
	/// <summary>
	/// Sends code 702009 unless a swipe tween is running. CallDuelDefault answers by redrawing the
	/// panel.
	/// </summary>
	public void DuelDefault()
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 702009);

		LoadDataBase.loadDataBase.SendData(new DuelDefaultInfo(sendData));
	}

	public void CallDuelDefault(EEJson json)
	{
		OnEnable();
	}
	#endregion

	#region 使用胜点 spt ... 和是否开始决斗
	public void Duel()
	{
		Duel(1);
	}


	/// <summary>
	/// While a result is pending, the button acts as "next opponent" after a win and as "close"
	/// after a loss. Otherwise it stores the type and sends code 702003 with the heroId of the
	/// currently centred opponent slot.
	/// </summary>
	public void Duel(int type)
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		if (isResult)
		{
			if (isWin)
			{
				nextDuel();
			}
			else
			{
				Close();
			}
		}
		else
		{
			_type = type;
			EEJson sendData = EEJsonCreator.createJson();
			sendData.setValue("c", 702003);
			sendData.setValue("type", type);
			sendData.setValue("roleId", duelItems[GameData.DuelIndex].heroId);
			LoadDataBase.loadDataBase.SendData(new DuelInfo(sendData));
		}
	}

	public void CallDuel(EEJson json)
	{
		// Only a failed reply does anything here: it destroys the fight reward panel.
		int rs = json.getInt("rs");
		if (rs == 1)
		{
		}
		else
		{
			CloseDuelPanel();
		}
	}
	#endregion

	#region 下一场
	/// <summary>
	/// Same request as GetDuelItem (code 702001 after opening the fight reward info), reached from
	/// Duel after a win.
	/// </summary>
	public void nextDuel()
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 702001);

		GameData.ShowFightRewardInfo();


		LoadDataBase.loadDataBase.SendData(new GetDuelItemInfo(sendData));
	}
	#endregion

	#region 	添加好友
	public void AddFriend()
	{
		if (isMoveCurrTP || isMoveCentreTP)
		{
			return;
		}
		EEJson sendData = EEJsonCreator.createJson();
		sendData.setValue("c", 602005);
		// Adds the centred opponent, read from GameData.DuelRolesItem at the current index, as a
		// friend with code 602005.
		sendData.setValue("roleId", GameData.DuelRolesItem[GameData.DuelIndex].id);
		sendData.setValue("type", 1);
		LoadDataBase.loadDataBase.SendData(new AddFriendInfo(sendData));
	}
	#endregion

	public void OnDisable()
	{

	}

	/// <summary>
	/// Clears the static reference before destroying the panel, so repeated calls do nothing once
	/// it is gone.
	/// </summary>
	public static void CloseDuelPanel()
	{
		if (GameData.FightRewardPanel != null)
		{
			GameObject go = GameData.FightRewardPanel;
			GameData.FightRewardPanel = null;
			Destroy(go);
		}
	}

	/// <summary>
	/// Tears down the fight reward panel and then reopens the duel entry UI.
	/// </summary>
	public void Close()
	{
		CloseDuelPanel();
		ToolManager.OpenPrefabUI(BtnType.duel);
	}
}
