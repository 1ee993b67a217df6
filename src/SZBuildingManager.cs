/*
 * Drives one shared building panel, loaded once through ResManager into the static DownPanel and
 * then reused. Each Show call fills it from the GameData tables for the building's type and level.
 * Buttons come from the building's method info: collect types switch on the collection section,
 * and the other types become OpenPrefab buttons. Upgrade and collect actions send EEJson requests
 * through LoadDataBase, and UpDataPanel routes each reply by code to a callback that updates
 * currData and calls ResetTime. ResetTime runs every second and feeds the remaining cooldowns into
 * the CollectTime and UpLevelTime setters, which redraw labels and rebind the button handlers.
 */
using UnityEngine;
using System;

public class SZBuildingManager : ManagerBase
{
	/// <summary>
	/// Indexes used here: 0 for an ordinary collect and 1 for a paid extra collect. Index 2 is the
	/// idle upgrade button, and index 3 is shown on both the collect and upgrade buttons while
	/// their countdown runs.
	/// </summary>
	string[] iconTxtNames = new string[]{"NewUI_v001_JY_Zsss", "NewUI_v001_JY_qz1", "NewUI_v001_JY_sJ1", "NewUI_v001_JY_JSS"};
	/// <summary>
	/// Indexed by data.type - 1 in Show, so type 1 takes the first entry and the seven entries
	/// cover types 1 to 7.
	/// </summary>
	string[] iconTitleNames = new string[] { "NewUI_v001_JY_Zd", "NewUI_v001_JY_JG", "NewUI_v001_JY_Tjp", "NewUI_v001_JY_Jsj", "NewUI_v001_JY_SM", "NewUI_v001_JY_CJG", "NewUI_v001_JY_Ywt" };
	/// <summary>
	/// Index 0 is set when the button is idle; index 1 is set while a countdown or paid extra
	/// collect is shown.
	/// </summary>
	string[] iconBackgroundNames = new string[] { "NewUI_v001_db", "NewUI_v001_db1" };
	/// <summary>
	/// ReloadUI picks index 0 for stone, 2 for gold and 3 for XiuLian to match the current collect
	/// button type.
	/// </summary>
	string[] iconMinName = new string[] { "Stone_0", "YuanBao_0", "Gold_0", "XiuLian_0" };
	#region Auto
	/// <summary>
	/// Static backing field for IsShowExplain, so the setting outlives any one panel instance;
	/// creteUI applies it to each newly loaded panel.
	/// </summary>
	public static bool isShowExplain = true;
	public static bool isShowTimePanel = true;

	/// <summary>
	/// The four collect-section states; after CollectTime or ReloadUI runs, exactly one of them is
	/// active. 0 is ordinary collect, 1 is countdown, 2 is paid extra collect, 3 is past every
	/// allowed count.
	/// </summary>
	public GameObject[] zsItem;
	public UISprite[] zsImage;
	/// <summary>
	/// Index 0 is the remaining count, 1 the ordinary yield, 2 the countdown text, 3 the
	/// clear-countdown price, 4 the paid-collect price and 5 the paid-collect yield.
	/// </summary>
	public UILabel[] zsUILabel;
	/// <summary>
	/// Index 0 is shown when no upgrade timer runs, index 1 while one does.
	/// </summary>
	public GameObject[] sjItem;
	public UISprite[] sjImage;
	/// <summary>
	/// Index 0 is the upgrade gold cost, 1 the remaining time and 2 the speed-up price.
	/// </summary>
	public UILabel[] sjLabel;
	
	public UISprite JZName;
	public UILabel[] JZitem;
	
	/// <summary>
	/// FunButton[0] is the template cloned for every button whose id is above 4.
	/// </summary>
	public GameObject[] FunButton;
	public UISprite[] spritImage;
	/// <summary>
	/// Index 0 is the upgrade button and index 1 the collect button. Their functionName is switched
	/// between method names on this class, so the same button calls UpLevel or QUpLevel, and
	/// Collect or QCollect, depending on whether a timer is running.
	/// </summary>
	public UIButtonMessage[] btnFunctionName;
	
	/// <summary>
	/// Hidden by Show and shown again by Close in the shanZhuang scene. When the field is empty, it
	/// is looked up by the name "ButtonMeun" or taken from the main manager.
	/// </summary>
	public GameObject MainUIBtns;

    
    public GameObject explain;
    
    
    
    /// <summary>
    /// Digit sprites for the building level; Show uses one or both.
    /// </summary>
    public UISprite[] levelImg;
    
    /// <summary>
    /// Index 0 holds the button grid. Show toggles 3 and 4 by whether a collect button exists, and
    /// the explain and time-panel settings toggle 2 and 4, so whichever writes panel[4] last wins.
    /// </summary>
    public GameObject[] panel;

    public BuildingMethodInfo bmInfo;
    public BuildLocaData currData;
    #endregion
    /// <summary>
    /// Single shared panel instance. OpenDownPanel creates it once and reuses it; CloseDownPanel
    /// destroys it and sets it back to null.
    /// </summary>
    public static GameObject DownPanel;
    /// <summary>
    /// True while the asynchronous load started by OpenDownPanel is pending, so repeated requests
    /// don't start a second load. Both creteUI and CloseDownPanel clear it.
    /// </summary>
    private static bool IsLoadingDownPanel;

