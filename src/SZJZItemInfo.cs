/*
 * Fills the building detail panel: show sets the artwork and button positions for a building type,
 * then shows either the open panel for an unbuilt building or the upgrade panel with one
 * right-hand section per type, and zengYi sets the collect and gift state from reapTimes. The
 * string setters only write labels and toggle buttons. upCDTime should be written before show,
 * because show reads upItem[3] to choose between the upgrade and speed-up sprites. szUpData must
 * be set before use: zengYi, zengShouTime and the action handlers all read it, and the handlers
 * forward to it and set MainUI.updateData.
 */
using UnityEngine;
/// <summary>
/// 神州建筑物上的详细信息控制
/// </summary>
public class SZJZItemInfo : MonoBehaviour {
	public GameObject OpenPanel;                  		//开启信息面板
	public GameObject UpPanel;								//升级面板
	public UILabel shuoMing;								//描述信息
	public UILabel JZlevel;									//建筑等级
	public UISprite[] DisSprite;							//背景间筑物图片

	public UILabel[] OpenItem;								//开启Label显示

	public GameObject[] LiftSprite;							//左边
	public GameObject[] RightSprite;						//右边

	public UILabel[] upItem; 								//升级信息Label
	/// <summary>
	/// Going by use in this file: 0 and 1 swap with IsSelect, 2 is collect, 3 and 4 are gift, 5 is
	/// shown while a collect countdown runs, and 6 is used only for TieJiangPu; 0–1 share one
	/// position and 2–4 share another.
	/// </summary>
	public GameObject[] buttonList;							//按钮控制组件

	public UILabel[] ZDLabel;								//战斗报告面板
	public UILabel[] CJGLabel;								//传功塔 面板信息
	public UILabel[] SMLabel;								//山门
	public UILabel[] ZYLabel;								//资源税面板 赠予面板
	public GameObject[] ZYObject;				//0 正常 1已满  2 征收面板 3 征收等待面板
	public UISprite[] changeSprite;							//赠予 征收切换
	public Role role;

	private SZUpData _szUpData;
	public SZUpData szUpData{
		get{return	_szUpData;}
		set{_szUpData = value;}
	}


	public bool isSelect = false;
	/// <summary>
	/// True shows buttonList[1] and hides buttonList[0]; upCDTime sets it from whether a countdown
	/// string is present.
	/// </summary>
	public bool IsSelect{
		set{
			isSelect = value;
			buttonList[0].SetActive(!isSelect);
			buttonList[1].SetActive(isSelect);
		}
	}

	//开启条件
	public string openCondition{
		set{
			OpenItem[0].text = value;
			upItem[0].text =value;
		}
	}

	//升级所需时间
	public string needTime{
		set{
			upItem[2].text = value.ToString();
		}
	}

	//升级倒计时
	public string upCDTime{
		// Any non-empty text, such as a running countdown, selects the second button and
		// LiftSprite[1]; an empty string restores buttonList[0] and LiftSprite[0].
		set{
			upItem[3].text = value.ToString();
			IsSelect = (value.Length >0);
			LiftSprite[0].SetActive((value.Length == 0));
			LiftSprite[1].SetActive((value.Length > 0));
		}
	}
	//传功塔
	//保护时间
	public string baoHuTime{
		set{
			CJGLabel[2].text = value.ToString();
		}
	}
	//传功场互充 次数
	public string CjgHc{
		set{
			CJGLabel[1].text = value.ToString();
		}
	}
	//山门
	public string menKeNum{
		set{
			SMLabel[1].text = value.ToString();
		}
	}
	//界主赠予信息
	public string zengShouTime{
		// An empty string means the collect countdown is over: the label gets a fixed text,
		// buttonList[5] hides, and buttonList[2] shows only if fewer than 5 reaps are used; for
		// example, empty with reapTimes 5 hides both.
		set{
			ZYLabel[2].text = value.ToString();
			buttonList[5].SetActive((value.Length > 0));
			if(value.Length == 0){
				ZYLabel[2].text = "可征收";	
			}
			buttonList[2].SetActive( value.Length == 0 && szUpData.data.reapTimes < 5);
		}
	}
	//精力值
	public string Jingli{
		set{
			CJGLabel[0].text = value.ToString();
			SMLabel[0].text = value.ToString();
		}
	}
	//赠予
	public string zengshou{
		set{
			ZYLabel[1].text = value.ToString();
		}
	}
	//强制赠予
	public string qiangZeng{
		set{
			ZYLabel[3].text = value.ToString();
		}
	}
	//按钮应该所在的位置
	public Vector3 setButLeft{
		// Places the upgrade and speed-up buttons at one shared position.
		set{
			buttonList[0].transform.localPosition = value;
			buttonList[1].transform.localPosition = value;
		}
	}

