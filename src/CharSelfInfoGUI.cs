/*
 * Builds a duel panel. Start stacks three blocks downward by lowering a running y offset: reward
 * tiers grouped by FightRewardInfo.type, the ranking lists in the static Ranking dictionary, and
 * the rule texts. OnEnable and the UpDataPanel(DataBase) override refresh the win-streak label,
 * the token slots and the reward button sprite from GameData.role and the static isHaveReward
 * flag. GetDuelItem and ShowAwardPanel set LoadDataBase.profilerPanel to this panel before they
 * send a request. Ranking and FightRewardInfo fill their public fields from EEJson by key name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DuelSystemInfo : ManagerBase {
	public GameObject[] Token;
	public GameObject[] panel;
	public GameObject[] tokenPanel;
	public UISprite[] numberSprite;
	public UILabel2 labTxt;
	public UILabel2 paiMingText;
	public PaiHangInfo firstItem;
	public UISprite RewardText;
	public GameObject[] rankingItem;
	public GameObject[] rules;
	public static int lv;
	/// <summary>
	/// Start uses type to pick which Ranking list fills firstItem. It is static, so it has to be
	/// set before the panel starts.
	/// </summary>
	public static int type;
	public static int currIntegral = 0;
	public static int currRanking = 0;
	public static int lastRanking = 0;

	void Start () {
		GameData.btnTypeData [33.ToString ()].bType = GameData.btnTypeData [14.ToString ()].bType;
		// offY holds the y of the next row under panel[1]. ShowRewardList lowers it by ref, so
		// each tier begins below the one before it.
		int offY = 0;
		// Type 0 is the win-streak tier and types 2 to 5 are the level-band tiers; this method
		// never lays out type 1.
		List<FightRewardInfo> winRewardList = GameData.fightRewardInfoData.FindAll (x => x.type == 0);
		List<FightRewardInfo> winRewardList1 = GameData.fightRewardInfoData.FindAll (x => x.type == 2);
		List<FightRewardInfo> winRewardList2 = GameData.fightRewardInfoData.FindAll (x => x.type == 3);
		List<FightRewardInfo> winRewardList3 = GameData.fightRewardInfoData.FindAll (x => x.type == 4);
		List<FightRewardInfo> winRewardList4 = GameData.fightRewardInfoData.FindAll (x => x.type == 5);
		// An empty tier is skipped entirely, title row included.
		if(winRewardList.Count > 0)
		{
			ShowRewardList(ref offY , winRewardList , "连胜次数:" , 0);
		}
		if(winRewardList1.Count > 0)
		{
			ShowRewardList(ref offY , winRewardList1 , "0-30级排名奖励：" , 2);
		}
		if(winRewardList2.Count > 0)
		{
			ShowRewardList(ref offY , winRewardList2 , "31-45级排名奖励：" , 3);
		}
		if(winRewardList3.Count > 0)
		{
			ShowRewardList(ref offY , winRewardList3 , "46-60级排名奖励：" , 4);
		}
		if(winRewardList4.Count > 0)
		{
			ShowRewardList(ref offY , winRewardList4 , "61-100级排名奖励：" , 5);
		}

		offY = 0;

		// If the current band has entries, its first entry fills firstItem and the list below
		// starts at -285. Otherwise firstItem is hidden and the list starts at 0.
		if (Ranking.ContainsKey(type) && Ranking[type].Count > 0)
		{
			firstItem.gameObject.SetActive (true);
			firstItem.show(Ranking[type][0]);
			offY = -285;
		}
		else
		{
			firstItem.gameObject.SetActive (false);
		}
		// Bands 1 to 4 are laid out in order. Each band with entries gets a header row from
		// rankingItem[0], a middle row from rankingItem[1] for every entry but the last, and a
		// closing row from rankingItem[2] for the last entry.
		for (int i = 1; i < 5; i++) 
		{
			if(Ranking.ContainsKey(i) && Ranking[i].Count > 0)
			{
				CreateItem(rankingItem[0] , new Vector3(0 , offY) , panel[4].transform);
				// Entry rows sit at offY + 187, while headers sit at plain offY. For example, with
				// firstItem shown the header is at -285, offY drops to -340, and the first entry
				// row lands at -153.
				offY -= 55;
				// For a band with a single entry this loop does nothing, and only the closing row
				// is created.
				for (int j = 0; j < Ranking[i].Count - 1; j++) 
				{
					GameObject obj = CreateItem(rankingItem[1] , new Vector3(0 , offY + 187) , panel[4].transform);
					PaiHangItem item = obj.GetComponent<PaiHangItem>();
					item.show(Ranking[i][j].loc , Ranking[i][j].name , Ranking[i][j].fightLevel , Ranking[i][j].score);
					offY -= 34;
				}
				GameObject obj1 = CreateItem(rankingItem[2] , new Vector3(0 , offY + 187) , panel[4].transform);
				PaiHangItem item1 = obj1.GetComponent<PaiHangItem>();
				item1.show(Ranking[i][Ranking[i].Count - 1].loc , Ranking[i][Ranking[i].Count - 1].name , Ranking[i][Ranking[i].Count - 1].fightLevel , Ranking[i][Ranking[i].Count - 1].score);
				offY -= 34;
			}
		}

		// Rules stack from the top of rules[0], each one below the last.
		offY = 0;
		for (int i = 0; i < GameData.duelRules.Count; i++) 
		{
			GameObject obj = CreateItem(rules[1] , new Vector3(0 , offY) , rules[0].transform);
			GuiZeInfo infoi = obj.GetComponent<GuiZeInfo>();
			infoi.show(GameData.duelRules[i].title , GameData.duelRules[i].content);
			offY -= 35;
			// Each rule takes 35 units plus the truncated height of its content label, so longer
			// text pushes the next rule further down.
			offY -= (int)infoi.conText.relativeSize.y;
		}
	}

	/// <summary>
	/// Adds a title row cloned from panel[2], then one row per reward cloned from panel[3], all
	/// under panel[1]. top drops by 35 after the title and by 28 per row, so a tier of 3 rewards
	/// starting at 0 leaves top at -119.
	/// </summary>
	void ShowRewardList(ref int top , List<FightRewardInfo> winRewardList , string title , int type)
	{
		Debug.Log (top);
		GameObject winTrophy = CreateItem(panel[2] ,new Vector3(0 , top) ,panel[1].transform);
		UILabel2 titleLab1 = winTrophy.transform.FindChild("name").GetComponent<UILabel2>();
		titleLab1.text = title;
		top -= 35;
		for (int i = 0; i < winRewardList.Count; i++) 
		{
			GameObject item = UnityEngine.Object.Instantiate(panel[3]) as GameObject;
			item.transform.parent = panel[1].transform;
			item.transform.localScale = Vector3.one;
			// Unlike rows made by CreateItem, these reward rows also get a z of -10.
			item.transform.localPosition = new Vector3(0 , top , -10);
			UILabel2 lab1 = item.transform.FindChild("Text").GetComponent<UILabel2>();
			lab1.text = winRewardList[i].notes;
			UILabel2 lab2 = item.transform.FindChild("number").GetComponent<UILabel2>();
			// Type 0 rows show the streak count. Other types show a rank range: start 4 and end 10
			// give 4-10, and an end of 0 or less gives the start followed by a fixed suffix.
			lab2.text = type == 0 ? "连胜次数：" + winRewardList[i].winTimes : string.Format("排名：{0}{1}" , winRewardList[i].winTimesRankStart , winRewardList[i].winTimesRankEnd > 0 ? "-" + winRewardList[i].winTimesRankEnd : "以下");
			item.SetActive(true);
			top -= 28;
		}
	}


	void Update () 
	{

	}

	/// <summary>
	/// Each token slot owns three entries in tokenPanel, at i*3, i*3+1 and i*3+2, so tokenPanel
	/// needs at least three times as many entries as ftTokens. The i*3+1 entry is shown only when
	/// the slot's value is 0.
	/// </summary>
	void OnEnable()
	{
		labTxt.text = string.Format("当前连胜：{0}/30", GameData.role.winTimes);
		// isFind marks the first non-zero slot, which shows i*3+2 and hides i*3. Earlier zero
		// slots leave those two untouched, and every later slot shows i*3 and hides i*3+2.
		bool isFind = false;
		for (int i = 0; i < GameData.role.ftTokens.Length; i++) 
		{
			tokenPanel[i * 3 + 1].SetActive(GameData.role.ftTokens[i] == 0);
			if(!isFind)
			{
				if(GameData.role.ftTokens[i] != 0)
				{
					isFind = true;
					tokenPanel[i * 3 + 2].SetActive(true);
					tokenPanel[i * 3].SetActive(false);
				}
			}
			else
			{
				tokenPanel[i * 3 + 2].SetActive(false);
				tokenPanel[i * 3].SetActive(true);
			}
		}
		// The reward sprite follows isHaveReward; UpDataPanel(DataBase) makes the same choice.
		if(isHaveReward)
		{
			RewardText.spriteName = "NewUI_v001_jstxz_lqjl";
		}
		else
		{
			RewardText.spriteName = "NewUI_v001_hd_ck";
		}
	}

	/// <summary>
	/// Clones obj under parent at the given local position with unit scale, activates the clone and
	/// returns it.
	/// </summary>
	public GameObject CreateItem(GameObject obj , Vector3 position , Transform parent)
	{
		GameObject item = UnityEngine.Object.Instantiate(obj) as GameObject;
		item.transform.parent = parent;
		item.transform.localPosition = position;
		item.transform.localScale = Vector3.one;
		item.SetActive(true);
		return item;
	}

	/// <summary>
	/// Maps a band key to its ordered entries. Start reads keys 1 to 4 for the lists and the key in
	/// type for firstItem.
	/// </summary>
	public static Dictionary<int , List<Ranking>> Ranking = new Dictionary<int, List<Ranking>>();
	/// <summary>
	/// PaiHangInfo.show indexes this by Ranking.type, so only types 0 to 4 are valid; indices 1 to
	/// 4 hold the level ranges.
	/// </summary>
	public static string[] typeTitle = {string.Empty , "0-30" , "31-45" , "46-60" , "61-100"};
	public static int maxWinCount = 0;

	public void StartDuel()
	{

		GetDuelItem();
	}

	/// <summary>
	/// Sets this panel as LoadDataBase.profilerPanel, builds a request with c = 702001, calls
	/// GameData.ShowFightRewardInfo, and then sends the request.
	/// </summary>
	public void GetDuelItem()
	{
		LoadDataBase.profilerPanel = this;
		EEJson jsonData = EEJsonCreator.createJson();
		jsonData.setValue("c", 702001);
		GameData.ShowFightRewardInfo ();
		LoadDataBase.loadDataBase.SendData(new GetDuelItemInfo(jsonData));
	}

	public override void UpDataPanel ()
	{
		base.UpDataPanel ();
	}

	/// <summary>
	/// The reward sprite is refreshed after the base class has handled the data.
	/// </summary>
	public override void UpDataPanel (DataBase data)
	{
		base.UpDataPanel (data);
		if(isHaveReward)
		{
			RewardText.spriteName = "NewUI_v001_jstxz_lqjl";
		}
		else
		{
			RewardText.spriteName = "NewUI_v001_hd_ck";
		}
	}
	public static bool isDuel = false;
	/// <summary>
	/// Static, so every instance of the panel shares it. It decides both the button sprite and what
	/// ShowAwardPanel does.
	/// </summary>
	public static bool isHaveReward = false;
	public void HideAwardPanel()
	{
		panel [0].SetActive (false);
	}

	/// <summary>
	/// With no pending reward this only opens panel[0]. Otherwise it sends a 702013 request with
	/// this panel registered and leaves panel[0] closed.
	/// </summary>
	public void ShowAwardPanel()
	{
		if(isHaveReward == false)
		{
			panel [0].SetActive (true);
		}
		else
		{
			LoadDataBase.profilerPanel = this;
			EEJson jsonData = EEJsonCreator.createJson();
			jsonData.setValue("c", 702013);
			LoadDataBase.loadDataBase.SendData(new GetRewardInfo(jsonData));
		}

	}
}

public class Ranking : EEJsonObjectInterface
{
	public string id;
	public int type;
	public int loc;
	public string name;
	public int fightLevel;
	public int score;
	public int sex;

	/// <summary>
	/// Reads each field by its own key and returns true whatever the lookups report.
	/// </summary>
	public bool fromJson(EEJson json)
	{
		json.getValue("id", out id);
		json.getValue("type", out type);
		json.getValue("loc", out loc);
		json.getValue("name", out name);
		json.getValue("fightLevel", out fightLevel);
		json.getValue("score", out score);
		json.getValue("sex", out sex);
		return true;
	}

	/// <summary>
	/// A null json gives null. Otherwise it returns one Ranking per element, in the same order.
	/// </summary>
	public static Ranking[] GetArray(EEJson json)
	{
		if (json == null)
		{
			return null;
		}
		Ranking[] resultArray = new Ranking[json.Count()];
		for (int i = 0; i < resultArray.Length; ++i)
		{
			resultArray[i] = new Ranking();
			resultArray[i].fromJson(json.getAt(i));
		}
		return resultArray;
	}

	/// <summary>
	/// Returns whatever GetArray(EEJson) gives for the value under key, which is null if the lookup
	/// leaves eejson null.
	/// </summary>
	public static Ranking[] GetArray(EEJson json, string key)
	{
		EEJson eejson = null;
		json.getValue(key, out eejson);
		return GetArray(eejson);
	}

	/// <summary>
	/// Returns null unless the key is found and its value is non-null with a non-empty string form.
	/// </summary>
	public static Ranking GetGoodsFromJson(EEJson json, string name)
	{
		Ranking item = null;
		EEJson eejson;
		if (json.getValue(name, out eejson) && eejson != null && !eejson.getString().Equals(string.Empty))
		{
			item = new Ranking();
			item.fromJson(eejson);
		}
		return item;
	}
}


/// <summary>
/// type places a tier in DuelSystemInfo.Start: 0 for the win streak, 2 to 5 for the level bands.
/// </summary>
public class FightRewardInfo : EEJsonObjectInterface
{
	public int winTimes;			//获胜次数
	public int winTimesRankStart;	//排名连胜个数 开始
	public int winTimesRankEnd;		//排名连胜个数 结束
	public int type;
	public int exp_reward_givegold;			//银两
	public int exp_reward_givepoint;		//帮贡
	public int exp_reward_givestone;		//盖世石
	public int exp_reward_givepractice;		//弟子经验
	public int exp_reward_giveitem1;		//物品奖励1 ID
	public int exp_reward_giveitem_num1;	//物品奖励1 数量
	public int exp_reward_giveitem2;		//物品奖励2 ID
	public int exp_reward_giveitem_num2;	//物品奖励2 数量
	public int exp_reward_giveitem3;		//物品奖励3 ID
	public int exp_reward_giveitem_num3;	//物品奖励3 数量
	public int exp_reward_giveitem4;		//物品奖励4 ID
	public int exp_reward_giveitem_num4;	//物品奖励4 数量
	public int exp_reward_giveitem5;		//物品奖励5 ID
	public int exp_reward_giveitem_num5;	//物品奖励5 数量
	public int exp_reward_giveitem6;		//物品奖励6 ID
	public int exp_reward_giveitem_num6;	//物品奖励6 数量
	public int exp_reward_givehero;			//武侯ID
	public int exp_reward_givehero_lv;		//武侯等级
	public int exp_reward_givehero_num;		//每场发放武侯数量
	public string notes;
	public int exp_reward_givebox;			//宝箱

	/// <summary>
	/// Returns true whatever the individual lookups report.
	/// </summary>
	public bool fromJson(EEJson json)
	{
		json.getValue("winTimes", out winTimes);
		json.getValue("winTimesRankStart", out winTimesRankStart);
		json.getValue("winTimesRankEnd", out winTimesRankEnd);
		json.getValue("type", out type);
		json.getValue("exp_reward_givegold", out exp_reward_givegold);
		json.getValue("exp_reward_givepoint", out exp_reward_givepoint);
		json.getValue("exp_reward_givestone", out exp_reward_givestone);
		json.getValue("exp_reward_givepractice", out exp_reward_givepractice);
		json.getValue("exp_reward_giveitem1", out exp_reward_giveitem1);
		json.getValue("exp_reward_giveitem_num1", out exp_reward_giveitem_num1);
		json.getValue("exp_reward_giveitem2", out exp_reward_giveitem2);
		json.getValue("exp_reward_giveitem_num2", out exp_reward_giveitem_num2);
		json.getValue("exp_reward_giveitem3", out exp_reward_giveitem3);
		json.getValue("exp_reward_giveitem_num3", out exp_reward_giveitem_num3);
		json.getValue("exp_reward_giveitem4", out exp_reward_giveitem4);
		json.getValue("exp_reward_giveitem_num4", out exp_reward_giveitem_num4);
		json.getValue("exp_reward_giveitem5", out exp_reward_giveitem5);
		json.getValue("exp_reward_giveitem_num5", out exp_reward_giveitem_num5);
		json.getValue("exp_reward_giveitem6", out exp_reward_giveitem6);
		json.getValue("exp_reward_giveitem_num6", out exp_reward_giveitem_num6);
		json.getValue("exp_reward_givehero", out exp_reward_givehero);
		json.getValue("exp_reward_givehero_lv", out exp_reward_givehero_lv);
		json.getValue("exp_reward_givehero_num", out exp_reward_givehero_num);
		json.getValue("exp_reward_givebox", out exp_reward_givebox);
		json.getValue("notes", out notes);
		return true;
	}
}