    #region State
    private SZUpData szUpData;
    /// <summary>
    /// Keeps at most one building selected: the old one is deselected before the new one is marked.
    /// Assigning null only deselects the old one.
    /// </summary>
    public SZUpData SzUpData
    {
        get { return szUpData; }
        set
        {
            if (szUpData != null)
            {
                szUpData.IsSelect = false;
            }
            szUpData = value;
            if (szUpData != null)
            {
                szUpData.IsSelect = true;
            }
        }
    }
    /// <summary>
    /// Reset by Show and set by CreateButton when a collect button is built; ReloadUI does nothing
    /// while it is false.
    /// </summary>
    bool isShowCollect = false;
    /// <summary>
    /// Type of the collect button built for this building; ReloadUI and Collect use it to pick the
    /// yield bonus, icon and extra-collect limit.
    /// </summary>
    BtnType? collectType = null;
    private string collectTime;
    private string upLevelTime;
    /// <summary>
    /// A non-empty value switches the collect section to its countdown state and points the collect
    /// button at QCollect. An empty value points it back at Collect and lets ReloadUI choose among
    /// the other states, so ResetTime's once-a-second assignment keeps this section current.
    /// </summary>
    public string CollectTime
    {
        get { return collectTime; }
        set
        {
            collectTime = value;
            if(collectTime.Length>0)
            {
                zsItem[0].SetActive(false);
                zsItem[1].SetActive(true);
                zsItem[2].SetActive(false);
                zsItem[3].SetActive(false);
                zsUILabel[2].text = collectTime;
                btnFunctionName[1].functionName = "QCollect";

                // The clear price is indexed by reapTimes - 1, so a countdown running after the
                // first collection (reapTimes 1) reads entry 0. reapTimes must be at least 1
                // whenever a countdown is shown.
                zsUILabel[3].text = GameData.buildLocaData[szUpData.data.Type][szUpData.data.level].ClearCdPoint[szUpData.data.reapTimes - 1].ToString();
                zsImage[2].spriteName = iconBackgroundNames[1];
                zsImage[0].spriteName = iconTxtNames[3];
            }
            else
            {
                btnFunctionName[1].functionName = "Collect";
                zsImage[2].spriteName = iconBackgroundNames[0];
                zsImage[0].spriteName = iconTxtNames[0];
                ReloadUI(SzUpData);
            }
        }
    }
    /// <summary>
    /// Every assignment redraws the upgrade section through SetUpLevel, even when the text has not
    /// changed.
    /// </summary>
    public string UpLevelTime
    {
        get { return upLevelTime; }
        set { upLevelTime = value;SetUpLevel(); }
    }

    void Start()
    {
        // ResetTime is first called after one second and then every second, which keeps the
        // countdown labels moving.
        InvokeRepeating("ResetTime", 1, 1);
    }

    #region Show
    /// <summary>
    /// Order matters: isShowCollect is cleared, CreateButton may set it again, and only then are
    /// panel[3] and panel[4] toggled. ResetTime runs last so the timers and the collect and upgrade
    /// buttons reflect currData at once rather than on the next tick.
    /// </summary>
    public void Show(BuildLocaData data, SZUpData szUpData)
    {
        Debug.Log("跳转到建筑！");
        Debug.Log(data.Type.ToString());
        SzUpData = szUpData;
        currData = data;
        Debug.Log(GameData.buildingMethodData);
        bmInfo = GameData.buildingMethodData[data.Type];
        isShowCollect = false;
        //按钮创建
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the old buttons still sit in the
            // grid until then; ResetGrid is delayed by 0.1 s so the reposition sees only the new
            // ones.
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < bmInfo.btns.Count; i++)
        {
            CreateButton(bmInfo.btns[i], i);
        }

        Debug.Log(isShowCollect);
        panel[3].SetActive(isShowCollect);
        panel[4].SetActive(isShowCollect);

        JZName.spriteName = iconTitleNames[data.type - 1];
        JZName.MakePixelPerfect();

         // Level 7 shows one centred digit sprite "7". Level 23 shows "2" at x -8 and "3" at x 8.
         // A level with three or more digits leaves both sprites as they were.
         if (data.level.ToString().Length == 1)
         {
             levelImg[0].gameObject.SetActive(true);
             levelImg[1].gameObject.SetActive(false);
             Vector3 tV = new Vector3(0, 0, 0);
             levelImg[0].transform.localPosition = tV;
             levelImg[0].spriteName = string.Format("{0}", data.level % 10);
         }
         else if (data.level.ToString().Length == 2)
         {
             levelImg[0].gameObject.SetActive(true);
             levelImg[1].gameObject.SetActive(true);
             Vector3 tV = new Vector3(-8, 0, 0);
             Vector3 fV = new Vector3(8, 0, 0);
             
             levelImg[0].transform.localPosition = tV;
             levelImg[1].transform.localPosition = fV;
             levelImg[0].spriteName = string.Format("{0}", data.level / 10);
             levelImg[1].spriteName = string.Format("{0}", data.level % 10);
         }

         Debug.Log(GameData.buildLocaData);
        JZitem[1].text = GameData.buildLocaData[data.Type][data.level].bigChar;

        // Delayed by name so the grid repositions after the destroyed buttons are gone and the new
        // ones exist.
        Invoke("ResetGrid",0.1f);