	public Vector3 setButRight{
		set{
			buttonList[2].transform.localPosition = value;
			buttonList[3].transform.localPosition = value;
			buttonList[4].transform.localPosition = value;
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//显示
	/// <summary>
	/// 显示建筑信息
	/// </summary>
	/// <param name="type">建筑类型</param>
	/// <param name="level">等级</param>
	public void show(BuildingType type, int level){
		// The level argument indexes the config table, but the entry's own level field decides
		// whether the building counts as built.
		role = GameData.role;
		BuildLocaData buildData	= GameData.buildLocaData[type][level];
		//设置图片
		switch (type) {
		case BuildingType.Main:
			DisSprite[0].spriteName = "NewUI_v001_JY_Zd";
			DisSprite[1].spriteName = "NewUI_v001_JY_SZ";
			break;
		case BuildingType.ChuanGongTa:
			DisSprite[0].spriteName = "NewUI_v001_JY_Cjg";
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb2";
			break;
		case BuildingType.ShanMen:
			DisSprite[0].spriteName = "NewUI_v001_JY_Sm"; 
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb1"; 
			break;
		case BuildingType.JingSiJu:
			DisSprite[0].spriteName = "NewUI_v001_JY_Jjs";
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb";
			break;
		case BuildingType.JiuGuan:
			DisSprite[0].spriteName = "NewUI_v001_JY_Jg";
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb4";
			break;
		case BuildingType.JuXianZhuang:
			DisSprite[0].spriteName = "NewUI_v001_JY_JxZ";
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb5";
			break;
		case BuildingType.TieJiangPu:
			DisSprite[0].spriteName = "NewUI_v001_JY_Tjp";
			DisSprite[1].spriteName = "NewUI_v001_JY_Tb3";
			break;
		}

		// TieJiangPu moves the two button groups out to x = ±250 while other types use ±150;
		// TieJiangPu is also the only type that shows buttonList[6].
		if (type == BuildingType.TieJiangPu) {
			Vector3 temp1 = new Vector3 (-250f, -190f, 0);
			Vector3 temp2 = new Vector3 (250f, -190f, 0);

			setButLeft = temp1;
			setButRight = temp2;
		} else {
			Vector3 temp1 = new Vector3 (-150f, -190f, 0);
			Vector3 temp2 = new Vector3 (150f, -190f, 0);

			setButLeft = temp1;
			setButRight = temp2;
		}
		if (GameData.buildLocaData[type][level].level > 0) {
			OpenPanel.SetActive (false);
			UpPanel.SetActive (true);
			//显示信息
			JZlevel.text = "Lv." + buildData.level.ToString ();
			shuoMing.text = buildData.bigChar.ToString ();
		
			// Relies on upItem[3] already holding the text written by upCDTime. When it is empty,
			// cost and duration come from config, with cd in seconds, so 3600 gives a one-hour
			// span.
			if (upItem [3].text.Length > 0) {
				//加速按钮
				LiftSprite [0].SetActive (false);
				LiftSprite [1].SetActive (true);
			} else {
				//升级按钮
				LiftSprite [0].SetActive (true);
				LiftSprite [1].SetActive (false);
				//升级花费
				upItem[1].text = buildData.exp_upgrade_subgold.ToString();
				//需要时间
				upItem[2].text =  GameData.GetTimeSpanString(new System.TimeSpan(0,0,buildData.cd));
			}
			RightSprite [0].SetActive (false);
			RightSprite [1].SetActive (false);
			RightSprite [2].SetActive (false);
			RightSprite [3].SetActive (false);
			RightSprite [4].SetActive (false);
		
			// Default right side: every section is hidden and only collect is shown; the type
			// switch below turns on its own section, and zengYi may override the three buttons.
			buttonList[3].SetActive(false); //赠予按钮
			buttonList[4].SetActive(false); //末尾赠予按钮
			buttonList[2].SetActive(true); //征收按钮
		
			buttonList[6].SetActive(type == BuildingType.TieJiangPu);
		
			switch (type) {
			case BuildingType.Main:
				RightSprite [0].SetActive (true);
				//战斗力 = 玩家等级的一半
				changeSprite [0].spriteName = "NewUI_v001_JY_Mpxx";
				// Half the role level, rounded up: lv 7 gives 4, and lv 8 also gives 4.
				ZDLabel [0].text = string.Format("{0}",Mathf.CeilToInt(role.lv / 2f));
				ZDLabel [1].text = string.Empty;
				ZDLabel [2].text = string.Empty;
				break;
			case BuildingType.ChuanGongTa:
				RightSprite [1].SetActive (true);
				//精力值 保护时间
				changeSprite [0].spriteName = "NewUI_v001_JY_Mj";
				// A cjgBhTime of 0 chooses the no-protection text; the countdown itself is written
				// through baoHuTime.
				if (role.cjgBhTime == 0) {
					CJGLabel [3].text = "无保护时间";
				} else {
					CJGLabel [3].text = "保护倒计时：";
				}
				Jingli = string.Format("{0}/{1}",GameData.role.jl,GameData.role.jlsx);
				break;
			case BuildingType.ShanMen:
				RightSprite [2].SetActive (true);
				//精力值
				changeSprite [0].spriteName = "NewUI_v001_JY_Tg";
			
				SMLabel [2].text = string.Empty;
				Jingli = string.Format("{0}/{1}",GameData.role.jl,GameData.role.jlsx);
				break;
			case BuildingType.JingSiJu:
				RightSprite [3].SetActive (true);
				changeSprite [1].spriteName = "XiuLian_0";
				zengYi (buildData);
				break;
			case BuildingType.JiuGuan:
				RightSprite [3].SetActive (true);
				changeSprite [1].spriteName = "Gold_0";
				zengYi (buildData);
				break;
			// JuXianZhuang turns collect back off and shows only its own section.
			case BuildingType.JuXianZhuang:
				//不显示征收按钮
				buttonList [2].SetActive (false);
				RightSprite [4].SetActive (true);
				break;
			case BuildingType.TieJiangPu:
				RightSprite [3].SetActive (true);
				changeSprite [1].spriteName = "Stone_0";
				zengYi (buildData);
				break;
			}
		} else {
			UpPanel.SetActive(false);
			OpenPanel.SetActive(true);
			//显示信息
			JZlevel.text = string.Empty;
			shuoMing.text = buildData.bigChar.ToString();
			// For an unbuilt building the open panel shows the build cost from config.
			OpenItem[1].text = buildData.exp_upgrade_subgold.ToString();
		}
		base.gameObject.SetActive(true);
	}
	//生产/赠予
	private void zengYi(BuildLocaData data){
		// Chooses one of three states from reapTimes. Values 0–4 give the normal collect view with
		// the next yield. A value of 5 or more gives the full view, the end-gift button and the
		// force-collect price. A negative value gives the waiting panel with only the gift button.
		if(szUpData.data.reapTimes >= 0 && szUpData.data.reapTimes < 5){
			ZYObject[0].SetActive(true);
			ZYObject[1].SetActive(false);
			ZYObject[2].SetActive(true);
			ZYObject[3].SetActive(false);
			
			buttonList[2].SetActive(true);
			buttonList[3].SetActive(false);
			buttonList[4].SetActive(false);

			if(data.Type == BuildingType.JiuGuan){
				// The yield is Count[reapTimes] scaled by (10000 + bonus) / 10000 and truncated;
				// Count 200 with reapGoldE 500 gives 210. TieJiangPu uses Count unscaled. Count
				// needs an entry at index reapTimes.
				ZYLabel[0].text =((int)(data.Count[szUpData.data.reapTimes]*((10000f+GameData.role.reapGoldE)/10000f))).ToString();
			}
			else if(data.Type == BuildingType.JingSiJu){
				ZYLabel[0].text = ((int)(data.Count[szUpData.data.reapTimes] * ((10000f + GameData.role.reapPresE) / 10000f))).ToString();
			}
			else if(data.Type == BuildingType.TieJiangPu){
				ZYLabel[0].text = data.Count[szUpData.data.reapTimes].ToString();
			}
			// Shows the reaps left out of 5; reapTimes 2 shows 3/5.
			zengshou = string.Format("{0}/5",szUpData.data.reapTimes > 5 ? 0 : (5 - szUpData.data.reapTimes) );
			changeSprite [0].spriteName = "NewUI_v001_JY_Zs";
		}
		else if(szUpData.data.reapTimes >= 5){
			ZYObject[0].SetActive(false);
			ZYObject[1].SetActive(true);
			ZYObject[2].SetActive(true);
			ZYObject[3].SetActive(false);
			
			buttonList[2].SetActive(false);
			buttonList[3].SetActive(false);
			buttonList[4].SetActive(true);
			if(data.Type == BuildingType.JiuGuan){
				ZYLabel[0].text = ((int)(data.Count[szUpData.data.reapTimes] * ((10000f + GameData.role.reapGoldE) / 10000f))).ToString();
			}
			else if(data.Type == BuildingType.JingSiJu){
				ZYLabel[0].text = ((int)(data.Count[szUpData.data.reapTimes] * ((10000f + GameData.role.reapPresE) / 10000f))).ToString();
			}
			else if(data.Type == BuildingType.TieJiangPu){
				ZYLabel[0].text = data.Count[szUpData.data.reapTimes].ToString();
			}
			// ForceReapPoint is indexed from the fifth reap, so reapTimes 5 reads entry 0.
			ZYLabel[4].text = data.ForceReapPoint[szUpData.data.reapTimes-5].ToString();
		}
		else{
			ZYObject[0].SetActive(false);
			ZYObject[1].SetActive(false);
			ZYObject[2].SetActive(false);
			ZYObject[3].SetActive(true);

			buttonList[2].SetActive(false);
			buttonList[3].SetActive(true);
			buttonList[4].SetActive(false);
		}
	}
	//关闭
	public void close(){
		// Closing also hides the guide panel.
		GameData.HideIdtPanel();
		base.gameObject.SetActive(false);
	}
	//征收
	public void Collect(){
		szUpData.Collect();
		// Only sends the request through szUpData; the panel is redrawn when the server reply
		// reaches SZUpData.ReloadPanel.
		MainUI.updateData = true;
	}
	//强制征收
	public void QCollect(){
		// The price is ClearCdPoint for the current type and level at index reapTimes - 1; the
		// collect runs only in CallQCollect, after the payment dialog calls back.
		GamePayNoteSystem.getInstance().open(new System.EventHandler(CallQCollect), "结束征收倒计时", 
		                                     GameData.buildLocaData[szUpData.data.Type][szUpData.data.level].ClearCdPoint[szUpData.data.reapTimes - 1].ToString());
		
	}
	//回调强制征收
	public void CallQCollect(object sender, System.EventArgs e)
	{
		szUpData.QCollect();
		MainUI.updateData = true;
	}
	//升级
	public void UpLevel(){
		szUpData.UpLevel();
		MainUI.updateData = true;
	}
	//强制升级
	public void QUpLevel(){
		// The price is 2 for each started ten-minute block of cdEnd, read as milliseconds; cdEnd
		// 1,500,000 gives ceil(2.5) = 3 blocks, so the price is 6.
		GamePayNoteSystem.getInstance().open(new System.EventHandler(CallQUpLevel), "立即完成建筑升级", 
		                                     (Mathf.CeilToInt(szUpData.data.cdEnd / ((60f * 1000f) * 10f)) * 2).ToString());
	}

	public void CallQUpLevel(object sender, System.EventArgs e)
	{
		szUpData.QUpLevel();
		MainUI.updateData = true;
	}
	//锻造按钮
	public void openDuanZao()
	{
		// Opens the forging system and hides this panel.
		MeltingSystem.getInstance().open();
		this.gameObject.SetActive(false);
	}
}
