/*
 * Drives the act-selection panel for one gate building, and the server replies reach it through
 * UpDataPanel. Start shows a waiting indicator and requests the building's data. The 700002 reply
 * lets InitActVO store the acts and then schedule onLoad, whose AddItem coroutine rebuilds the
 * grid as a start card, one card per act, and an end card. Grid selection goes through onSelect,
 * which sets selete and GameData.nowAceVO and then refreshes the reward-box and challenge widgets,
 * and later box claims (700009/700010) and boss challenges (700011/700012) act on that selection.
 * The static mSaveLevelTemp carries the selected grid index across a battle so the rebuilt grid
 * reopens on the same act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CensorshipMange : ManagerBase
{
	public ListViewData list;
	public UITexture nameLable;

	public UIScaleGrid itemGrid;

	public Transform perant;

	public GameObject mode1;
	public GameObject mode2;

	public Censorship cen;

	public UISprite ground;
	private AsyncOperation async;

	public ActVO[] acts;

	/// <summary>
	/// Saved grid index. A value of -1 means nothing is saved; AddItem consumes the value and
	/// resets it, and GoBack clears it.
	/// </summary>
	public static int mSaveLevelTemp = -1;
	/// <summary>
	/// Grid index, where 0 is the start card and acts occupy 1..acts.Length, so act cards are read
	/// from listItem[index - 1].
	/// </summary>
	public static int mSelectIndex = 0;

	/// <summary>
	/// Replaced by findGateScene with the path list of the looked-up scene group.
	/// </summary>
	public static List<GatePath> gatePathList = new List<GatePath>();

	public MainMange mange;


	public UILabel challengeSp;
	public UILabel challengeText;
	public GameObject challengeButton;
	
	public UILabel challengeNum;

	public GameObject canGetBox;
	public GameObject getedBox;
	public GameObject cannotBox;

	public GameObject getBoxConfirm;

	public GameObject getBoxConfirmButton;
	public GameObject getBoxFalseButton;

	public UITexture tgStoneIcon;
	public UILabel2 tgStoneNum;
	public UILabel2 tgStoneName;
	public UISprite tgStoneQual;

	public UITexture tgItemIcon;
	public UILabel2 tgItemNum;
	public UILabel2 tgItemName;
	public UISprite tgItemQual;

	public GateResultVO vo;

	public GameObject mEffectObject;

	/// <summary>
	/// Holds only the act cards, never the start or end card, so a card's index here is its grid
	/// index minus one.
	/// </summary>
	private List<GuanKaCllrenderInfo> listItem = new List<GuanKaCllrenderInfo>();
	public ArrowsItem arrowItem;
	private GuanKaCllrenderInfo selete;
	public Transform waitingNode;
	public GameObject enterGate;
	
	private Censorship lastCensorship;
	private Censorship newActCensorship;

	/// <summary>
	/// Blocks repeated 700011 requests. It is cleared only when a 700012 reply fails; a successful
	/// reply leaves the panel for battle.
	/// </summary>
	private bool isWaitingChallengeBossMessage=false;

	void Start()
	{
		isWaitingChallengeBossMessage = false;
		mange = GameData.mainMange;

		WaitingLoad.showWaiting(waitingNode);

		// The grid is not built here; it waits until InitActVO runs from the 700002 case in
		// UpDataPanel.
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 700001);
		json.setValue("buildId", GameData.gateBuildId);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));

		// Registered before any data arrives so that every grid selection reaches onSelect.
		itemGrid.mOnSelectCall = onSelect;
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnEnable()
	{
		LoadDataBase.profilerPanel = this;
	}

	void onLoad()
	{
		GameData.ShowIdtPanel(4, 3);
		StartCoroutine("AddItem");
	}

	public IEnumerator AddItem()
	{
		listItem = new List<GuanKaCllrenderInfo>();

		// GetComponentsInChildren also returns perant itself, so the name check keeps the parent
		// while every descendant is destroyed, walking backwards.
		Transform[] trans = perant.GetComponentsInChildren<Transform>();
		for (int i = trans.Length - 1; i >= 0; i--)
		{
			if (!trans[i].name.Equals(perant.name))
			{
				GameObject.Destroy(trans[i].gameObject);
			}
		}
		// Waits for unused assets to unload before the new cards are instantiated.
		AsyncOperation ays = Resources.UnloadUnusedAssets();
		yield return ays;
		int count = 0;
		// The start card (type 0) is neither added to listItem nor given a position; it shows
		// startNotes from the first act's gate formed by appending "01".
		GameObject temp1 = Instantiate(mode2) as GameObject;
		GuanKaCllrenderInfo Item1 = temp1.GetComponent<GuanKaCllrenderInfo>();
		temp1.transform.parent = perant;
		temp1.transform.localScale = Vector3.one;
		Item1.mange = this;
		int nowCount = 0;
		// Gate ids are built by string concatenation, so actId 12 gives 1201. endNotes is captured
		// here too, before cen is overwritten in the loop.
		cen = GetSens(int.Parse(acts[0].actId.ToString() + "01"));
		string startNotes = cen.startNotes;
		string endNotes = cen.endNotes;
		Item1.show(string.Empty, 0, startNotes, 0, string.Empty, null, string.Empty);
		UIPanel panel1 = temp1.GetComponent<UIPanel>();
		if (panel1 != null)
		{
			Destroy(panel1);
		}

		for (int i = 0; i < acts.Length; i++)
		{
			GameObject temp = Instantiate(mode2) as GameObject;
			GuanKaCllrenderInfo Item = temp.GetComponent<GuanKaCllrenderInfo>();
			
			temp.transform.parent = perant;
			temp.transform.localScale = Vector3.one;
			// Act cards start one cell in, leaving cell 0 for the start card; with cellWidth 200
			// the card for i = 2 sits at x = 600.
			temp.transform.localPosition = new Vector3(itemGrid.cellWidth + i * itemGrid.cellWidth, 0f, -5f);
			Item.mange = this;
			Item.index = listItem.Count;
			listItem.Add(Item);
			Item.act = acts[i];
			// isPass 0 and 1 get a full card built from the act's last gate; any act with isPass 2
			// gets a placeholder card of type 3. count ends as the last index that was not 2.
			if (acts[i].isPass != 2)
			{
				// Appends gateNum without padding, so actId 3 with gateNum 12 gives 312.
				cen = GetSens(int.Parse(acts[i].actId.ToString() + acts[i].gateNum.ToString()));
				temp.transform.name = i.ToString();
				Item.actName = cen.aceVOName;
				// An act has a box when either its stone or its item reward is not "0".
				if (!cen.giveStone.Equals("0") || !cen.giveItem.Equals("0"))
				{
					Item.hasBox=true;
				}
				else
				{
					Item.hasBox = false;
				}
				count = i;
				if (acts[i].isPass == 0)
				{
					Goods item = GameData.allGoods[cen.itemBaseId];
					// Stars scale nowAct against a fixed 12: nowAct 7 gives 7/12*5 ≈ 2.92, floored
					// to 2, and nowAct 12 gives 5.
					int starNum =
						Mathf.FloorToInt((float) ((float) ((float) acts[i].nowAct/(float)12) * (float)5));
					Item.show(cen.actId.ToString(), 1, cen.aceVOName, starNum, cen.buildGround,
						item, acts[i].nowAct + "/" + acts[i].gateNum);
				}
				else
				{
					// A passed act shows all 5 stars and gateNum/gateNum progress.
					Goods item = GameData.allGoods[cen.itemBaseId];
					Item.show(cen.actId.ToString(), 2, cen.aceVOName, 5, cen.buildGround,
						item, acts[i].gateNum + "/" + acts[i].gateNum);
				}
			}
			else
			{
				Censorship cen1 = GetSens(int.Parse(acts[i].actId.ToString() + acts[i].gateNum.ToString()));
				if (!cen1.giveStone.Equals("0") || !cen1.giveItem.Equals("0"))
				{
					Item.hasBox = true;
				}
				else
				{
					Item.hasBox = false;
				}
				Item.actName = cen1.aceVOName;
				Item.show(string.Empty, 3, "aaa", 3, string.Empty, null, string.Empty);
			}
			UIPanel panel = temp.GetComponent<UIPanel>();
			if (panel != null)
			{
				Destroy(panel);
			}
			// Spreads card creation over time, 0.05 s per act.
			yield return new WaitForSeconds(0.05f);
		}
		// Turns the zero-based index of the last non-placeholder act into a grid index. If acts
		// 0–2 are not placeholders, count goes from 2 to 3; if every act is a placeholder, count
		// goes from 0 to 1.
		count++;
		GameObject temp2 = Instantiate(mode2) as GameObject;
		GuanKaCllrenderInfo Item2 = temp2.GetComponent<GuanKaCllrenderInfo>();
		temp2.transform.parent = perant;
		temp2.transform.localScale = Vector3.one;
		Item2.mange = this;
		// The end card (type 4) shows the endNotes read from the first act's first gate.
		Item2.show(string.Empty, 4, endNotes, 0, string.Empty, null, string.Empty);
		UIPanel panel2 = temp2.GetComponent<UIPanel>();
		if (panel2 != null)
		{
			Destroy(panel2);
		}
		Debug.Log(mSaveLevelTemp);
		// A saved index from a finished battle wins over the default, which is the last reachable
		// act.
		if (mSaveLevelTemp!=-1) 
		{
			mSelectIndex = mSaveLevelTemp;
			mSaveLevelTemp = -1;
		}
		else
		{
			mSelectIndex = count;
		}
		Debug.Log("选择ID:::"+count+","+mSelectIndex);

		// Clamped to 1..listItem.Count so the initial selection is always an act card, never the
		// start or end card.
		if (mSelectIndex < 1)
		{
			mSelectIndex = 1;
		}
		if (mSelectIndex>listItem.Count)
		{
			mSelectIndex = listItem.Count;
		}
		Debug.Log("选择ID"+mSelectIndex+","+listItem.Count);
		itemGrid.setSelectIndex(mSelectIndex);
		itemGrid.repositionNow = true;

		WaitingLoad.closeShow();
	}

	public void SX()
	{
	}

	public override void UpDataPanel(DataBase data)
	{
		base.UpDataPanel(data);
		switch (data.C)
		{
			case 700010:
				doGetTgBox(data.Json);
				break;
			case 700012:
				doGetTgWar(data.Json);
				break;
			case 700004:
				GetGateVO(data.Json, false, false);
				break;
			case 700002:
				InitActVO(data.Json);
				break;
		}
	}

	public void InitActVO(EEJson json)
	{
		enterGate.SetActive(true);
		EEJson temp;
		// The parsed acts go both into GameData.acts and into this panel's field.
		json.getValue("buildInfo", out temp);
		ActVO[] actvos = ActVO.GetArray(temp);
		GameData.acts = actvos;
		acts = GameData.acts;
		// The title texture comes from the building of the first act's last gate and is only set
		// when that building is found.
		Censorship cen = GetSens(int.Parse(acts[0].actId.ToString() + acts[0].gateNum.ToString()));
		WorldBuild build = GameData.getBuildingById(cen.buildId);
		if (build!=null)
		{
			nameLable.aynascMainTexture = IconManager.getNameTitle(build.panelName);
		}
		// The new-act flag is consumed once. temp1 becomes the last act with isPass 1, or 0 if
		// there is none, and if that act's final gate has rewards the effect plays and the box
		// popup opens after 3.1 s.
		if (CensorshipSet.isNewAct == 1)
		{
			int temp1 = 0;
			CensorshipSet.isNewAct = 0;
			for (int i = 0; i < acts.Length; i++)
			{
				if (acts[i].isPass == 1)
				{
					temp1 = i;
				}
			}
			cen = GetSens(int.Parse(acts[temp1].actId.ToString() + acts[temp1].gateNum.ToString()));
			newActCensorship = cen;
			if (!cen.giveStone.Equals("0") || !cen.giveItem.Equals("0"))
			{
				mEffectObject.SetActive(true);
				Invoke("openNewActTgBox",3.1f);
			}
			else
			{
			}
		}

		// onLoad runs 0.05 s later, which builds the grid.
		Invoke("onLoad",0.05f);
	}

	public void SendAct()
	{
		// Only an open selection counts, because onSelect updates GameData.nowAceVO only for open
		// acts.
		if (selete != null && selete.isOpen)
		{
			GameData.HideIdtPanel();
			EEJson json = EEJsonCreator.createJson();
			json.setValue("c", 700003);
			json.setValue("actId", GameData.nowAceVO.actId);
			LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		}
	}

	public void GoBack()
	{
		// Unlike setLeaveGate, leaving this way drops the saved index, so the next build falls
		// back to the last reachable act.
		mSaveLevelTemp = -1;
		UIState.buildSelete = true;
		StageChooseSystem.getInstance().close(true);
	}

	public void setLeaveGate()
	{
		UIState.buildSelete = true;
		StageChooseSystem.getInstance().close(true);
	}

	public static void GetGateVO(EEJson json, bool isLoadData, bool skipSelectGate)
	{
		int buildId;
		json.getValue("buildId", out buildId);
		// Stores the build id globally before GetData switches scene.
		GameData.gateBuildId = buildId;
		GetData(json, isLoadData, skipSelectGate);
		
	}

	/// <summary>
	/// 读取工具方法
	/// </summary>
	/// <param name="json"></param>
	/// <param name="key"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	private static object getJsonByKey(EEJson json, string key, int type)
	{
		// Type 1 reads an int, type 2 reads a string, and type 3 parses a nested object into a
		// GateResultVO; any other code returns null. Callers unbox the result directly, so the
		// code must match the key's type.
		switch (type)
		{
			case 1:
				int intTemp;
				json.getValue(key, out intTemp);
				return intTemp;
			case 2:
				string stringTemp;
				json.getValue(key, out stringTemp);
				return stringTemp;
			case 3:
				EEJson temp;
				json.getValue(key, out temp);
				GateResultVO vvv = new GateResultVO();
				vvv.fromJson(temp);
				return vvv;
		}
		return null;
	}

	
	// 传送关卡
	public static void GetData(EEJson json, bool isLoadData, bool skipSelectGate)
	{
		EEJson temp;
		json.getValue("gateInfo", out temp);
		// The first GateVO's id later chooses the scene.
		GameData.nowGateVO = GateVO.GetArray(temp);
		
		// The gold, exp and stone rewards and the e1–e6 and ae1–ae6 values are copied into
		// CensorshipSet statics before any scene change.
		CensorshipSet.tgGold = (int)getJsonByKey(json, "gold", 1);
		CensorshipSet.tgExp = (int)getJsonByKey(json, "exp", 1);
		CensorshipSet.tgStone = (int)getJsonByKey(json, "stone", 1);
		CensorshipSet.e1 = (int)getJsonByKey(json, "e1", 1);
		CensorshipSet.e2 = (int)getJsonByKey(json, "e2", 1);
		CensorshipSet.e3 =(int) getJsonByKey(json, "e3", 1);
		CensorshipSet.e4 = (int)getJsonByKey(json, "e4", 1);
		CensorshipSet.e5 = (int)getJsonByKey(json, "e5", 1);
		CensorshipSet.e6 = (int)getJsonByKey(json, "e6", 1);
		CensorshipSet.ae1 = (int)getJsonByKey(json, "ae1", 1);
		CensorshipSet.ae2 = (int)getJsonByKey(json, "ae2", 1);
		CensorshipSet.ae3 = (int)getJsonByKey(json, "ae3", 1);
		CensorshipSet.ae4 = (int)getJsonByKey(json, "ae4", 1);
		CensorshipSet.ae5 = (int)getJsonByKey(json, "ae5", 1);
		CensorshipSet.ae6 = (int)getJsonByKey(json, "ae6", 1);
		
		
		Debug.Log("跳转关卡" + GameData.nowGateVO[0].id);
		string sceneName = findGateScene(GameData.nowGateVO[0].id);
		Debug.Log("跳转场景" + sceneName + ":" + GameData.nowGateVO[0].id);
		// When no scene is found the method returns before navigating, leaving the CensorshipSet
		// values already written.
		if (sceneName == null)
		{
			return;
		}

		// Three routes: isLoadData goes through NavLoading, skipSelectGate changes scene directly,
		// and otherwise the scene changes only while the stage-choose system is open, which is
		// then closed with false.
		if (isLoadData)
		{
			NavLoading.NavToScene(sceneName, isLoadData);
		}
		else
		{
			if (skipSelectGate)
			{
				SceneManager.getInstance().changeToScene(sceneName, -1);
			}
			else
			{
				if (StageChooseSystem.getInstance().getIsOpen())
				{
					SceneManager.getInstance().changeToScene(sceneName, -1);
					StageChooseSystem.getInstance().close(false);
				}
			}
		}
	}

	public static string findGateScene(int id)
	{
		// The lookup runs gate id → Censorship.cj parsed as int → GatePathData list, and the first
		// entry's cj is the scene name. gatePathList is replaced along the way.
		Censorship cen = GameData.guanKaZiYuan[id];
		int gatecj = int.Parse(cen.cj);
		GatePath gatePath = GameData.GatePathData[gatecj][0];
		gatePathList = GameData.GatePathData[gatecj];
		if (gatePath == null)
		{
			return null;
		}
		return gatePath.cj;
	}

	public Censorship GetSens(int id)
	{
		// The log only reports the missing id; the lookup below runs regardless.
		if (!GameData.guanKaZiYuan.ContainsKey(id))
		{
			Debug.LogError(string.Format("not find id:{0}", id));
		}
		Censorship re = GameData.guanKaZiYuan[id];
		return re;
	}

	public void OnColse()
	{
	}

	public void setSelectItem(bool isOpen)
	{
		// The selected act's last gate is used later by the box popups and by the map choice in
		// doGetTgWar.
		lastCensorship = GameData.guanKaZiYuan[int.Parse(selete.act.actId + selete.act.gateNum.ToString())];
		if (isOpen)
		{
			// For a passed act, the box shows as taken when getBox is 1 and as claimable
			// otherwise, and the challenge widgets show challengeBoss/challengeTimes; a not-passed
			// act shows the locked box and hides the challenge widgets.
			if (GameData.nowAceVO.isPass == 1)
			{
				if (GameData.nowAceVO.getBox==1)
				{
					canGetBox.SetActive(false);
					getedBox.SetActive(true);
					cannotBox.SetActive(false);
				}
				else
				{
					canGetBox.SetActive(true);
					getedBox.SetActive(false);
					cannotBox.SetActive(false);
				}
					
				challengeButton.SetActive(true);
				challengeNum.text = GameData.nowAceVO.challengeBoss + "/" + lastCensorship.challengeTimes;
				challengeSp.text = lastCensorship.challengeSp + "";
				challengeSp.gameObject.SetActive(true);
				challengeText.gameObject.SetActive(true);
			}
			else
			{
				challengeButton.SetActive(false);
				canGetBox.SetActive(false);
				getedBox.SetActive(false);
				cannotBox.SetActive(true);
				challengeSp.gameObject.SetActive(false);
				challengeText.gameObject.SetActive(false);
			}

			// Overrides the states above: an act without a reward box hides all three box states.
			if (!selete.hasBox)
			{
				canGetBox.SetActive(false);
				getedBox.SetActive(false);
				cannotBox.SetActive(false);
			}
			
		}
		else
		{
			
			if (selete.hasBox)
			{
				canGetBox.SetActive(false);
				getedBox.SetActive(false);
				cannotBox.SetActive(true);
			}
			else
			{
				canGetBox.SetActive(false);
				getedBox.SetActive(false);
				cannotBox.SetActive(false);
			}
			challengeButton.SetActive(false);
			challengeSp.gameObject.SetActive(false);
			challengeText.gameObject.SetActive(false);
		}

		// Cards are highlighted by actId, so every card sharing the selected actId lights up.
		for (int i = 0; i < listItem.Count; i++)
		{
			if (listItem[i].actId.Equals(selete.actId))
			{
				listItem[i].showSelectEffect(true);
			}
			else
			{
				listItem[i].showSelectEffect(false);
			}
		}
	}

	public void openTgBox()
	{
		mEffectObject.SetActive(false);

		// Fields are filled only for non-"0" rewards; fields for an absent reward keep their
		// earlier contents.
		if (!lastCensorship.giveStone.Equals("0"))
		{
			tgStoneIcon.aynascMainTexture = IconManager.getEquipIcon("QHS");
			tgStoneNum.text = lastCensorship.giveStone;
			tgStoneName.text = "强化石";
			tgStoneQual.spriteName = Goods.GetQualImgName(2);
		}

		if (!lastCensorship.giveItem.Equals("0"))
		{
			Goods temp = GameData.allGoods[lastCensorship.giveItem];
			tgItemIcon.aynascMainTexture = IconManager.getEquipIcon(temp.iconName);
			tgItemName.text = temp.name;
			tgItemName.color = TipsBase.GetTipsColor(temp.qual);
			tgItemNum.text = lastCensorship.giveItemNum;
			tgItemQual.spriteName = Goods.GetQualImgName(temp.qual);
		}

		// Claimable mode shows the confirm button, while openNoTgBox shows the same popup with the
		// other button as a preview.
		getBoxFalseButton.SetActive(false);
		getBoxConfirmButton.SetActive(true);
		getBoxConfirm.SetActive(true);
	}

	private void openNewActTgBox()
	{
		// Swaps in the new act's gate so openTgBox shows its rewards, then restores the selected
		// act's gate.
		Censorship selected = lastCensorship;
		lastCensorship = newActCensorship;
		openTgBox();
		lastCensorship = selected;
	}

	public void openNoTgBox()
	{
		// Unlike openTgBox, the stone row is filled even when giveStone is "0".
		tgStoneIcon.aynascMainTexture = IconManager.getEquipIcon("QHS");
		tgStoneNum.text = lastCensorship.giveStone;
		tgStoneName.text = "强化石";
		tgStoneQual.spriteName = Goods.GetQualImgName(2);

		if (!lastCensorship.giveItem.Equals("0"))
		{
			Goods temp = GameData.allGoods[lastCensorship.giveItem];
			tgItemIcon.aynascMainTexture = IconManager.getEquipIcon(temp.iconName);
			tgItemName.text = temp.name;
			tgItemName.color = TipsBase.GetTipsColor(temp.qual);
			tgItemNum.text = lastCensorship.giveItemNum;
			tgItemQual.spriteName = Goods.GetQualImgName(temp.qual);
		}

		getBoxFalseButton.SetActive(true);
		getBoxConfirmButton.SetActive(false);
		getBoxConfirm.SetActive(true);
	}
	public void doOpenTgBox()
	{
		Debug.Log("领取通关奖励");
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 700009);
		// A positive CensorshipSet.nowActId takes precedence over the selected act.
		if (CensorshipSet.nowActId <= 0)
		{
			json.setValue("actId", GameData.nowAceVO.actId);
		}
		else
		{
			json.setValue("actId",CensorshipSet.nowActId);
		}
		
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
	}

	public void doGetTgBox(EEJson json)
	{
		int temp;
		json.getValue("rs", out temp);
		// rs 1 means the claim succeeded.
		if (temp.ToString().Equals("1"))
		{
			int actId = (int)getJsonByKey(json, "actId", 1);
			// If the claimed act is the selected one, the box widgets switch to taken; otherwise
			// the popup is only closed when a card with that actId exists.
			if (actId.ToString().Equals(GameData.nowAceVO.actId.ToString()))
			{
				canGetBox.SetActive(false);
				getedBox.SetActive(true);
				cannotBox.SetActive(false);
				getBoxConfirm.SetActive(false);
				GameData.nowAceVO.getBox = 1;
			}
			else
			{
				for (int i = 0; i < listItem.Count; i++)
				{
					if (listItem[i].actId.Equals(actId.ToString()))
					{
						getBoxConfirm.SetActive(false);
						break;
					}
				}
			}
			GameData.nowAceVO.getBox = 1;

			// The reply's stone value replaces the role's total instead of adding to it.
			GameData.role.qhs = (int)getJsonByKey(json, "stone", 1);
			Goods item = Goods.GetGoodsFromJson(json, "item");
			if (item != null)
			{
				item.GetDate();

				// Merges the item into the bag: entries with the same id take the reply's num, and
				// the item is appended only when no entry matched.
				bool isInList = false; 
				for (int i = 0; i < GameData.BBGoods.Count; i++)
				{
					if (item.id.Equals(GameData.BBGoods[i].id))
					{
						isInList = true;
						GameData.BBGoods[i].num = item.num;
					}
				}
				if (!isInList)
				{
					item.GetDate();
					GameData.BBGoods.Add(item);
				}
			}
			
		}

		// A new building shows the guide arrow; otherwise selection moves to the next grid index,
		// such as from 3 to 4.
		if (CensorshipSet.isNewBuild == 1)
		{
			arrowItem.gameObject.SetActive(true);
			arrowItem.Show(new Vector3(-321f, -161f), 0);
		}
		else
		{
			itemGrid.setSelectIndex(mSelectIndex + 1);
		}

	}

	public void doChallengeBoss()
	{
		if (isWaitingChallengeBossMessage==false)
		{
			if (GameData.nowAceVO !=null)
			{
				EEJson json = EEJsonCreator.createJson();
				json.setValue("c", 700011);
				json.setValue("actId", GameData.nowAceVO.actId);
				LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
				Debug.Log("选中的关卡" + mSaveLevelTemp);
				isWaitingChallengeBossMessage = true;

			}
		}
		
		
	}
	public void doGetTgWar(EEJson json)
	{
		// Any rs other than 1 re-enables the challenge button logic through the else branch.
		int temp = (int) getJsonByKey(json, "rs", 1);
		if (temp.ToString().Equals("1"))
		{
			UIState.buildSelete = true;
			GameData.warJson = json;

			int result = (int) getJsonByKey(json, "result", 1);
			// result 1 counts as a win; only a win increments challengeBoss and sets rs to 1.
			if (result == 1)
			{
				//挑战次数增加
				GameData.nowAceVO.challengeBoss++;
			}
			//挑战成功/失败

			BattleResultNormalData resultData = new BattleResultNormalData();
			resultData.sex = GameData.role.xb;
			// 胜负判定
			resultData.rs = result == 1 ? 1 : 0;
			resultData.type = BattleType._Battle_Normal_;
			//得分
			resultData.score = (int) GameData.getValueByWarJoson("score",1);
			//地图类型
			if (lastCensorship.cj.Equals("1"))
			{
				// Scene group "2" maps to House and "5" to House_2; "1", "3" and every other value
				// map to Exterior.
				FlyMange.mapType = FlyMange.WarMap.Exterior;
			}
			else if (lastCensorship.cj.Equals("2"))
			{
				FlyMange.mapType = FlyMange.WarMap.House;
			}
			else if (lastCensorship.cj.Equals("3"))
			{
				FlyMange.mapType = FlyMange.WarMap.Exterior;
			}
			else if (lastCensorship.cj.Equals("5"))
			{
				FlyMange.mapType = FlyMange.WarMap.House_2;
			}
			else
			{
				FlyMange.mapType = FlyMange.WarMap.Exterior;
			}

			if (json.hasKey("gateResult"))
			{
				vo = (GateResultVO) getJsonByKey(json, "gateResult", 3);
				// Both stone and sstone from gateResult are added to the role's current stone
				// count.
				GameData.role.qhs = vo.stone + vo.sstone + GameData.role.qhs;
				resultData.money = vo.gold;//奖励
				resultData.exp = vo.exp;
				resultData.box = vo.box;
				
			}
			resultData.dealWithData();
			BattleManager.sResultData = resultData;
			GameData.warToScene = "GKXZ";
			int exp = (int) getJsonByKey(json, "roleExp", 1);
			GameData.role.exp = exp;

			//战斗消耗体力
			int tili = (int) getJsonByKey(json, "tl", 1);
			GameData.role.UseTiLi(tili);
			// Saved so that AddItem reselects this act when the panel is rebuilt after battle.
			mSaveLevelTemp = mSelectIndex;
			BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
			StageChooseSystem.getInstance().close(false);
		}
		else
		{
			isWaitingChallengeBossMessage = false;
		}
	}

	public void closeBtn()
	{
		if (CensorshipSet.isNewBuild == 1)
		{
			arrowItem.gameObject.SetActive(true);
			arrowItem.Show(new Vector3(-321f, -161f), 0);
		}
		else
		{
			itemGrid.setSelectIndex(mSelectIndex + 1);
		}

		getBoxConfirm.SetActive(false);
	}

	public void onSelect(int index)
	{
		// Index 0 is the start card and acts.Length + 1 is the end card; both clear the selection
		// and hide every reward and challenge widget.
		if (index < 1|| index > acts.Length)
		{
			
			//超出范围
			selete = null;
			challengeButton.SetActive(false);
			canGetBox.SetActive(false);
			getedBox.SetActive(false);
			cannotBox.SetActive(false);
			challengeSp.gameObject.SetActive(false);
			challengeText.gameObject.SetActive(false);
			Debug.Log("失败"+index);
		}
		else
		{
			selete = listItem[index - 1];
			if (selete.isOpen)
			{
				// A locked act is selected without touching GameData.nowAceVO, which keeps the
				// last open act.
				GameData.nowAceVO = selete.act;
			}
			mSelectIndex = index;
			setSelectItem(selete.isOpen);
		}
		Debug.Log("选择的项"+index);
	}
}
