/*
 * Holds the game's global static state: configuration tables parsed from JSON text assets, the
 * player's live objects, and references to the UI panels currently on screen. Each Init method
 * parses one TextAsset with EEJsonCreator and fills a list or keyed dictionary, most of them
 * clearing it first, so other code can look rows up by id. The Show methods request a panel prefab
 * through ResManager.createRes and pass a callback plus extra arguments. The callback instantiates
 * the resource, parents it under IdtParent or a layer root, and hands those arguments to the
 * panel's manager component. The callbacks dereference IdtParent, currIdtItem and currPlotItem, so
 * these must be assigned before the matching Show call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GameData {
	public static List<Building> builds = new List<Building>();
	/// <summary>
	/// Whole building table as parsed by initData, in file order, before it is regrouped into
	/// buildLocaData.
	/// </summary>
	public static BuildLocaData[] buildData;
	/// <summary>
	/// Building rows grouped by building type and then by level; initData builds this with fresh
	/// dictionaries on each call.
	/// </summary>
	public static Dictionary<BuildingType, Dictionary<int, BuildLocaData>> buildLocaData;

	public static MainMange mainMange;
	
    public static Dictionary<int, int> LevyData = new Dictionary<int, int>();
	public static User user = null;

	public static Dictionary<BuildingType, BuildLocaData> MyBuilds;
	public static Goods[] KnapsackGoods;
	public static Goods[] equipmentGoods;

	/// <summary>
	/// Nine per-act lists of world buildings; initWorldBuildData stores actId 1 at index 0 through
	/// actId 9 at index 8. The slots stay null until that method runs, and getBuildingById walks
	/// every slot.
	/// </summary>
	public static List<WorldBuild>[] worldBuilds = new List<WorldBuild>[9];
	
	public static Dictionary<int, Censorship> guanKaZiYuan = new Dictionary<int, Censorship>();
	/// <summary>
	/// Every goods row keyed by its baseId converted to a string, so callers look items up with a
	/// string key such as "1001".
	/// </summary>
	public static Dictionary<string, Goods> allGoods = new Dictionary<string, Goods>();
	public static List<Goods> allGoodsList = new List<Goods>();
	/// <summary>
	/// Goods whose subType is 4 and itemType is 1, collected by initGoodsData.
	/// </summary>
	public static List<Goods> allMiJiGoods = new List<Goods>();
	/// <summary>
	/// Goods whose subType is 3 and itemType is 4, grouped by their effect string; rows sharing an
	/// effect end up in one list in file order.
	/// </summary>
	public static Dictionary<string, List<Goods>> allMiJiGoodsPart = new Dictionary<string, List<Goods>>();
	public static List<Goods> SSGoods = new List<Goods>();
	public static List<Goods> BBGoods = new List<Goods>();
	public static List<Goods> CPGoods = new List<Goods>();
	public static Dictionary<int, int> VipTypeToVip = new Dictionary<int, int>();
	public static GameManges mange;
	public static List<FightRewardInfo> fightRewardInfoData = new List<FightRewardInfo>();

	/// <summary>
	/// Hero templates keyed by baseId; when the table repeats a baseId the first row is kept and
	/// later ones are only logged.
	/// </summary>
	public static Dictionary<int, HeroObject> heroData2 = new Dictionary<int, HeroObject>();
	public static List<HeroObject> heroData2List = new List<HeroObject>();//考虑到 只是初始化使用  用到 时 再转dic
	public static Role role;
	/// <summary>
	/// The heroes the player owns; AddHero replaces the whole array, and GetRoleZDL reads it to
	/// total combat power.
	/// </summary>
	public static HeroObject[] heros;
	public static string user_id;
	
	static Dictionary<int, UIFont> fontData = null;
	public static Dictionary<int, Skill> skillData = new Dictionary<int, Skill>();
	/// <summary>
	/// Read by GetMegString, whose indexer lookup throws KeyNotFoundException for an id that is
	/// absent.
	/// </summary>
	public static Dictionary<string, MesgeObject> megData = new Dictionary<string, MesgeObject>();
	public static Dictionary<int, MonsterObject> guaiWu = new Dictionary<int, MonsterObject>();
	public static Dictionary<int, InfoQusetions> LoadingQuestions = new Dictionary<int, InfoQusetions>();
	public static Dictionary<int, teXinData> TeXingData = new Dictionary<int, teXinData>();
	public static List<AnnoInfo> AnnoInfos; //滚动信息
	public static RolesItem[] DuelRolesItem;
	public static int DuelIndex;

	//全局Exp数据
	public static Dictionary<int, Dictionary<int, ExpData>> expData = new Dictionary<int, Dictionary<int, ExpData>>();
	/// <summary>
	/// Flat list of every exp row; initExpData appends to it without clearing, so each call adds to
	/// what earlier calls left, while expData itself is rebuilt.
	/// </summary>
	public static List<ExpData> expListData = new List<ExpData>();

	static Dictionary<string, GameObject> allLoad = new Dictionary<string, GameObject>();
	
	public static Dictionary<int, JueXueObject> jueXueData = new Dictionary<int, JueXueObject>();

	/// <summary>
	/// Keyed by mainGateId's digits followed by gateSort's digits, e.g. mainGateId 12 and gateSort
	/// 3 give the key "123".
	/// </summary>
	public static Dictionary<string, JingYing> JingYingData = new Dictionary<string, JingYing>();
	
	public static List<FuBen> fbData = new List<FuBen>();

	public static List<Store> storesList = new List<Store>();
	public static Dictionary<int, Store> storeDicList = new Dictionary<int, Store>();
	/// <summary>
	/// Path lists keyed by gate id; InitGatePath appends to existing lists and does not clear this
	/// map between calls.
	/// </summary>
	public static Dictionary<int, List<GatePath>> GatePathData = new Dictionary<int, List<GatePath>>();

    /// <summary>
    /// Channel rows keyed by id, rebuilt by InitChanelData.
    /// </summary>
    public static Dictionary<int, ChanelItemInfo> ChanelItems = new Dictionary<int, ChanelItemInfo>();

    public static Dictionary<int, string> sortNameData = new Dictionary<int, string>();

    /// <summary>
    /// Strength rows grouped by type and then by qual; one (type, qual) pair may appear only once.
    /// </summary>
    public static Dictionary<int, Dictionary<int, strengthData>> strengthData = new Dictionary<int, Dictionary<int, strengthData>>();

    /// <summary>
    /// Button rows keyed by their string id; InitBtnTypeData also parses that id into the BtnType
    /// field.
    /// </summary>
    public static Dictionary<string, BtnTypeInfo> btnTypeData = new Dictionary<string, BtnTypeInfo>();
    /// <summary>
    /// One building method row per building type, filled after each row's SetData runs.
    /// </summary>
    public static Dictionary<BuildingType, BuildingMethodInfo> buildingMethodData = new Dictionary<BuildingType, BuildingMethodInfo>();

    public static int lastActId = 0;

    public static float TipsDelayTime = 0.5f;

    public static int gateBuildId = 0;

    public static List<DuelRules> duelRules = new List<DuelRules>();

	/// <summary>
	/// The one message panel treated as current; ShowMsgPanel(GameObject) deactivates it before a
	/// different panel takes its place.
	/// </summary>
	public static GameObject currMsgPanel;

    /// <summary>
    /// Guide steps grouped by guide id and then by step id.
    /// </summary>
    public static Dictionary<int, Dictionary<int, InductionItem>> IdtItems = new Dictionary<int, Dictionary<int, InductionItem>>();
    /// <summary>
    /// Plot steps grouped by plot id and then by step id, as with IdtItems.
    /// </summary>
    public static Dictionary<int, Dictionary<int, PlotItem>> PlotItems = new Dictionary<int, Dictionary<int, PlotItem>>();
    /// <summary>
    /// Random-name pools: key 0 and 1 come from the male and female fields, key 2 merges the two
    /// attack fields, and key 3 merges the two way fields.
    /// </summary>
    public static Dictionary<int, List<string>> roleNameData = new Dictionary<int, List<string>>();
    /// <summary>
    /// 展示假对话用的
    /// </summary>
    public static Dictionary<int, Dictionary<int, Dictionary<int, List<WarSay>>>> falseWarSay = new Dictionary<int, Dictionary<int, Dictionary<int, List<WarSay>>>>();

    public static bool isFirstRun = true;
	
	/// <summary>
	/// Message templates keyed by id; InitMsgData runs SetData on each before storing it.
	/// </summary>
	public static Dictionary<string, MsgItem> MsgData = new Dictionary<string, MsgItem>();
	/// <summary>
	/// Messages queued against an anchor type; CallMsgAnchor shows and removes the ones that match.
	/// </summary>
	public static List<MsgValue> msgItems = new List<MsgValue>();

    /// <summary>
    /// Hides the current panel before adopting the new one. Passing the panel that is already
    /// current deactivates it and then reactivates it. Passing null just hides the current panel
    /// and leaves none current.
    /// </summary>
    public static void ShowMsgPanel(GameObject panel)
	{
		if(currMsgPanel!=null)
		{
			HideMsgPanel();
		}
		currMsgPanel = panel;
		if(currMsgPanel!=null)
		{
			currMsgPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Only deactivates the panel and drops the reference; the GameObject itself is not destroyed,
	/// so whoever built it still owns it.
	/// </summary>
	public static void HideMsgPanel()
	{
		if(currMsgPanel!=null)
		{
			currMsgPanel.SetActive(false);
			currMsgPanel = null;
		}
	}
	
	public static Goods QDGoods;
	public static GameObject MsgPanel;
	public static GameObject GlobalSmallTopWinManagerPanel;

	/// <summary>
	/// The instantiated guide panel; it is kept between steps so ShowIdtPanel can reuse it instead
	/// of reloading the prefab.
	/// </summary>
	public static GameObject IdtPanel;
	/// <summary>
	/// Parent transform for nearly every panel this class creates; the Show callbacks read it
	/// without a null check.
	/// </summary>
	public static GameObject IdtParent;
	/// <summary>
	/// The guide step that is currently due; ShowIdtPanel acts only when its arguments name this
	/// exact step.
	/// </summary>
	public static InductionItem currIdtItem;
	public  static PlotItem currPlotItem;
	public static GameObject PlotPanel;

    /// <summary>
    /// Shows the guide panel for the step (id, stepId) if that step is currIdtItem; any other pair
    /// does nothing. A container child is found or built first, then the panel is either loaded for
    /// the first time or reused.
    /// </summary>
    public static void ShowIdtPanel(int id,int stepId)
    {
        if (currIdtItem!=null && currIdtItem.id==id && currIdtItem.stepId==stepId)
        {
            // FindChild checks only direct children by name, so the name given below is what lets
            // later calls find and reuse this container.
            Transform panel = IdtParent.transform.FindChild("IdtParent");
            if (panel == null)
            {
                GameObject obj = NGUITools.AddChild(IdtParent);
                obj.transform.parent = IdtParent.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = "IdtParent";
                // The collider spans 1440 by 960 units on the container, so touches inside that
                // area land on the container while the guide is shown.
                BoxCollider collder = obj.AddComponent<BoxCollider>();
                collder.size = new Vector3(1440f, 960f, 1f);
                obj.AddComponent<UIPanel>();
                // Puts the container on layer 20; only this object is set here, not its children.
                obj.layer = 20;
                panel = obj.transform;
                obj.SetActive(true);
            }
            else
            {
                panel.gameObject.SetActive(true);
            }
            // The first time, the prefab is loaded and ShowOtherIdtPanel receives the container
            // transform as parm[0]. Later calls skip loading and re-show the kept panel with the
            // current step.
            if (IdtPanel == null)
            {
                ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "IdtPanel", "GUI/PopPanel/prefab/IdtPanel", ShowOtherIdtPanel, panel);
            }
            else
            {

                IdtPanel.transform.parent = IdtParent.transform;
                IdtPanel.transform.localScale = Vector3.one;
                // Same local offset as in ShowOtherIdtPanel; the two paths should keep it in step
                // so the guide sits at the same depth either way.
                IdtPanel.transform.localPosition = new Vector3(0f, 0f, -46f);
                IdtManager panelManager = IdtPanel.GetComponent<IdtManager>();
                Debug.Log(string.Format("引导{0},第{1}步", currIdtItem.id, currIdtItem.stepId));
                panelManager.Show(currIdtItem);
            }
        }
        
    }
    /// <summary>
    /// Load callback for the guide prefab. Any older guide panel is destroyed, and the field is
    /// cleared before Destroy, which Unity defers to the end of the frame, so nothing reads a dying
    /// object. The new panel goes under the Transform passed as parm[0] and shows currIdtItem.
    /// </summary>
    public static void ShowOtherIdtPanel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            if (IdtPanel != null)
            {
                GameObject tem = IdtPanel;
                IdtPanel = null;
                UnityEngine.Object.Destroy(tem);
            }
            IdtPanel = UnityEngine.Object.Instantiate(resObj) as GameObject;
            IdtPanel.transform.parent = parm[0] as Transform;
            IdtPanel.transform.localScale = Vector3.one;
            IdtPanel.transform.localPosition = new Vector3(0f, 0f, -46f);
            IdtManager panelManager = IdtPanel.GetComponent<IdtManager>();
            Debug.Log(string.Format("引导{0},第{1}步", currIdtItem.id, currIdtItem.stepId));
            panelManager.Show(currIdtItem);
        }
        else
        {
            // A missing resource is logged only when ResManager.sIsUseDiskResources is set;
            // otherwise the failure is silent.
            if (ResManager.sIsUseDiskResources)
                Debug.Log("没有找到外部加载文件");
        }
    }
    /// <summary>
    /// Instantiates the loaded resource under IdtParent at the origin without keeping a reference
    /// to it.
    /// </summary>
    static void showChuangJianPanel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            GameObject obj = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (obj)
            {
                obj.transform.parent = IdtParent.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Hides the guide through its manager and deactivates the container, but keeps IdtPanel so the
    /// next ShowIdtPanel can reuse it. If IdtPanel is null, the container is left as it is.
    /// </summary>
    public static void HideIdtPanel()
    {
        if (IdtPanel != null)
        {
            IdtManager panelManager = IdtPanel.GetComponent<IdtManager>();
            panelManager.Hide();
            Transform parre   = IdtParent.transform.FindChild("IdtParent");
			if(parre!=null){
				parre.gameObject.SetActive(false);
			}
        }
    }

    /// <summary>
    /// AnnoManager.isRun is cleared first. A new announcement is loaded only when none exists and
    /// AnnoInfos is set, and the list goes through as parm[0].
    /// </summary>
    public static void ShowAnnouncement()
    {
        AnnoManager.isRun = false;
        if (publicInfoMotion.piMotion == null && AnnoInfos!=null)
        {
            ResManager.createRes("WXQY/assets/ui/announcement.ui", "announcement", "GUI/announcement/prefab/announcement", createAnnouncement, AnnoInfos);
        }

    }
    /// <summary>
    /// Stores the instance in publicInfoMotion.piMotion, which is the same field ShowAnnouncement
    /// checks, so only one announcement exists at a time.
    /// </summary>
    static void createAnnouncement(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            publicInfoMotion.piMotion = UnityEngine.Object.Instantiate(resObj) as GameObject;
            publicInfoMotion.piMotion.transform.parent = IdtParent.transform;
            publicInfoMotion.piMotion.transform.localScale = Vector3.one;
            publicInfoMotion.piMotion.transform.localPosition = Vector3.zero;
            AnnoManager panelManager = publicInfoMotion.piMotion.GetComponent<AnnoManager>();
            panelManager.Show(parm[0] as List<AnnoInfo>);
        }
    }

    /// <summary>
    /// Every queued message whose anchor type matches is shown with its k_v text and removed from
    /// the queue, so each fires once. Messages with other anchors stay queued for a later call.
    /// </summary>
    public static void CallMsgAnchor(MsgAnchorType anchorType)
    {
        // FindAll returns a separate list, so removing entries from msgItems inside the loop does
        // not disturb the iteration over items.
        List<MsgValue> items = msgItems.FindAll(x => x.maType==anchorType);
        lock (msgItems)
        {
            if (items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    ShowMsgPanel(items[i].msgItem, items[i].k_v);
                    msgItems.Remove(items[i]);
                }
            }
        }
    }

    /// <summary>
    /// Lets callers that hold the anchor as a plain int reach the enum overload; the int is cast
    /// directly to MsgAnchorType.
    /// </summary>
    public static void CallMsgAnchor(int anchor)
    {
         CallMsgAnchor((MsgAnchorType)anchor);
    }

    /// <summary>
    /// Dispatches on msg.Type: tili and jingli open the interim shop only when none exists, and
    /// common opens MsgPanel only when it is null, so a second common message meanwhile is dropped.
    /// pay and yuanbao load the recharge panel on every call, and number fills the MsgNumberManager
    /// on IdtParent. text goes to the small top window, while select and unknown types do nothing.
    /// A null msg is ignored.
    /// </summary>
    public static void ShowMsgPanel(MsgItem msg, string mv = "")
    {
        if (msg == null)
        {
            return;
        }
        switch (msg.Type)
        {
            case MsgType.tili:
            case MsgType.jingli:
                if (InterimShop.interimShop == null)
                {
                    ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "InterimShop", "GUI/PopPanel/prefab/InterimShop", showInterimShopPanel, msg);
                }
                break;
            case MsgType.common:
                if (MsgPanel == null)
                {
                    ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MsgPanel1", "GUI/PopPanel/prefab/MsgPanel1", showMsgPanel_1_Panel, msg, mv);
                }
                break;
            case MsgType.pay:
			case MsgType.yuanbao:
                ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "ChongZhiPoint", "GUI/PopPanel/prefab/ChongZhiPoint", showChongZhiPanel, msg, mv);
                break;
            case MsgType.select:
                break;
            case MsgType.number:
                MsgNumberManager panelTwo = IdtParent.GetComponent<MsgNumberManager>();
                // Only the first '|' piece of mv is kept, e.g. "30|5" sets msg.value to "30". This
                // overwrites the value on the MsgItem instance that was passed in.
                string[] tems = mv.Split('|');
                msg.value = tems[0];
                panelTwo.Show(msg);
                break;
            case MsgType.text:
                ShowGlobalSmallTopWinManager(msg, mv);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Callback for the common message prefab: it becomes MsgPanel and the current panel, which
    /// hides any earlier current panel, then shows the MsgItem and string passed as parm[0] and
    /// parm[1].
    /// </summary>
    static void showMsgPanel_1_Panel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            MsgPanel = UnityEngine.Object.Instantiate(resObj) as GameObject;
            MsgPanel.transform.parent = IdtParent.transform;
            MsgPanel.transform.localScale = Vector3.one;
            MsgPanel.transform.localPosition = Vector3.zero;

            if (currMsgPanel != MsgPanel)
                ShowMsgPanel(MsgPanel);
            if (MsgPanel != null)
            {
                MsgPanelManager panelManager = MsgPanel.GetComponent<MsgPanelManager>();
                panelManager.Show(parm[0] as MsgItem, parm[1] as string);
            }
        }
    }
    /// <summary>
    /// If an interim shop appeared while the prefab was loading, that shop is reused and the loaded
    /// resource is not instantiated. Otherwise a new shop is built under IdtParent, made current,
    /// and shown with the message from parm[0].
    /// </summary>
    static void showInterimShopPanel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            MsgItem msg = parm[0] as MsgItem;
            if (InterimShop.interimShop != null)
            {
                InterimShop.interimShop.GetComponent<InterimShop>().Show(msg);
            }
            else
            {
                InterimShop.interimShop = UnityEngine.Object.Instantiate(resObj) as GameObject;
                InterimShop.interimShop.transform.parent = IdtParent.transform;
                InterimShop.interimShop.transform.localScale = Vector3.one;
                InterimShop.interimShop.transform.localPosition = Vector3.zero;
                Debug.Log(InterimShop.interimShop);
                if (currMsgPanel != InterimShop.interimShop)
                    ShowMsgPanel(InterimShop.interimShop);
                Debug.Log(InterimShop.interimShop);
                InterimShop interimShopManager = InterimShop.interimShop.GetComponent<InterimShop>();
                Debug.Log(interimShopManager);
                interimShopManager.Show(msg);
            }
        }
    }
	
	/// <summary>
	/// The recharge panel is parented to the root of UI layer 9 rather than IdtParent. The object
	/// held in MsgPanel is destroyed only when it has a FirsCongzhiManager. Otherwise it stays in
	/// the scene and just the MsgPanel field moves to the new panel.
	/// </summary>
	static void showChongZhiPanel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            GameObject strP = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (strP)
            {
                UILayerRoot root = EEUIRoot.getLayer(9);
                if (MsgPanel != null && MsgPanel.GetComponent<FirsCongzhiManager>() != null)
                {
                    GameObject tem = MsgPanel;
                    MsgPanel = null;
                    UnityEngine.Object.Destroy(tem);
                }
                MsgPanel = strP;
				 MsgPanel.transform.parent = ((Component)root).gameObject.transform;
                MsgPanel.transform.localScale = Vector3.one;
                MsgPanel.transform.localPosition = Vector3.zero;
				
                if (currMsgPanel != MsgPanel)
                    ShowMsgPanel(MsgPanel);
                if (MsgPanel != null)
                {
                    FirsCongzhiManager panelManager = MsgPanel.GetComponent<FirsCongzhiManager>();
                    panelManager.Show(parm[0] as MsgItem, parm[1] as string);
                }
            }
        }
    }
	
    /// <summary>
    /// Loads the large popup only when GlobalBigPopWinManager.manager is null; the handler travels
    /// as parm[1] so createMsgPanel can attach it.
    /// </summary>
    public static void ShowMsgPanel(MsgItem msg, EventHandler handler)
    {
        if (GlobalBigPopWinManager.manager == null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "GlobalBigPopWin", "GUI/PopPanel/prefab/GlobalBigPopWin", createMsgPanel, msg, handler);
        }

    }
    /// <summary>
    /// Invoked with null arguments by ShowPlotPanel when no plot matches the scene and anchor.
    /// </summary>
    public static EventHandler handler = null;
    public static EventHandler shoppingHandler = null;
    public static EventHandler GKEndHandler = null;
    public static EventHandler DuelToGuanKaUI = null;
    public static EventHandler HeroLotteryToGuanKaUI = null;
    public static EventHandler InterimHandler = null;
    public static GameObject MessagePanel;
    public static RolesItem rolesItem;
    /// <summary>
    /// Layer 8's root is looked up only as a gate: if it is missing nothing is built, yet the popup
    /// itself is parented to IdtParent. parm[1] is cast directly to EventHandler, so it must be an
    /// EventHandler or null.
    /// </summary>
    public static void createMsgPanel(UnityEngine.Object resObj, params object[] parm)
    {
        UILayerRoot root = EEUIRoot.getLayer(8);
        if (root == null)
        {
            return;
        }
        if (resObj)
        {
            GameObject globalPop;
            globalPop = UnityEngine.Object.Instantiate(resObj) as GameObject;
            globalPop.transform.parent = IdtParent.transform;
            globalPop.transform.localScale = Vector3.one;
            globalPop.transform.localPosition = Vector3.zero;
            ShowMsgPanel(globalPop);
            GlobalBigPopWinManager panelManager = globalPop.GetComponent<GlobalBigPopWinManager>();
            panelManager.handler = (EventHandler)parm[1];
            panelManager.Show(parm[0] as MsgItem, panelManager.handler);
        }
    }


    /// <summary>
    /// The first call loads the small top window and formats in the callback; later calls format
    /// here and add the text directly. mv is split on ';' and each piece cut at its first '|'. The
    /// pieces fill msg.value through string.Format. Example: mv "Sword|3;5" gives {"Sword","5"}, so
    /// "Got {0} x{1}" becomes "Got Sword x5".
    /// </summary>
    public static void ShowGlobalSmallTopWinManager(MsgItem msg, string mv)
    {
        if (GlobalSmallTopWinManagerPanel == null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "GlobalSmallTopWin", "GUI/PopPanel/prefab/GlobalSmallTopWin", createGlobalSmallTopWinManagerPanel, msg, mv);
        }
        else
        {
            GlobalSmallTopWinManager panelManager = GlobalSmallTopWinManagerPanel.GetComponent<GlobalSmallTopWinManager>();
            string[] strs = mv.Split(';');
            for (int i = 0; i < strs.Length; i++)
            {
                // The test is > 0, so a piece that begins with '|' is kept whole rather than cut
                // to an empty string.
                if (strs[i].Length > 0 && strs[i].IndexOf('|') > 0)
                {
                    strs[i] = strs[i].Substring(0, strs[i].IndexOf('|'));
                }
            }
            Debug.Log(string.Format("飘动消息ID：{0}", msg.id));
            // An empty mv splits into one empty piece, which sends the raw template through
            // without formatting.
            if (strs.Length > 0 && strs[0].Length > 0)
            {
                panelManager.AddMsgItem(string.Format(msg.value, strs));
            }
            else
            {
                panelManager.AddMsgItem(msg.value);
            }
        }
    }
    /// <summary>
    /// Callback twin of ShowGlobalSmallTopWinManager, with the same split-and-format steps; a
    /// change to one should be copied to the other. The window sits 370 units below IdtParent's
    /// origin.
    /// </summary>
    public static void createGlobalSmallTopWinManagerPanel(UnityEngine.Object resObj, params object[] parm)
    {
        UILayerRoot root = EEUIRoot.getLayer(8);
        if (root == null)
        {
            return;
        }
        if (resObj)
        {
            MsgItem msg = parm[0] as MsgItem;
            string mv = parm[1] as string;

            GlobalSmallTopWinManagerPanel = UnityEngine.Object.Instantiate(resObj) as GameObject;
            GlobalSmallTopWinManagerPanel.transform.parent = IdtParent.transform;
            GlobalSmallTopWinManagerPanel.transform.localScale = Vector3.one;
            GlobalSmallTopWinManagerPanel.transform.localPosition = new Vector3(0f, -370f, 0f);
            GlobalSmallTopWinManager panelManager = GlobalSmallTopWinManagerPanel.GetComponent<GlobalSmallTopWinManager>();
            string[] strs = mv.Split(';');
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].Length > 0 && strs[i].IndexOf('|') > 0)
                {
                    strs[i] = strs[i].Substring(0, strs[i].IndexOf('|'));
                }
            }
            Debug.Log(string.Format("飘动消息ID：{0}", msg.id));
            if (strs.Length > 0 && strs[0].Length > 0)
            {
                panelManager.AddMsgItem(string.Format(msg.value, strs));
            }
            else
            {
                panelManager.AddMsgItem(msg.value);
            }
        }
    }

    /// <summary>
    /// The field is cleared before the destroy, so the next text message reloads a fresh window
    /// instead of using the dying one.
    /// </summary>
    public static void HideGlobalSmallTopWinManager()
    {
        if (GlobalSmallTopWinManagerPanel != null)
        {
            GlobalSmallTopWinManager panelManager = GlobalSmallTopWinManagerPanel.GetComponent<GlobalSmallTopWinManager>();
            GlobalSmallTopWinManagerPanel = null;
            if (panelManager != null)
            {
                UnityEngine.Object.Destroy(panelManager.gameObject);
            }
        }
    }

    /// <summary>
    /// When currPlotItem belongs to the current scene and anchor, any leftover PlotPanel is
    /// destroyed and logged, and the plot prefab is loaded. Otherwise handler, if set, runs at
    /// once, so a caller waiting on the plot still continues. On the matching path handler is not
    /// called here.
    /// </summary>
    public static void ShowPlotPanel(int anchor)//此处应不是剧情， 机会应该是 一些 特效
    {
        // SceneManager.curScene must be set, since both this log and the scene comparison read its
        // sceneName.
        Debug.Log(SceneManager.curScene.sceneName);
        if (currPlotItem != null && currPlotItem.ScenesName.Equals(SceneManager.curScene.sceneName) && currPlotItem.anchor == anchor)
        {
            if (PlotPanel != null)
            {
                UnityEngine.Object.Destroy(PlotPanel);
                Debug.LogError("上一次的剧情动画资源未消毁");
            }
            ResManager.createRes("WXQY/assets/ui/GuanKaGuoChang.ui", "uiRoot", "GUI/GuanKaGuoChang/prefab/uiRoot", createPlotPanel);
        }
        else if(handler!=null){
            handler.Invoke(null, null);
        }

    }

    /// <summary>
    /// The story panel of ShowPlotPanel, loaded as BattleManager loads it for the stage-end story.
    /// </summary>
    static void createPlotPanel(UnityEngine.Object resObj, params object[] parm)
    {
        // The PlotItem type picks the manager: JQ drives GKGCManager and GC drives JueQingMang
        // with both flags false. Either Show runs only while mainMange is set, and any other type
        // leaves the panel instantiated but not shown.
        if (resObj != null)
        {
            PlotPanel = UnityEngine.Object.Instantiate(resObj) as GameObject;
            PlotPanel.transform.parent = IdtParent.transform;
            PlotPanel.transform.localScale = Vector3.one;
            PlotPanel.transform.localPosition = Vector3.zero;

            if (currPlotItem.Type == PlotType.JQ)
            {
                GKGCManager panelManager = PlotPanel.GetComponent<GKGCManager>();
                if (GameData.mainMange != null)
                {
                    panelManager.Show(currPlotItem);
                }
            }
            else if (currPlotItem.Type == PlotType.GC)
            {
                JueQingMang panelManager = PlotPanel.GetComponent<JueQingMang>();
                if (GameData.mainMange != null)
                {
                    panelManager.Show(currPlotItem, false, false);
                }
            }
        }
    }

	/// <summary>
	/// Reuses the existing CurrPlotPanel for a GC-type plot at this anchor and shows it with both
	/// flags true; unlike ShowPlotPanel it does not compare the scene name. CurrPlotPanel must
	/// already be assigned.
	/// </summary>
	public static void ShowPlot(int anchor)//当前章节剧情 聊天框中 剧情
	{
		if(currPlotItem != null)
		{
			Debug.Log(currPlotItem.ScenesName + "  afafasfafafa  " + SceneManager.curScene.sceneName);
		}
		if(currPlotItem != null && currPlotItem.anchor == anchor && currPlotItem.Type == PlotType.GC){
			CurrPlotPanel.transform.parent		= IdtParent.transform;
			CurrPlotPanel.transform.localScale	= Vector3.one;
			CurrPlotPanel.transform.localPosition = Vector3.zero;
			JueQingMang panelManager = CurrPlotPanel.GetComponent<JueQingMang>();
			if(GameData.mainMange != null)
			{
				panelManager.Show(currPlotItem, true, true);
			}
		}
	}
	/// <summary>
	/// Clears CurrPlotPanel and destroys its GameObject only when a JueQingMang is attached;
	/// otherwise the field and object are left alone.
	/// </summary>
	public static void DestroyPlot(){
		if( CurrPlotPanel != null ){
			JueQingMang panelManager = CurrPlotPanel.GetComponent<JueQingMang>();
			if(panelManager != null)
			{
				CurrPlotPanel	= null;
				UnityEngine.Object.Destroy(panelManager.gameObject);
			}
		}
	}
	
	/// <summary>
	/// The plot panel that ShowPlot reparents and DestroyPlot destroys; nothing in this class
	/// instantiates it.
	/// </summary>
	public static GameObject CurrPlotPanel = null;

    #region 战斗
    /// <summary>
    /// 领取闯关奖励动画
    /// </summary>
    public static void ShowFightRewardInfo()
    {
        // The load is skipped while FightRewardPanel holds an object.
        if (FightRewardPanel == null)
        {
            ResManager.createRes("WXQY/assets/ui/DualEffects.ui", "DualEffects", "GUI/DualEffect/prefab/DualEffects", showFightRewardInfoEffect);
        }
    }

    /// <summary>
    /// The reward effect is placed under IdtParent with no reference kept. Its AutoReleaseObject is
    /// asked to release it after 2.5, so no caller has to destroy it.
    /// </summary>
    static void showFightRewardInfoEffect(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            GameObject ui = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (ui)
            {
                ui.transform.parent = IdtParent.transform;
                ui.transform.localPosition = new Vector3(0f, 0f, 0f);
                ui.transform.localRotation = Quaternion.Euler(Vector3.zero);
                ui.transform.localScale = new Vector3(1f, 1f, 1f);
                AutoReleaseObject releaseObj = ui.AddComponent<AutoReleaseObject>();
                releaseObj.AutoReleaseSelf(2.5f);
            }
        }
    }

    public static GameObject FightRewardPanel=null;

    public static void HideFightRewardInfo(GameObject mainUI)
    {
    }

    #endregion
    /// <summary>
    /// Appends parsed rules without clearing duelRules, so a second call doubles the list.
    /// </summary>
    public static void InitDuelRules(TextAsset text)
    {
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                DuelRules rule = new DuelRules();
                rule.fromJson(json.getAt(i));
                duelRules.Add(rule);
            }
        }
    }
    /// <summary>
    /// Both store collections are cleared and refilled together. A repeated store id makes
    /// Dictionary.Add throw after that row is already in storesList.
    /// </summary>
    public static void InitSC(TextAsset text)
    {
        storesList.Clear();
        storeDicList.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Store store = new Store();
                store.fromJson(json.getAt(i));
                storesList.Add(store);
                storeDicList.Add(store.id, store);
            }
        }
    }
    public static void CloesLoad()
    {
    }
    //初始化 角色 随机名字
    public static void InitRoleNameData(TextAsset text)
    {
        // Only the first JSON element is read. The attack pair and the way pair are each joined
        // with a comma before splitting, e.g. "a,b" and "c" become {"a","b","c"}.
        roleNameData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        json = json.getAt(0);
        EEJson temejson;
        json.getValue("role_name_sex_male", out temejson);
        roleNameData.Add(0, new List<string>(temejson.getString().Split(',')));
        json.getValue("role_name_sex_female", out temejson);
        roleNameData.Add(1, new List<string>(temejson.getString().Split(',')));
        json.getValue("role_name_attack_in", out temejson);
        string str1 = temejson.getString();
        json.getValue("role_name_attack_out", out temejson);
        string str2 = temejson.getString();
        roleNameData.Add(2,new List<string>((str1+","+str2).Split(',')));
        json.getValue("role_name_way_travel", out temejson);
        str1 = temejson.getString();
        json.getValue("role_name_way_top", out temejson);
        str2 = temejson.getString();
        roleNameData.Add(3, new List<string>((str1 + "," + str2).Split(',')));

        json.getValue("role_name_filter_char", out temejson);
        // Builds a regex-style pattern for ChatManager: commas become alternation bars and each
        // '%' becomes "(.*)", e.g. "ab,c%d" becomes "ab|c(.*)d".
        ChatManager.domeStr = string.Format("{0}", temejson.getString().Replace(',','|').Replace("%", "(.*)"));
    }


    /// <summary>
    /// Nests the lines by warCount, then round, then order, creating each level on first use. Lines
    /// sharing all three keys go into one list in file order.
    /// </summary>
    public static void falseWarSayData(TextAsset text)
    {
        falseWarSay.Clear();
        WarSay[] sayData = WarSay.GetArray(EEJsonCreator.parse(text.text));
        for(int i=0;i<sayData.Length;i++){
            WarSay say = sayData[i];
            if (!falseWarSay.ContainsKey(say.warCount))
            {
                falseWarSay.Add(say.warCount, new Dictionary<int, Dictionary<int, List<WarSay>>>());
            }
            if(!falseWarSay[say.warCount].ContainsKey(say.round)){
                falseWarSay[say.warCount].Add(say.round, new Dictionary<int, List<WarSay>>());
            }
            int order = sayData[i].order;
            if(!falseWarSay[say.warCount][say.round].ContainsKey(order))
            {
                falseWarSay[say.warCount][say.round].Add(order, new List<WarSay>());
            }
            falseWarSay[say.warCount][say.round][order].Add(say);
        }
    }

    /// <summary>
    /// Rebuilds the channel map; a repeated id throws on Add.
    /// </summary>
    public static void InitChanelData(TextAsset text)
    {
        ChanelItems.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                ChanelItemInfo item = new ChanelItemInfo();
                item.fromJson(json.getAt(i));
                ChanelItems.Add(item.id, item);
            }
        }
    }
    /// <summary>
    /// Appends to fightRewardInfoData without clearing it and logs the resulting total count.
    /// </summary>
    public static void InitFightRewardInfo(TextAsset text)
    {
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                FightRewardInfo item = new FightRewardInfo();
                item.fromJson(json.getAt(i));
                fightRewardInfoData.Add(item);
            }
        }
		Debug.Log("fightRewardInfoData:" + fightRewardInfoData.Count);
    }
    //初始化 强化 数据
    public static void InitStrengthData(TextAsset text)
    {
        strengthData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                strengthData item = new strengthData();
                item.fromJson(json.getAt(i));
                if (!strengthData.ContainsKey(item.type))
                {
                    strengthData.Add(item.type, new Dictionary<int, strengthData>());
                }
                // A repeated qual within one type throws ArgumentException, because the inner
                // dictionary uses Add.
                strengthData[item.type].Add(item.qual, item);
            }
        }
    }
    /// <summary>
    /// Keeps only each row's sort number and name, so the SortName objects are discarded after
    /// parsing.
    /// </summary>
    public static void InitSortName(TextAsset text)
    {
        sortNameData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                SortName item = new SortName();
                item.fromJson(json.getAt(i));
                sortNameData.Add(item.sort, item.name);
            }
        }
    }
    public static void InitMsgData(TextAsset text)
    {
        MsgData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                MsgItem msgItem = new MsgItem();
                msgItem.fromJson(json.getAt(i));
                // SetData runs before the item is stored, so every entry in MsgData has been
                // prepared; a repeated id throws on Add.
                msgItem.SetData();
                MsgData.Add(msgItem.id, msgItem);
            }
        }
    }

    /// <summary>
    /// Groups guide steps under their guide id; a repeated step id within one guide throws on Add.
    /// </summary>
    public static void InitIdtItems(TextAsset text)
    {
        IdtItems.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                InductionItem item = new InductionItem();
                item.fromJson(json.getAt(i));
                if (!IdtItems.ContainsKey(item.id))
                {
                    IdtItems.Add(item.id, new Dictionary<int, InductionItem>());
                }
                IdtItems[item.id].Add(item.stepId, item);
            }
        }
    }
    /// <summary>
    /// Same grouping as InitIdtItems, for plot steps keyed by id and stepId.
    /// </summary>
    public static void InitPlotItems(TextAsset text)
    {
        PlotItems.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                PlotItem item = new PlotItem();
                item.fromJson(json.getAt(i));
                if (!PlotItems.ContainsKey(item.id))
                {
                    PlotItems.Add(item.id, new Dictionary<int, PlotItem>());
                }
                PlotItems[item.id].Add(item.stepId, item);
            }
        }
    }



    public static void InitJY(TextAsset text)
    {
        JingYingData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);

        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                JingYing item = new JingYing();
                item.fromJson(json.getAt(i));
                // The key concatenates the two numbers as text; see JingYingData for an example.
                JingYingData.Add(item.mainGateId.ToString()+item.gateSort, item);
            }
        }
    }
	
    public static void initExpData(TextAsset text)
    {
        expData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                ExpData item = new ExpData();
                item.fromJson(json.getAt(i));
                if (!expData.ContainsKey(item.type))
                {
                    expData.Add(item.type, new Dictionary<int, ExpData>());
                }
                // A repeated level within one type throws; expListData also receives every row.
                expData[item.type].Add(item.level, item);
                expListData.Add(item);
            }
        }
    }

    /// <summary>
    /// Copies heros into a list, calls Copy on the hero, appends it and rebuilds the array, so each
    /// add costs a full copy. heros must be non-null, since the List constructor throws
    /// ArgumentNullException on null.
    /// </summary>
    public static void AddHero(HeroObject hero)//考虑到 英雄可能会重复 拥有，同一属性 的
    {
        List<HeroObject> hs = new List<HeroObject>(heros);
        hero.Copy();
        hs.Add(hero);
        heros = hs.ToArray();
    }
    /// <summary>
    /// Uses the dictionary indexer, so an id absent from heroData2 throws KeyNotFoundException
    /// instead of returning null.
    /// </summary>
    public static HeroObject GetHeroData(int id)
    {
        HeroObject ho = null;
        ho = heroData2[id];
        return ho;
    }

    public static void initData(TextAsset text)
    {
        // Replaces buildData and builds a new buildLocaData rather than clearing the old one, so
        // references taken before this call keep the previous table.
        buildData = BuildLocaData.GetArray(EEJsonCreator.parse(text.text));
        buildLocaData = new Dictionary<BuildingType, Dictionary<int, BuildLocaData>>();
        foreach (BuildLocaData item in buildData)
        {
            // SetData runs before Type and level are read as grouping keys; a repeated level
            // within one type throws on Add.
            item.SetData();
            if(!buildLocaData.ContainsKey(item.Type)){
                buildLocaData.Add(item.Type, new Dictionary<int, BuildLocaData>());
            }
            buildLocaData[item.Type].Add(item.level, item);
        }
    }

    public static void initJueXueData(TextAsset text)
    {

        jueXueData.Clear();


        EEJson json = EEJsonCreator.parse(text.text);

        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                JueXueObject jue = new JueXueObject();
                jue.fromJson(json.getAt(i));
                // Rebuilt from scratch on each call; a repeated id throws on Add.
                jueXueData.Add(jue.id, jue);
            }
        }
    }

    public static void initHeroData(TextAsset text)
    {
        heroData2.Clear();
        // heroData2List gets a new list instead of being cleared, so any reference taken earlier
        // keeps the old rows.
        heroData2List = new List<HeroObject>();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                HeroObject hero = new HeroObject();
                hero.fromJson(json.getAt(i));
                heroData2List.Add(hero);
                if (heroData2.ContainsKey(hero.baseId))
                {
                    Debug.LogError("英雄表错误,重复ID:" + hero.baseId);
                }
                else
                {
                    heroData2.Add(hero.baseId, hero);	//将对应的heroObject存到字典中
                }
            }
        }

    }

    public static Dictionary<string, RobotObject> robotData = new Dictionary<string, RobotObject>();

    /// <summary>
    /// Adds to robotData without clearing, so loading the same table twice throws on the first
    /// repeated string id.
    /// </summary>
    public static void InitRobotHeroData(TextAsset text)
    {
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                RobotObject robot = new RobotObject();
                robot.fromJson(json.getAt(i));
                robotData.Add(robot.id, robot);

            }
        }
    }
    //初始化符缘
    public static void InitTeXingData(TextAsset text)
    {
        // Rebuilt from scratch on each call; a repeated id throws on Add.
        TeXingData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                teXinData texin = new teXinData();
                texin.fromJson(json.getAt(i));
                TeXingData.Add(texin.id, texin);
            }
        }
    }
    public static void InitLoadingQuestions(TextAsset text)
    {
        // Questions are keyed by their Id; the map is cleared first.
        LoadingQuestions.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                InfoQusetions que = new InfoQusetions();
                que.fromJson(json.getAt(i));
                LoadingQuestions.Add(que.Id, que);
            }
        }
    }
    public static void InitMonsterObject(TextAsset text)
    {
        // Monsters keyed by id, cleared first.
        guaiWu.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                MonsterObject monster = new MonsterObject();
                monster.fromJson(json.getAt(i));
                guaiWu.Add(monster.id, monster);
            }
        }
    }

    public static void initCensorshipData(TextAsset text)
    {
        // Censorship rows keyed by id, cleared first.
        guanKaZiYuan.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Censorship censorship = new Censorship();
                censorship.fromJson(json.getAt(i));
                guanKaZiYuan.Add(censorship.id, censorship);
            }
        }
    }

    public static void initWorldBuildData(TextAsset text)
    {
        // All nine act lists are replaced before parsing, so a reload leaves no stale buildings
        // behind.
        for (int i = 0; i < worldBuilds.Length; i++)
        {
            worldBuilds[i] = new List<WorldBuild>();
        }
        EEJson json = EEJsonCreator.parse(text.text);

        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                WorldBuild worldBuild = new WorldBuild();
                worldBuild.fromJson(json.getAt(i));
                // actId must lie between 1 and 9; any other value indexes outside the array and
                // throws.
                worldBuilds[worldBuild.actId-1].Add(worldBuild);
            }
        }
    }



    

    public static void InitGatePath(TextAsset text)
    {
        // Each row joins the list for its gate id or starts one, so rows sharing an id stay
        // together in file order.
        List<GatePath> gateList = new List<GatePath>();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                GatePath gatePath = new GatePath();
                gatePath.fromJson(json.getAt(i));
                if (GatePathData.ContainsKey(gatePath.id))
                {
                    gateList = GatePathData[gatePath.id];
                    gateList.Add(gatePath);
                    GatePathData[gatePath.id] = gateList;
                }
                else
                {
                    gateList = new List<GatePath>();
                    gateList.Add(gatePath);
                    GatePathData.Add(gatePath.id, gateList);
                }
            }
        }
    }

    public static Dictionary<int, TaskTemplateData> taskTemplateData = new Dictionary<int, TaskTemplateData>();

    /// <summary>
    /// Adds to taskTemplateData without clearing, so a repeated id throws on Add.
    /// </summary>
    public static void InitTaskTemplateData(TextAsset text)
    {
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                TaskTemplateData taskTemplate = new TaskTemplateData();
                taskTemplate.fromJson(json.getAt(i));
                taskTemplateData.Add(taskTemplate.id, taskTemplate);
            }
        }
    }
	
    public static string GetMegString(string id, string v)
    {
        // The indexer throws for an unknown id; the template then formats v through GetShow.
        MesgeObject meg = megData[id];
        return meg.GetShow(v);
    }

    public static void initSkillData(TextAsset text)
    {
        skillData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Skill skill = new Skill();
                skill.fromJson(json.getAt(i));
                skillData.Add(skill.id, skill);
            }
        }
    }

    /// <summary>
    /// The four goods collections are emptied and refilled from one pass. The subType/itemType
    /// tests exclude each other, so an item joins at most one of the two secret-book groups.
    /// SSGoods, BBGoods and CPGoods are left untouched here.
    /// </summary>
    public static void initGoodsData(TextAsset text)
    {
        // allGoods still throws on a repeated baseId.
        allGoods.Clear();
        allGoodsList.Clear();
        allMiJiGoods.Clear();
        allMiJiGoodsPart.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Goods goods = new Goods();
                goods.fromJson(json.getAt(i));
                allGoods.Add(goods.baseId.ToString(), goods);
                allGoodsList.Add(goods);
                if (goods.subType == 4 && goods.itemType == 1)
                {
                    allMiJiGoods.Add(goods);
                }
                if (goods.subType == 3 && goods.itemType == 4)
                {
                    if (!allMiJiGoodsPart.ContainsKey(goods.effect))
                    {
                        allMiJiGoodsPart.Add(goods.effect, new List<Goods>());
                    }
                    allMiJiGoodsPart[goods.effect].Add(goods);
                }

            }
        }

    }

	public static void InitLevyData(TextAsset text)
	{
	}
    public static PayInfo[] payInfos;

    /// <summary>
    /// Replaces payInfos with a fresh array on each call.
    /// </summary>
    public static void InitPayData(TextAsset text)
    {
        payInfos = PayInfo.GetArray(EEJsonCreator.parse(text.text));
    }

    public static RewardSystemInfo[] rewardSystemInfos;

    public static void InitRewardSystemData(TextAsset text)
    {
        // Replaces rewardSystemInfos with a fresh array on each call.
        rewardSystemInfos = RewardSystemInfo.GetArray(EEJsonCreator.parse(text.text));
    }

    public static void InitBtnTypeData(TextAsset text)
    {
        btnTypeData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                BtnTypeInfo bti = new BtnTypeInfo();
                bti.fromJson(json.getAt(i));
                // The string id is parsed and cast to BtnType, e.g. id "3" gives (BtnType)3; a
                // non-numeric id throws FormatException.
                bti.type = (BtnType)(int.Parse(bti.id));
                btnTypeData.Add(bti.id, bti);
            }
        }
    }
    public static void InitBulidingMethodData(TextAsset text)
    {
        buildingMethodData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                BuildingMethodInfo bti = new BuildingMethodInfo();
                bti.fromJson(json.getAt(i));
                bti.SetData();
                // Keyed by the bType that SetData has just prepared; two rows of one type throw on
                // Add.
                buildingMethodData.Add(bti.bType, bti);
            }
        }
    }


    /// <summary>
    /// Only a "box" entry whose type is 4 counts; each of its hero-soul items is added to role,
    /// which must already be set. Without "box", or with another type, nothing changes.
    /// </summary>
    public static void SetHeroSoul(EEJson json)
    {
        if (json.hasKey("box"))
        {
            BoxCO box = new BoxCO();
            EEJson smallJson;
            json.getValue("box", out smallJson);
            box.fromJson(smallJson);
            box.SetData();
            if (box.type == 4)
            {
                for (int i = 0; i < box.heroSoulItem.Length; i++)
                {
					role.AddHeroSoul(box.heroSoulItem [i]);
                }
            }
        }
    }




// vip表
    public static Dictionary<int, VIPInfo> VipInfos = new Dictionary<int, VIPInfo>();

    /// <summary>
    /// VIP rows keyed by vip level, cleared first.
    /// </summary>
    public static void InitVIPInfoData(TextAsset text)
    {
        VipInfos.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                VIPInfo vi = new VIPInfo();
                vi.fromJson(json.getAt(i));
                VipInfos.Add(vi.vip, vi);
            }
        }

    }

    /// <summary>
    /// Formats hours, minutes and seconds as zero-padded two-digit fields, e.g. 1 h 5 min 30 s
    /// gives "01:05:30". Days are not included, so 1 day 2 hours shows as "02:00:00", and hours at
    /// or above ten print as-is.
    /// </summary>
    public static string GetTimeSpanString(TimeSpan ts)
    {
        string str = string.Empty;
        if (ts.Hours < 10)
        {
            str += string.Format("0{0}:", ts.Hours);
        }
        else
        {
            str += ts.Hours + ":";
        }
        if (ts.Minutes < 10)
        {
            str += string.Format("0{0}:", ts.Minutes);
        }
        else
        {
            str += ts.Minutes + ":";
        }
        if (ts.Seconds < 10)
        {
            str += string.Format("0{0}", ts.Seconds);
        }
        else
        {
            str += ts.Seconds;
        }
        return str;
    }

    /// <summary>
    /// Splits the decimal text of number into one-character strings, e.g. 305 gives {"3","0","5"}.
    /// For a negative number the first element is "-", e.g. -42 gives {"-","4","2"}.
    /// </summary>
    public static string[] GetNumber(int number)
    {
        int size = number.ToString().Length;
        string[] stra = new string[size];
        string str = number.ToString();
        for (int i = 0; i < size; i++)
        {
            stra[i] = str.Substring(i,1);
        }
        return stra;
    }

    /// <summary>
    /// 设置按钮闪烁
    /// </summary>
    /// <param name="btn">Button.</param>
    public static void SetBtnFlash(GameObject btn, bool isFlash)
    {
        // The tween is added once and set to ping-pong between white and a 0.3 grey; later calls
        // reuse it. Stopping resets the colour before disabling, so the button does not freeze
        // mid-fade.
        TweenColorAll buttonTC = btn.GetComponent<TweenColorAll>();
        if (buttonTC == null)
        {
            buttonTC = btn.AddComponent<TweenColorAll>();
            buttonTC.to = new Color(0.30f, 0.30f, 0.30f);
            buttonTC.from = Color.white;
            buttonTC.method = UITweener.Method.EaseInOut;
            buttonTC.style = UITweener.Style.PingPong;
        }
        if (isFlash)
        {
            buttonTC.enabled = true;
        }
        else
        {
            buttonTC.resetColor();
            buttonTC.enabled = false;
        }
    }

    public static Dictionary<int, Dictionary<int, HeroLotteryData>> sHeroLotteryData = new Dictionary<int, Dictionary<int, HeroLotteryData>>();

    public static void InitHeroLotteryData(TextAsset text)
    {
        sHeroLotteryData.Clear();
        // Rows are grouped by runs of rewardId: a new inner dictionary starts whenever rewardId
        // differs from the previous row's. Rows 1,1,2 therefore give two groups, and a rewardId
        // that reappears after another id throws on the outer Add. The start value -1 makes the
        // first row open a group.
        int rewardId = -1;
        Dictionary<int, HeroLotteryData> dic = null;
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                HeroLotteryData data = new HeroLotteryData();
                data.fromJson(json.getAt(i));
                if(rewardId!=data.rewardId){
                    rewardId = data.rewardId;
                    dic = new Dictionary<int, HeroLotteryData>();
                    sHeroLotteryData.Add(rewardId, dic);
                }
                dic.Add(data.type,data);
            }
        }
    }


    public static int GetHeroZDL(HeroObject hero)
    {
        // Weighted stats divided by ten and truncated, e.g. att 100, def 50, hp 500 give (150 + 60
        // + 300) / 10 = 51.
        return (int)((hero.att * 1.5 + hero.def * 1.2 + hero.hp * 0.6) / 10);
    }

    public static int GetRoleZDL()
    {
        // Only heroes with a position above zero count; heros must be non-null.
        List<HeroObject> rolesFight = new List<HeroObject>(heros).FindAll(x => x.position > 0);//获取所有参加战斗的英雄
        int total = 0;
        for (int i = 0; i < rolesFight.Count; i++)//迭代
        {
            total += GetHeroZDL(rolesFight[i]);
        }
        return total;
    }
    /// <summary>
    /// The power value ShowZDLMsg measures change against; nothing in this class updates it.
    /// </summary>
    public static int baseZdl = 0;
    public static void ShowZDLMsg()
    {
        // When the difference from baseZdl is zero nothing is shown. Otherwise the current, old
        // and difference values go to showZDLItem, boxed as ints, provided IdtParent exists.
        int cur = GetRoleZDL();
        int old = baseZdl;
        int count =  cur - old;
        if (count == 0)
        {
            return;
        }
        if (IdtParent != null)
        {
            ResManager.createRes("WXQY/assets/ui/zdlItem.ui", "uiRoot", "GUI/zdlItem/prefab/uiRoot", showZDLItem, cur, old, count);
        }

    }

    
    /// <summary>
    /// Unboxes the three values in the order ShowZDLMsg passed them. A positive difference gets a
    /// "+" prefix while a negative one keeps its minus sign, e.g. old 1200 and cur 1250 display
    /// "+50".
    /// </summary>
    static void showZDLItem(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            int cur = (int)parm[0];
            int old = (int)parm[1];
            int count = (int)parm[2];

            GameObject ui = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (ui)
            {
                ui.transform.parent = IdtParent.transform;
                ui.transform.localPosition = new Vector3(0f, 0f, -5f);
                ui.transform.localRotation = Quaternion.Euler(Vector3.zero);
                ui.transform.localScale = new Vector3(1f, 1f, 1f);
                BattleValueChange bvc = ui.GetComponent<BattleValueChange>();
                if (bvc)
                {
                    bvc.mCurValue = old.ToString();
                    bvc.mDestValue = cur.ToString();
                    bvc.mDisValue = count >= 0 ? "+" + count.ToString() : count.ToString(); ;
                }
            }
        }
    }
	
	/// <summary>
	/// Scans act lists in index order and returns the first building whose buildId matches, or null
	/// when none does. Before initWorldBuildData runs the slots are null, and iterating them
	/// throws.
	/// </summary>
	public static WorldBuild getBuildingById(int buildId){
		foreach(List<WorldBuild> l in worldBuilds){
			foreach(WorldBuild build in l){
				if(buildId == build.buildId){
					return build;
				}
			}
		}
		return null;
	}
	public static string warToScene;
	public static EEJson GuanKaJson;
	public static EEJson warJson;
	public static GateVO[] nowGateVO;
	public static EEJson cjgJson;
    public static EEJson backcopyJson;
	public static ActVO nowAceVO;
	public static ActVO[] acts;
	/// <summary>
	/// 传入战斗中过关服务器返回的数据 / 直接调用数据，可转换对应类型
	/// </summary>
	/// <returns>The value by war joson.</returns>
	/// <param name="key">Key.</param>
	/// <param name="type">Type.</param>
	public static object getValueByWarJoson(string key,int type)
	{
		// The result is returned as object, so callers must cast or unbox it to the kind they
		// asked for; warJson must hold the key being read.
		switch(type)//类型0是 不传值  1 是 int值   2是string类型  ， 3GateResultVO类型
		{
		case 1:
			int itemValue;
			warJson.getValue(key,out itemValue);
			return itemValue;
		case 2:
			string stringValue;
			warJson.getValue(key,out stringValue);
			return stringValue;
		case 3:
			EEJson gatejson;
			warJson.getValue(key,out gatejson);
			// Type 3 builds a fresh GateResultVO from the nested JSON under key each time, so
			// callers get a new object per call.
			GateResultVO oneStarVO=new GateResultVO();
			oneStarVO.fromJson(gatejson);
			return oneStarVO;
		default:return null;
		}
	}
}