        if (GameData.mainMange.main != null && GameData.mainMange.main.swordAniCtrl != null)
        {
            GameData.mainMange.main.swordAniCtrl.CloseSword();
            GameData.mainMange.main.swordAniCtrl.CloseCtrlObjects();
        }
        if (MainUIBtns == null)
        {
            MainUIBtns = GameObject.Find("ButtonMeun");
        }
        if (MainUIBtns != null)
        {
            MainUIBtns.SetActive(false);
        }

         ResetTime();
    }

    public void ResetGrid()
    {
        panel[0].GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Only entries whose id parses to a number above 4 get a cloned button, named from the
    /// zero-padded index followed by the type. The second switch then either records a collect type
    /// or wires the clone to its own BtnTypeManager.
    /// </summary>
    public void CreateButton(BtnTypeInfo info, int i)
    {
        GameObject prefab = null;
        UIButtonMessage UIBM = null;
        if (int.Parse(info.id) > 4)
        {
            prefab = Instantiate(FunButton[0]) as GameObject;
            prefab.transform.parent = panel[0].transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = new Vector3();
            prefab.name = ToolManager.NumToString(i, 2) + info.type.ToString();
            // For some types the clone's DisSprite child is switched on only when that feature is
            // open and its condition holds. For challenger, for example, the building must be open
            // and jl must be above 0; for other types it is left as the template had it.
            switch (info.type)
            {
                case BtnType.upLevel:
                    break;
                case BtnType.collect_Gold:
                    break;
                case BtnType.collect_Stone:
                    break;
                case BtnType.collect_XiuLian:
                    break;
                case BtnType.task:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(TaskManager.GetTaskResultFinished(1) || TaskManager.GetTaskResultFinished(2));
                    break;
                case BtnType.activity:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && HeroWantedSystem.getInstance().getCanWanted());
                    break;
                case BtnType.forging:
                    break;
                case BtnType.practice:
                    break;
                case BtnType.challenger:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && GameData.role.jl > 0);
                    break;
                case BtnType.books:
                    // Requires the building open, at least one CPGoods entry with sort 4300, and
                    // jl above 0.
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && GameData.CPGoods.FindAll(x => x.sort == 4300).Count>0 && GameData.role.jl > 0);
                    break;
                case BtnType.pve:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && GameData.role.isPVE);
                    break;
                case BtnType.casting:
                    break;
                case BtnType.eatRice:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && BigMealSystem.getInstance().getCanEat());
                    break;
                case BtnType.duel:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && GameData.role.IsDuel());
                    break;
                case BtnType.Rebirth:
                    break;
                case BtnType.JoinFight:
                    break;
                case BtnType.equip:
                    break;
                case BtnType.strengthen:
                    break;
                case BtnType.Wash:
                    break;
                case BtnType.CG:
                    break;
                case BtnType.Soul:
                    break;
                case BtnType.Backpack:
                    break;
                case BtnType.menKe:
                    break;
                case BtnType.chouJia:
                    break;
                case BtnType.friend:
                    break;
                case BtnType.addFriend:
                    break;
                case BtnType.pay:
                    break;
                case BtnType.gift:
                    break;
                case BtnType.shopping:
                    break;
                case BtnType.achievement:
                    break;
                case BtnType.chat:
                    break;
                case BtnType.infiniteBattle:
                    prefab.transform.FindChild("DisSprite").gameObject.SetActive(GameData.role.isOpenBuild(info.openBuild) && InfiniteBattleManager.isCanBattle);
                    break;
                case BtnType.duelSelect:
                    break;
                case BtnType.digger:
                    break;
                case BtnType.upQual:
                    break;
                case BtnType.upSkill:
                    break;
                case BtnType.toZD:
                    break;
                case BtnType.selectGK:
                    break;
                case BtnType.toWorld:
                    break;
                default: break;
            }
        }


        if (prefab != null)
        {
            UIBM = prefab.GetComponent<UIButtonMessage>();
            // By default, button messages go to this manager; the non-collect branch below
            // redirects them to the clone itself.
            UIBM.target = gameObject;
        }
        switch (info.type)
        {
            case BtnType.upLevel:
                break;
            case BtnType.collect_Gold:
            case BtnType.collect_Stone:
            case BtnType.collect_XiuLian :
                // Collect types get no click binding here. They only record the type and turn on
                // the collection section that ReloadUI fills.
                collectType = info.type;
                isShowCollect = true;
                break;
            default:
                BtnTypeManager tmp = prefab.GetComponent<BtnTypeManager>();
                if (tmp != null)
                {
                    // A button counts as open when it names no openBuild or the role has opened
                    // that building. SetFunctionName then shows its "selected" art instead of the
                    // "nomoral" art.
                    SetFunctionName("OpenPrefab", UIBM, info, info.openBuild.Length == 0 ||GameData.role.isOpenBuild(info.openBuild));
                    // OpenPrefab is now sent to the button's own object, where the BtnTypeManager
                    // given this info receives it.
                    UIBM.target = prefab;
                    tmp.info = info;
                }
                else
                {
                    Debug.LogError("发生错误，没有找到按钮执行脚本。");
                }
                break;
        }
        if (prefab != null)
        {
            prefab.SetActive(true);
        }
    }


    /// <summary>
    /// Fills both art variants of a button from the info's trimmed sprite names and sizes each
    /// sprite to its image. It then shows exactly one variant, so the button's look follows isOpen.
    /// </summary>
    void SetFunctionName(string name, UIButtonMessage bm,BtnTypeInfo info,bool isOpen)
    {
        bm.functionName = name;
        var tran = bm.gameObject.transform.FindChild("nomoral");
        ((tran.FindChild("Image")).GetComponent<UISprite>()).spriteName = info.background.Trim();
        ((tran.FindChild("Image")).GetComponent<UISprite>()).MakePixelPerfect();
        ((tran.FindChild("Text")).GetComponent<UISprite>()).spriteName = info.txtImg.Trim();
        ((tran.FindChild("Text")).GetComponent<UISprite>()).MakePixelPerfect();

        var tran2 = bm.gameObject.transform.FindChild("selected");
        ((tran2.FindChild("Image")).GetComponent<UISprite>()).spriteName = info.backgroundEnable.Trim();
        ((tran2.FindChild("Image")).GetComponent<UISprite>()).MakePixelPerfect();
        ((tran2.FindChild("Text")).GetComponent<UISprite>()).spriteName = info.txtImgEnable.Trim();
        ((tran2.FindChild("Text")).GetComponent<UISprite>()).MakePixelPerfect();

        // Open buttons show the "selected" child and closed ones the "nomoral" child.
        tran.gameObject.SetActive(!isOpen);
        tran2.gameObject.SetActive(isOpen);
    } 

    /// <summary>
    /// Picks the collect state by reapTimes. 0 to 4 gives an ordinary collect. Exactly 5, or above
    /// 5 but below 5 plus the VIP extra for the current collect type, gives a paid extra collect.
    /// Anything else, negatives included, gives the final state.
    /// </summary>
    public void ReloadUI(SZUpData szUpData)
    {
        if (isShowCollect)
        {
            // Yields and paid prices come from the table entry for the current type and level.
            BuildLocaData local = GameData.buildLocaData[currData.Type][currData.level];
            if (SzUpData.data.reapTimes >= 0 && SzUpData.data.reapTimes < 5)
            {
                zsItem[0].SetActive(true);
                zsItem[1].SetActive(false);
                zsItem[2].SetActive(false);
                zsItem[3].SetActive(false);
                if (collectType != null)
                {
                    switch ((BtnType)collectType)
                    {
                        case BtnType.collect_Gold:
                            // The gold bonus is in parts per 10000 and is truncated to int. For
                            // example, Count 1000 with reapGoldE 2500 gives 1000 × 12500 / 10000 =
                            // 1250.
                            zsUILabel[1].text = ((int)(local.Count[currData.reapTimes] * ((10000f + GameData.role.reapGoldE) / 10000f))).ToString();
                            zsImage[1].spriteName = this.iconMinName[2];
                            break;
                        case BtnType.collect_Stone:
                            zsUILabel[1].text = local.Count[currData.reapTimes].ToString();
                            zsImage[1].spriteName = this.iconMinName[0];
                            break;
                        case BtnType.collect_XiuLian:
                            zsUILabel[1].text = ((int)(local.Count[currData.reapTimes] * ((10000f + GameData.role.reapPresE) / 10000f))).ToString();
                            zsImage[1].spriteName = this.iconMinName[3];
                            break;
                    }
                }

                // Shows the collections left out of 5; reapTimes 2 gives "3/5".
                zsUILabel[0].text =string.Format("{0}/5",currData.reapTimes>5?0:5-currData.reapTimes);
                zsImage[0].spriteName = iconTxtNames[0];// "NewUI_v001_JY_Zsss";
                zsImage[2].spriteName = iconBackgroundNames[0];// "NewUI_v001_db";
                btnFunctionName[1].functionName = "Collect";
            }
            else if (currData.reapTimes == 5 || (currData.reapTimes > 5 && collectType != null && (
                (collectType==BtnType.collect_Gold && currData.reapTimes < 5+GameData.VipInfos[GameData.role.vip].reapTimesA) ||
                (collectType == BtnType.collect_Stone && currData.reapTimes < 5+GameData.VipInfos[GameData.role.vip].reapTimesB) ||
                (collectType==BtnType.collect_XiuLian&&currData.reapTimes<5+GameData.VipInfos[GameData.role.vip].reapTimesC)
                )))
            {
                // Paid extra collect state. With a VIP reapTimesA of 2 for gold, reapTimes 5 and 6
                // land here and 7 falls to the final state.
                zsItem[0].SetActive(false);
                zsItem[1].SetActive(false);
                zsItem[2].SetActive(true);
                zsItem[3].SetActive(false);
                if (collectType != null)
                {
                    switch ((BtnType)collectType)
                    {
                        case BtnType.collect_Gold:
                            // The yield shown is that of the last ordinary slot, Count[reapTimes -
                            // 1], with the same per-10000 bonus.
                            zsUILabel[5].text = ((int)(local.Count[currData.reapTimes-1] * ((10000f + GameData.role.reapGoldE) / 10000f))).ToString();
                            // The price index starts at the first extra: reapTimes 5 reads
                            // ForceReapPoint[0] and 6 reads [1]. Collect later shows this label's
                            // text as the charge.
                            zsUILabel[4].text = local.ForceReapPoint[currData.reapTimes - 5].ToString();
                            zsImage[3].spriteName = this.iconMinName[2];
                            break;
                        case BtnType.collect_Stone:
                            zsUILabel[5].text = local.Count[currData.reapTimes - 1].ToString();
                            zsUILabel[4].text = local.ForceReapPoint[currData.reapTimes - 5].ToString();
                            zsImage[3].spriteName = this.iconMinName[0];
                            break;
                        case BtnType.collect_XiuLian:
                            zsUILabel[5].text = ((int)(local.Count[currData.reapTimes - 1] * ((10000f + GameData.role.reapPresE) / 10000f))).ToString();
                            zsUILabel[4].text = local.ForceReapPoint[currData.reapTimes - 5].ToString();
                            zsImage[3].spriteName = this.iconMinName[3];
                            break;
                    }
                }
                zsImage[2].spriteName = iconBackgroundNames[1];
                zsImage[0].spriteName = iconTxtNames[1];
                btnFunctionName[1].functionName = "Collect";
            }
            else
            {
                // Past every allowed count, only the final panel is shown and the button handlers
                // are left unchanged.
                zsItem[0].SetActive(false);
                zsItem[1].SetActive(false);
                zsItem[2].SetActive(false);
                zsItem[3].SetActive(true);
            }
        }
    }


    /// <summary>
    /// An empty upLevelTime means no upgrade timer, so the button calls UpLevel. Otherwise it calls
    /// QUpLevel, and the labels show the time and the speed-up price.
    /// </summary>
    private void SetUpLevel()
    {
        sjItem[0].SetActive(upLevelTime.Length == 0);
        sjItem[1].SetActive(upLevelTime.Length > 0);

        sjLabel[0].text = GameData.buildLocaData[currData.Type][currData.level].exp_upgrade_subgold.ToString();
        sjLabel[1].text = upLevelTime;

        // cdEnd is in milliseconds (ResetTime divides by 1000), so each started 600000 ms (ten
        // minutes) costs 2. For example, 1,500,000 ms gives 2.5, rounded up to 3, for a price of
        // 6; QUpLevel charges by the same formula.
        sjLabel[2].text = (Mathf.CeilToInt(currData.cdEnd / 600000f) * 2).ToString();

        if (upLevelTime.Length == 0)
        {
            btnFunctionName[0].functionName = "UpLevel";
            sjImage[0].spriteName = iconTxtNames[2];//"NewUI_v001_JY_sJ1";
            sjImage[1].spriteName = iconBackgroundNames[0];// "NewUI_v001_db";
        }
        else
        {
            btnFunctionName[0].functionName = "QUpLevel";
            sjImage[0].spriteName = iconTxtNames[3];//"NewUI_v001_JY_JSS";
            sjImage[1].spriteName = iconBackgroundNames[1];// "NewUI_v001_db1";
        }
    }
    #endregion

    #region Close
    /// <summary>
    /// Tears down the building view. It removes the temporary SZUpData object and the selection,
    /// leaves for shanZhuang or restores its main buttons, then destroys the shared panel and
    /// clears ToolManager.CallBackBuildingType.
    /// </summary>
    public void Close()
    {
        if (SZUpData.temp != null)
        {
            GameObject tmp = SZUpData.temp;
            // The static reference is cleared before Destroy so nothing still points at the object
            // being removed.
            SZUpData.temp = null;
            Destroy(tmp);
            SzUpData = null;
        }

        Debug.Log(MainUIBtns);
        if(SceneManager.curScene.sceneName.Equals("shanZhuang")){
            MainUI.currBuildLocaData = null;
        }

        // Outside shanZhuang the scene is changed. Inside it, the open prefab UIs are closed and
        // the main menu buttons hidden by Show are shown again.
        if (!SceneManager.curScene.sceneName.Equals("shanZhuang"))
        {
            ToolManager.isShowPanel = false;
            ToolManager.ClosePrefabUI();
            SceneManager.getInstance().changeToScene("shanZhuang", -1);
        }
        else
        {
            ToolManager.ClosePrefabUI();
            ToolManager.CloseNoUnifiedPrefabUI(null);
            if (MainUIBtns == null && GameData.mainMange.main != null)
            {
                MainUIBtns = GameData.mainMange.main.MainUIBtns;
            }
            if (MainUIBtns != null)
            {
                MainUIBtns.SetActive(true);
            }           
        }
        CloseDownPanel();

        ToolManager.CallBackBuildingType = null;
    }
    #endregion

    #region ShowBtn

    public void ShowUpLvBtn(BuildLocaData data)
    {
    }

    /// <summary>
    /// Called by name through btnFunctionName[0] when no upgrade timer runs.
    /// </summary>
    public void UpLevel()
    {
        UpLevel1();
    }
    /// <summary>
    /// Sends code 201003 with the building type; the 201004 reply reaches CallBackUpLevel through
    /// UpDataPanel.
    /// </summary>
    public void UpLevel1()
    {
        GameData.HideIdtPanel();

        EEJson tE = EEJsonCreator.createJson();
        tE.setValue("c", 201003);
        tE.setValue("type", currData.type);

        LoadDataBase.loadDataBase.SendData(new SZUpLevelInfo(tE));
    }
    /// <summary>
    /// On rs 1, moves this building to the next level's table entry and stores that entry in
    /// GameData.MyBuilds. It then takes the new cdEnd and gold from the reply. Whatever rs is, it
    /// flags MainUI, shows guide step (5, 4) and rebuilds the panel with Show.
    /// </summary>
    public void CallBackUpLevel(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            // The local deduction is overwritten below by the server's "gold" value, so the reply
            // decides the final total.
            GameData.role.gd -= (GameData.buildLocaData[currData.Type][currData.level].exp_upgrade_subgold);

            BuildLocaData newData;
            BuildLocaData tmp = GameData.buildLocaData[currData.Type][currData.level + 1];
            GameData.MyBuilds[currData.Type] = tmp;
            newData = tmp;
            if (currData.Type == BuildingType.TieJiangPu || currData.Type == BuildingType.JingSiJu || currData.Type==BuildingType.JiuGuan)
            {
                // For the three collectable building types, the collect count and its countdown
                // carry over to the new level's entry, so an upgrade does not reset collection
                // progress.
                newData.reapTimes = currData.reapTimes;
                newData.reapCdEnd = currData.reapCdEnd;
            }
            currData = newData;
            Debug.Log(currData.reapTimes);
            currData.cdEnd = json.getInt("cd");
            GameData.role.gd = json.getInt("gold");
            ResetTime();
            ShowNameUI2.isUpdate = true;
            if (szUpData != null)
            {
                szUpData.data = newData;
            }
        }
        MainUI.updateData = true;
        GameData.ShowIdtPanel(5, 4);
        // Show runs even when rs is not 1, so the panel is redrawn from the unchanged currData.
        Show(currData, szUpData);
    }

    /// <summary>
    /// Asks for payment with the same price formula as sjLabel[2], computed from
    /// szUpData.data.cdEnd. On confirm, CallQUpLevel sends the 201011 request.
    /// </summary>
    public void QUpLevel()
    {
        GamePayNoteSystem.getInstance().open(new EventHandler(CallQUpLevel), "立即完成建筑升级", (Mathf.CeilToInt(szUpData.data.cdEnd / 600000f) * 2).ToString());
    }

    public void CallQUpLevel(object sender, EventArgs e)
    {
        QUpLevel1();
        MainUI.updateData = true;
    }

    public void QUpLevel1()
    {
        EEJson tE = EEJsonCreator.createJson();
        tE.setValue("c", 201011);
        tE.setValue("type", currData.type);

        LoadDataBase.loadDataBase.SendData(new SZQUpLevelInfo(tE));
    }

    /// <summary>
    /// Reply 201012: on success, the upgrade cooldown is zeroed on both data references. ResetTime
    /// then sets UpLevelTime empty, which points the upgrade button back at UpLevel.
    /// </summary>
    public void CallQUpLevel1(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            if (szUpData != null)
            {
                szUpData.data.cdEnd = 0;
            }
            currData.cdEnd = 0;
            ResetTime();
        }
    }
    #endregion

    #region ShowBtn

    public void ShowCollectBtn()
    {
        
    }
    /// <summary>
    /// Inside the paid extra range it asks for payment first, with CallCollect as the confirm
    /// handler; otherwise it collects at once.
    /// </summary>
    public void Collect()
    {
        // This uses 5 plus the VIP extra as the limit, the same as ReloadUI. Any change to the
        // limits should keep both checks in step.
        if (szUpData.data.reapTimes == 5 || (szUpData.data.reapTimes > 5 && collectType != null && (
               (collectType==BtnType.collect_Gold && szUpData.data.reapTimes < 5+GameData.VipInfos[GameData.role.vip].reapTimesA) ||
               (collectType==BtnType.collect_Stone && szUpData.data.reapTimes < 5+GameData.VipInfos[GameData.role.vip].reapTimesB) ||
                (collectType == BtnType.collect_XiuLian && szUpData.data.reapTimes < 5 + GameData.VipInfos[GameData.role.vip].reapTimesC)
               )))
        {
            // The charge is the text ReloadUI last wrote into zsUILabel[4], so it relies on
            // ReloadUI having run in the paid state.
            GamePayNoteSystem.getInstance().open(new EventHandler(CallCollect), "强征", zsUILabel[4].text);
        }
        else
        {
            CallCollect(null, null);
        }
    }

    public void CallCollect(object sender, EventArgs e)
    {
        Collect1();
    }

    /// <summary>
    /// Sends code 201007 only for a building above level 0 and of one of the three collectable
    /// types; in every other case nothing is sent after the guide panel is hidden.
    /// </summary>
    public void Collect1()
    {
        GameData.HideIdtPanel();
        if (currData.level == 0)
        {
            return;
        }
        if (currData.Type == BuildingType.TieJiangPu || currData.Type == BuildingType.JingSiJu || currData.Type==BuildingType.JiuGuan)
        {
            EEJson tE = EEJsonCreator.createJson();
            tE.setValue("c", 201007);
            tE.setValue("type", currData.type);

            LoadDataBase.loadDataBase.SendData(new SZCollectInfo(tE));
        }
    }

    /// <summary>
    /// On success, "info" is read as "reapTimes;reapCdEnd". For example, "3;600000" sets reapTimes
    /// 3 and a 600000 ms countdown, which ResetTime shows as 600 seconds. The guide step (5, 6) is
    /// shown whatever rs is.
    /// </summary>
    public void CallBackCollect(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            string[] ts = json.getString("info").Split(';');
            currData.reapTimes = int.Parse(ts[0]);
            currData.reapCdEnd = int.Parse(ts[1]);
            ResetTime();
            ShowNameUI2.isUpdate = true;
        }
        GameData.ShowIdtPanel(5, 6);
    }

    /// <summary>
    /// Charges ClearCdPoint[reapTimes - 1], the same value CollectTime writes into zsUILabel[3]; on
    /// confirm, code 201009 is sent.
    /// </summary>
    public void QCollect()
    {
        GamePayNoteSystem.getInstance().open(new EventHandler(CallQCollect), "结束征收倒计时", GameData.buildLocaData[szUpData.data.Type][szUpData.data.level].ClearCdPoint[szUpData.data.reapTimes - 1].ToString());

    }

    public void CallQCollect(object sender, EventArgs e)
    {
        QCollect1();
        MainUI.updateData = true;
    }

    public void QCollect1()
    {
        EEJson tE = EEJsonCreator.createJson();
        tE.setValue("c", 201009);
        tE.setValue("type", currData.type);

        LoadDataBase.loadDataBase.SendData(new SZQCollectInfo(tE));
    }

    /// <summary>
    /// Reply 201010: on success, the collect countdown is zeroed. ResetTime then sets CollectTime
    /// empty, which rebinds Collect and runs ReloadUI.
    /// </summary>
    public void CallBackQCollect(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            currData.reapCdEnd = 0;
            ResetTime();

        }
    }
    #endregion

    #region SocketFun

    #region LoadDataBase

    void OnEnable()
    {
        // Registers this instance as LoadDataBase.navPanel each time its object becomes active.
        LoadDataBase.navPanel = this;
    }

    /// <summary>
    /// Routes replies by code after the base handling; codes not listed are left to the base class.
    /// </summary>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 201004:
                CallBackUpLevel(data.Json);
                break;
            case 201008:
                CallBackCollect(data.Json);
                break;
            case 201010:
                CallBackQCollect(data.Json);
                break;
            case 201012:
                CallQUpLevel1(data.Json);
                break;
        }
    }
    #endregion
    #endregion

    #endregion

    #region NavPanel
    public void Task()
    {
    }

    /// <summary>
    /// Practice, Duel and Rebirth follow the same pattern with their own building ids and message
    /// keys. If the building is not opened, the message is shown when its key exists, and the
    /// method returns without opening anything.
    /// </summary>
    public void Activity()
    {
        if (!GameData.role.isOpenBuild("10"))
        {
            if (GameData.MsgData.ContainsKey("100016"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["100016"], string.Empty);
            }
            return;
        }
        HeroWantedSystem.getInstance().open();
    }

    public void Forging()
    {
        MeltingSystem.getInstance().onOpen();
    }

    public void Practice()
    {
        if (!GameData.role.isOpenBuild("7"))
        {
            if (GameData.MsgData.ContainsKey("100016"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["100016"], string.Empty);
            }
            return;
        }
        JueXueMange.ShowJueXue();
    }

    public void Challenger()
    {
        NavLoading.NavToScene("TiGuan",false);
    }

    public void Books()
    {
        NavLoading.NavToScene("CJG", false);
    }

    public void PVE()
    {

    }

    public void Casting()
    {
        WorkshopSystem.getInstance().openByPage(1);
    }

    public void EatRice()
    {
        BigMealSystem.getInstance().open();
    }
    public void Duel()
    {
        if (!GameData.role.isOpenBuild("9"))
        {
            if (GameData.MsgData.ContainsKey("190302"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["190302"], string.Empty);
            }
            return;
        }
        // The only effect once opened is setting NavPanelBase.NavLevel[0] to 1.
        NavPanelBase.NavLevel[0] = 1;
    }

    public void Rebirth()
    {
        if (!GameData.role.isOpenBuild("16"))
        {
            if (GameData.MsgData.ContainsKey("120305"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["120305"], string.Empty);
            }
            return;
        }
        
        ZhangSheng.ShowZhuanShen();
    }
    #endregion


    #region +++++++++++++++++++++++++++++++++倒计时+++++++++++++++++++++++++++++++++

    /// <summary>
    /// Reads cdEnd and reapCdEnd in milliseconds without changing them. Above 1000 ms, the value is
    /// shown as whole seconds (65500 ms becomes 65 s); otherwise the timer text is empty. Only the
    /// three collectable types drive CollectTime.
    /// </summary>
    public void ResetTime()
    {
        if (currData != null)
        {
            if (currData.Type == BuildingType.JingSiJu || currData.Type == BuildingType.TieJiangPu || currData.Type == BuildingType.JiuGuan)//是否可掠夺建筑
            {
                // Each assignment reruns the CollectTime setter, so an empty value reruns ReloadUI
                // every second.
                if (currData.reapCdEnd > 1000)
                {
                    CollectTime = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, currData.reapCdEnd / 1000));
                }
                else
                {
                    CollectTime = string.Empty;
                }
            }
            if (currData.cdEnd > 1000)
            {
                UpLevelTime = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, currData.cdEnd / 1000));
            }
            else
            {
                UpLevelTime = string.Empty;
            }
        }

    }
    #endregion


    /// <summary>
    /// Without a panel, starts the asynchronous load and returns null; calls made while that load
    /// is pending also return null. Once the panel exists and szUpData is given, it refreshes the
    /// data from GameData.MyBuilds, shows it and returns the manager; with a null szUpData it does
    /// nothing and returns null.
    /// </summary>
    public static SZBuildingManager OpenDownPanel(SZUpData szUpData)
    {
        Debug.Log(szUpData);
        Debug.Log(MainUI.currBuildLocaData);
        SZBuildingManager tmpOpenDownPanel=null;
        if ((DownPanel == null))
        {
            if (IsLoadingDownPanel)
            {
                return null;
            }
            IsLoadingDownPanel = true;
            string tm = "SZBuilding";
            string path = "WXQY/assets/ui/" + tm + ".ui";
            Debug.Log(path);
            // creteUI runs when the resource is ready and receives szUpData as parm[0].
            ResManager.createRes(path, "JianZhuItem", "GUI/SZBuilding/prefab/JianZhuItem", creteUI, szUpData);
        }
        else if (szUpData != null)
        {
            tmpOpenDownPanel = DownPanel.GetComponent<SZBuildingManager>();
            // The chained assignment makes szUpData.data and MainUI.currBuildLocaData the same
            // MyBuilds entry before Show copies it into currData.
            MainUI.currBuildLocaData = szUpData.data = GameData.MyBuilds[szUpData.bType];
            tmpOpenDownPanel.Show(MainUI.currBuildLocaData, szUpData);
            DownPanel.SetActive(true);
        }
        return tmpOpenDownPanel;
    }
    /// <summary>
    /// Builds the shared panel under GameData.IdtParent and shows it for the requested building. It
    /// then applies the explain setting and schedules ExecIdt; a missing resource only clears the
    /// loading flag.
    /// </summary>
    public static void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            DownPanel = Instantiate(resObj) as GameObject;
            DownPanel.transform.parent = GameData.IdtParent.transform;
            DownPanel.transform.localScale = Vector3.one;
            DownPanel.transform.localPosition = new Vector3();
            SZBuildingManager tmp = DownPanel.GetComponent<SZBuildingManager>();
            Debug.Log("DownPanel is null");
            if (MainUI.currBuildLocaData == null)
            {
                MainUI.currBuildLocaData = GameData.MyBuilds[(parm[0] as SZUpData).bType];
            }
            if (parm[0] != null && parm[0] is SZUpData)
            {
                if ((parm[0] as SZUpData).data == null)
                {
                    (parm[0] as SZUpData).data = MainUI.currBuildLocaData;
                }
            }
            tmp.Show(MainUI.currBuildLocaData, parm[0] as SZUpData);
            DownPanel.SetActive(true);
            SZBuildingManager yy = DownPanel.GetComponent<SZBuildingManager>();
            // These run after Show, so the explain setting overrides the panel[4] value Show
            // derived from isShowCollect.
            yy.panel[2].SetActive(IsShowExplain);
            yy.panel[4].SetActive(IsShowExplain);
            yy.explain.SetActive(IsShowExplain);

            tmp.Invoke("ExecIdt", 0.05f);
        }
        // Cleared even when the resource failed to load, so a later OpenDownPanel call can try
        // again.
        IsLoadingDownPanel = false;
    }

    /// <summary>
    /// Since &amp;&amp; binds tighter than ||, the test is (guide id 5 to 8 at step 3) or (id 5 at
    /// step 5). In that case the guide is hidden and those guide steps are re-shown after the panel
    /// has appeared.
    /// </summary>
    public void ExecIdt()
    {
        if (GameData.currIdtItem != null)
        {
            if ((GameData.currIdtItem.id == 5 || GameData.currIdtItem.id == 6 || GameData.currIdtItem.id == 7 || GameData.currIdtItem.id == 8) && GameData.currIdtItem.stepId == 3
                || GameData.currIdtItem.id == 5 && GameData.currIdtItem.stepId == 5)
            {
                GameData.HideIdtPanel();
                GameData.ShowIdtPanel(5, 3);
                GameData.ShowIdtPanel(5, 5);
                GameData.ShowIdtPanel(6, 3);
                GameData.ShowIdtPanel(8, 3);
                GameData.ShowIdtPanel(7, 3);
            }
        }
    }    

	/// <summary>
	/// The static field is cleared before DestroyImmediate, and the loading flag is reset so the
	/// next OpenDownPanel starts fresh.
	/// </summary>
	public static void CloseDownPanel()
	{
        if (DownPanel != null)
        {
            GameObject tmp = DownPanel;
            DownPanel = null;
            DestroyImmediate(tmp);
        }
        IsLoadingDownPanel = false;
	}

    #region 是否显示讲解界面
    /// <summary>
    /// Besides storing the flag, it toggles the explain object and passes the same value to
    /// IsShowTimePanel, but only when a panel exists. It also turns every building's BoxCollider in
    /// the main scene on or off with the value.
    /// </summary>
    public static bool IsShowExplain
    {
        get { return isShowExplain; }
        set
        {
            isShowExplain = value;

            if (DownPanel != null)
            {
                SZBuildingManager sm = DownPanel.GetComponent<SZBuildingManager>();
                sm.explain.SetActive(isShowExplain);

                IsShowTimePanel = value;  
            }
            if (GameData.mainMange.main != null)
            {
                for (int i = 0; i < GameData.mainMange.main.szUpDatas.Length; i++)
                {
                    GameData.mainMange.main.szUpDatas[i].gameObject.GetComponent<BoxCollider>().enabled=value;
                }
            }
        }
    }
    /// <summary>
    /// Write-only: stores the flag and shows or hides panel[2] and panel[4] on the current panel,
    /// if one exists.
    /// </summary>
    public static bool IsShowTimePanel
    {
        set
        {
            isShowTimePanel = value;

            if (DownPanel != null)
            {
                SZBuildingManager sm = DownPanel.GetComponent<SZBuildingManager>();
                sm.panel[2].SetActive(isShowTimePanel);
                sm.panel[4].SetActive(isShowTimePanel);
            }
        }
    }
    #endregion
}
