/*
 * Runs the home screen. On Start it opens the shared top-left role bar through RoleItemSystem and
 * makes itself the bar's click target. It also registers itself as GameData.mainMange.main, opens
 * any panel left in ToolManager.CallBackOpenPanel and asks for a data refresh. OnEnable, Update
 * and LateUpdate keep the red-dot hints, the mail dot, announcements and guide steps 5 to 8 up to
 * date. Entering a gate starts with setEnterGate sending code 700001; UpDataPanel stores the stage
 * list from code 700002 through InitActVO, which then sends 700003. LoadDataBase.currPanelBase is
 * pointed at this instance before requests are sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainUI : ManagerBase
{
	public ShowUpUI showUI;
	public MainMange main;
	public GameObject mianUI;
	public Texture tex = new Texture();
	public WorldBoomtData wbData;
	//小红点－新提示
	public GameObject NewBox;
    //小红点-奖励
    public GameObject giftNewBox;
    //小红点-军需
    public GameObject noOver;
    //小红点-邮箱
    public GameObject emailNote;
    //小红点－活动
    public GameObject ActivityBox;
    //是否请求数据
    public static bool needUpdateUI = false;
    //主界面数据加载
    private bool isShowIdt5 = true;
    /// <summary>
    /// Like isShowIdt5, each flag lets LateUpdate open its guide panel at most once for the life of
    /// this instance.
    /// </summary>
    private bool isShowIdt6 = true;
    private bool isShowIdt7 = true;
    private bool isShowIdt8 = true;


	public LoadSZ load;
	public GameObject ButtonMeun;
	public static bool isToActivity = false;
	/// <summary>
	/// The getter always returns false. Assigning any value, true or false, re-runs InitData and
	/// OnEnable on the registered home screen, InitData on the world manager and OnEnable on
	/// WrolMainUI.main, skipping whichever is null.
	/// </summary>
	public static bool updateData {
		
		get {
			return false;
		}
		set {
			if (GameData.mainMange.main != null) {
				GameData.mainMange.main.InitData ();
				GameData.mainMange.main.OnEnable ();
			}
			if (GameData.mainMange.worldMain != null) {
				GameData.mainMange.worldMain.InitData ();
				
			}
			if (WrolMainUI.main != null) {
				WrolMainUI.main.OnEnable();
			}
			
		}
	}
	/// <summary>
	/// 合成刷新界面数据
	/// </summary>
	public override void UpDataPanel (DataBase data)
	{
		base.UpDataPanel (data);
		// Reply 700002 carries the stage list. Reply 700004 loads the gate's scene; the stage screen is
		// not open here, so the gate does not wait for it.
		switch (data.C) {
		case 700002:
			InitActVO(data.Json);
			break;
        case 700004:
            CensorshipMange.GetGateVO(data.Json, false, true);
                break;
		default:
			break;
		}
	}

	public SwordAniCtrl swordAniCtrl;

	public GameObject MainUIBtns;
	// Use this for initialization
	void Start ()
	{

		// The role bar's GoScene casts obj to MainUI when it is in ShanZhuang_GuanKa mode, which
		// setShowBut "shanzhuang" selects, so this screen must register itself here.
		RoleItemSystem.getInstance ().open ();
		RoleItemSystem.getInstance ().obj = this;

		RoleItemSystem.getInstance().setShowBut = "shanzhuang";
        QuickLoadSystem qls = QuickLoadSystem.getInstance();
        if (qls != null)
        {
            qls.endLoad();
        }
		
		main = GameData.mainMange;
        // Registering here is what lets the updateData setter and other code reach this live
        // instance.
        main.main = this;
        
		if (SZBuilding.szBuilding != null) {
			szUpDatas = SZBuilding.szBuilding.szUpDatas;
		}
        
		InitData();
		MailSystem.getInstance().queryMails();
		if (MailSystem.getInstance().hasNewMail()) {
			emailNote.SetActive(true);
		}
        
        // A panel queued before this scene loaded is handled once and then cleared. If a duel just
        // finished, the duel result is shown instead of the queued panel.
        if (ToolManager.CallBackOpenPanel != null)
        {
            if (DuelSystemInfo.isDuel)
            {
                DuelSystemInfo.isDuel = false;
                
                ShowDuelResult();
            }
            else
            {
                 ToolManager.OpenPrefabUI((BtnType)ToolManager.CallBackOpenPanel);
            }

            ToolManager.CallBackOpenPanel = null;
        }
        
		// A false isShowPanel works as a one-shot request. The first Start that sees it sets the
		// flag, closes prefab, non-unified and message panels, hands MainUIBtns to the building
		// down panel and hides those buttons.
		if (ToolManager.isShowPanel == false) {
			ToolManager.isShowPanel = true;
			ToolManager.ClosePrefabUI ();
			ToolManager.CloseNoUnifiedPrefabUI();
			ToolManager.CloseAllMsgPanel ();

			SwordAniCtrl mSAC = null;
			if(mSAC != null)
			{
				mSAC.CloseSword();
				mSAC.CloseCtrlObjects();
			}
			if (SZBuildingManager.DownPanel != null) {
				SZBuildingManager.DownPanel.GetComponent<SZBuildingManager> ().MainUIBtns = MainUIBtns;
			}
            
			if (MainUIBtns != null) {
				MainUIBtns.SetActive(false);
			}
		}
    }
	public void OnEnable(){
        bool isShow = false;
        // Only one hint is shown, in priority order. A new building comes first, then equipment
        // that can be strengthened, then heroes that can train.
        if (!GameData.role.isMaxOwz)
        {
            //显示新建筑
            isShow = true;
            NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_ksz";
        }
        else if (ToolManager.IsEquipment())
        {
            //装备可强化
            isShow = true;
            NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kcd";
        }
        else if (new List<HeroObject>(GameData.heros).FindAll(x => x.position == 0).Count >= 10)
        {
            // Ten or more heroes at position 0 count only when some hero with a position above 0
            // is still below ToolManager.GetMaxLevel().
            if (new List<HeroObject>(GameData.heros).FindAll(x => x.position > 0 && x.level < ToolManager.GetMaxLevel()).Count > 0)
            {
                isShow = true;
                NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kcg";
            }
        }
        NewBox.SetActive(isShow);

		LoadDataBase.currPanelBase = this;

        bool isShowGift = false;
        // Any gift type with value 1 lights the gift dot; an empty giftTypes leaves it hidden.
        foreach (KeyValuePair<string, int> giftType in InitGift.giftTypes)
        {
            if (giftType.Value == 1)
                isShowGift = true;
        }
        giftNewBox.SetActive(isShowGift);
    }

    void Update()
    {
        if (needUpdateUI)
        {
            // The static flag is cleared before the refresh, so each request from elsewhere gives
            // exactly one refresh of the mail dot and the role bar.
            needUpdateUI = false;
            if (MailSystem.getInstance().hasNewMail())
            {
                emailNote.SetActive(true);
            }
            else
            {
                emailNote.SetActive(false);
            }
            InitData();
        }

    }

    void LateUpdate()
    {
        // Announcements play only while no guide item is current and AnnoManager is running. In
        // every other case, pending AnnoInfos are thrown away.
        if (GameData.currIdtItem == null && AnnoManager.isRun)
        {
            GameData.ShowAnnouncement();
        }
        else if (GameData.AnnoInfos != null)
        {
            GameData.AnnoInfos = null;
        }

        //加载引导
        if (isShowIdt5 && GameData.currIdtItem != null && GameData.currIdtItem.id == 5 && GameData.currIdtItem.stepId == 2)
        {
            // Each guide opens at step 2 only. WrolMainUI opens the same guide ids at step 1.
            isShowIdt5 = false;
            GameData.ShowIdtPanel(5, 2);
        }

        if (isShowIdt6 && GameData.currIdtItem != null && GameData.currIdtItem.id == 6 && GameData.currIdtItem.stepId == 2)
        {
            isShowIdt6 = false;
            GameData.ShowIdtPanel(6, 2);
        }

        if (isShowIdt7 && GameData.currIdtItem != null && GameData.currIdtItem.id == 7 && GameData.currIdtItem.stepId == 2)
        {
            isShowIdt7 = false;
            GameData.ShowIdtPanel(7, 2);
        }

        if (isShowIdt8 && GameData.currIdtItem != null && GameData.currIdtItem.id == 8 && GameData.currIdtItem.stepId == 2)
        {
            isShowIdt8 = false;
            GameData.ShowIdtPanel(8, 2);
        }
    }
	public void InitData ()
	{
		// The role bar redraws now if its UI exists; otherwise it draws itself when its prefab
		// finishes loading.
		RoleItemSystem.getInstance ().updata = true;
	}
	public void InvisibleShanZhuang ()
	{
		
	}

	public void Exti1 ()
	{

		Application.Quit ();
	}


	public void showWrold ()
	{
		UIState.opUI = 0;	
		mianUI.SetActive (true);
		// Wrold has no panel of its own in ShowUpUI, so this makes ShowUpUI hide all five of its
		// panels on its next Update.
		showUI.show = ShowUpUI.SHOW.Wrold;
		wbData.BuildingMenu.SetActive (false);
        GameData.HideIdtPanel();
    }
    /// <summary>
    /// Truncates rather than rounds: 123456 has 6 digits, so the last 4 are dropped, giving "12万".
    /// 1234567890 has 10 digits, so the last 8 are dropped, giving "12亿". Values under 10000 are
    /// returned unchanged.
    /// </summary>
    public string ChangeNo(int how)
    {
        string str = how.ToString();

		if (str.Length >= 9) {
			str = str.Substring(0,str.Length-8);
			str += "亿";
		}
		else if (str.Length >= 5) {
			str = str.Substring(0,str.Length-4);
			str += "万";
		}
        return str;
    }
	public void showAtivity()
	{
		ToolManager.OpenPrefabUI (BtnType.pve);
	}

	public void setEnterGate ()
	{
		GameData.HideIdtPanel();
		CensorshipSet.isAttack = false;
		EEJson temp = EEJsonCreator.createJson ();
        temp.setValue ("c", 700001);

        // The build id is the last act id divided by 100 and floored, e.g. 10305 gives 103.
        temp.setValue("buildId", (int)Mathf.Floor(GameData.lastActId / 100));
        Debug.Log("主界面进入关卡执行" + temp.getString("buildId"));
        LoadDataBase.currPanelBase = this;
		LoadDataBase.loadDataBase.SendData (new EmptyInfo(temp));

	}

	public void InitActVO(EEJson json)
	{
		LoadDataBase.currPanelBase = this;
		GameData.acts = ActVO.GetArray (json, "buildInfo");
		//历史关卡
		for (int i = 0; i < GameData.acts.Length; i++)
		{
            if (GameData.acts[i].isPass == 2)
            {
                continue;
            }
            GameData.nowAceVO = GameData.acts[i];
		}
		//获得最后的关卡
		EEJson nextData = EEJsonCreator.createJson ();
		nextData.setValue ("c", 700003);
        // The next request names the remembered lastActId when it is non-zero, and otherwise falls
        // back to the act chosen above.
        if (GameData.lastActId != 0)
        {
            nextData.setValue("actId", GameData.lastActId);
            LoadDataBase.loadDataBase.SendData(new EmptyInfo(nextData));
        }
        else
        {
            nextData.setValue("actId", GameData.nowAceVO.actId);
            LoadDataBase.loadDataBase.SendData(new EmptyInfo(nextData));
        }
	}

	public void showFunction ()
	{

	}

	public void showVip ()
	{
		ToolManager.OpenPrefabUI (BtnType.shopping);
	}

	public void showFigure ()
	{
		ToolManager.OpenPrefabUI (BtnType.JoinFight);
	}

	public void showMail ()
	{
		UIState.opUI = 5;
		showUI.show = ShowUpUI.SHOW.Mail;
	}

	public void showChat ()
	{
		MailSystem.getInstance().open();
	}

	public void showDepositary ()
	{

	}
	
	public void ToWrold ()
	{
        
		SceneManager.getInstance ().changeToScene ("shijie", -1);
        GameData.HideIdtPanel();
    }

	/// <summary>
	/// 打开设置界面
	/// </summary>
	void openSettingPanel ()
	{
		GameSettingSystem.getInstance().open();
	}

	//展示成就界面
	public void ShowMenPaiInfo()
	{
		RoleManager.Show();
	}
	public SZUpData[] szUpDatas;
	void openActivity()
	{
		// When building 11 is not open, message 100016 is shown if it exists; when it is open,
		// nothing happens.
		if (!GameData.role.isOpenBuild("11"))
		{
			if (GameData.MsgData.ContainsKey("100016"))
			{
				GameData.ShowMsgPanel(GameData.MsgData["100016"], "1|0");
			}
			return;
		}
	}
    //展示礼包
    public void ShowGift()
    {
        ToolManager.OpenPrefabUI(BtnType.gift);
    }

    public void addMoney(){
		// Message 100204 is shown only once building 5 is open.
		if (!GameData.role.isOpenBuild("5"))
		{
			return;
		}
		GameData.ShowMsgPanel(GameData.MsgData ["100204"], "1|0");
	}
	public void addPoint(){
		
		ToolManager.OpenPrefabUI(BtnType.pay);

	}

	#region 工坊
	public void openWorkshop()
	{
        ToolManager.OpenPrefabUI(BtnType.chat);
	}
	#endregion


    public static BuildLocaData currBuildLocaData;

    public static void ShowDuelResult()
    {
        //计算赢法
        int winType = 0;
        // A win counts as type 2 when roundWin is 0 and maxWinTimes is a positive multiple of 3,
        // e.g. 3 or 6. Any other win is type 1, and a loss is type 0.
        if (GameData.warJson.getInt("result") == 1)
        {
            if (GameData.warJson.getInt("roundWin") == 0
                && GameData.warJson.getInt("maxWinTimes") % 3 == 0
                && GameData.warJson.getInt("maxWinTimes") / 3 > 0)
            {
                winType = 2;
            }
            else winType = 1;
        }
        else
        {
            winType = 0;
        }

        // A result object that already exists is reused without a new win type being applied; the
        // open call is sent either way.
        if (DuelResult.duelResult == null)
        {
            DuelResult.CreateDuelResult(winType);
        }


        GameData.CallMsgAnchor((int)DuelResultCall.OpenDuelResult);
    }



}
