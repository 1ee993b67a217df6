/*
 * Runs a stage scene. On Start it builds NPC stand positions and the hero's walk path from
 * CensorshipMange.gatePathList, spawns the player's hero and the NPC for the head entry of
 * nowCens, and keeps their floating name bubbles pinned over them every frame. ZhiXing walks the
 * hero forward and SendMsg posts request 700005; the 700006 reply arrives through UpDataPanel, is
 * parked in json by doGateResult, and Update passes it to ResetData once the hero is no longer
 * active. On success, StartEvent branches on the head entry's effectType into a box opening, a
 * plot camera move, dialog, hero lottery or battle. Static fields carry state such as win, the
 * saved camera pose, counters and reward info across scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡设置
/// </summary>
public class CensorshipSet : ManagerBase
{
    /// <summary>
    /// Singleton handle. It is set in Start and cleared in OnDestroy, so it is only valid while
    /// this scene object is alive.
    /// </summary>
    public static CensorshipSet censorshipSet;
    /// <summary>
    /// 英雄
    /// </summary>
    public AceVOObject hero;
    /// <summary>
    /// 主场景管理类
    /// </summary>
    public MainMange mang;
    /// <summary>
    /// 特效物体
    /// </summary>
    public List<Transform> eventObjects;
    /// <summary>
    /// 是否开始延时
    /// </summary>
    public bool isStart = false;
    /// <summary>
    /// 计数器
    /// </summary>
    public int eventCount;
    /// <summary>
    /// 位置
    /// </summary>
    public Vector3[] npcPos;
    /// <summary>
    /// UI
    /// </summary>
    public GuanKaUIInfo ui;
    /// <summary>
    /// 集合
    /// </summary>
    public List<Censorship> nowCens = new List<Censorship>();
    /// <summary>
    /// NPC缩放
    /// </summary>
    public float NPCscale = 1.5f;
    /// <summary>
    /// 英雄缩放
    /// </summary>
    public float HEROscale = 1.24f;
    /// <summary>
    /// 当前id
    /// </summary>
    public int nowCount = 0;
    /// <summary>
    /// 闯关结果
    /// </summary>
    public GateResultVO vo;
    /// <summary>
    /// json
    /// </summary>
    public EEJson json;
    /// <summary>
    /// 对话气泡
    /// </summary>
    public GameObject sayMode;
    /// <summary>
    /// 是否显示文字
    /// </summary>
    public bool isShowSay = true;
    /// <summary>
    /// 主镜头
    /// </summary>
    public Camera mainCamera;
    /// <summary>
    /// 灰镜头
    /// </summary>
    public Camera myCamera;
    /// <summary>
    /// UI依附面板
    /// </summary>
    public Transform Parent;
    /// <summary>
    /// 临时数据
    /// </summary>
    public string tempData = "Data/Sbai";
    /// <summary>
    /// 判断是否战斗中
    /// </summary>
    public bool isJX;
    /// <summary>
    /// 是否攻击
    /// </summary>
    public static bool isAttack;
    /// <summary>
    /// 记录几场战 
    /// </summary>
    public int count;
    /// <summary>
    /// 名字挂点
    /// </summary>
    public Transform npcNamePo;
    /// <summary>
    /// 前一个剧情数据
    /// </summary>
    private static GateVO beforGateVO;
    /// <summary>
    /// 进入战前的那场剧情
    /// </summary>
    public static Censorship beforCensordhip;
    /// <summary>
    /// 触发的那场剧情的数据
    /// </summary>
    public static Censorship nowCensorship;
    public string men;
    public string women;
    /// <summary>
    /// initHero loads menPath when GameData.role.xb is non-zero and wemenPath when it is 0. These
    /// must be Resources paths to a prefab that carries AceVOObject.
    /// </summary>
    public string menPath;
    public string wemenPath;
    public GameObject mainUi;
    public static bool win = false;
    public bool getSJ = false;
    public GameObject game1;
    private GameObject game;
    public SmoothFollow mainCamre;
    public GameObject roleName;
    public Vector4 pointVector;
    /// <summary>
    /// Path points the hero walks, filled by initGate. x, y and z hold the position and w holds the
    /// path entry's sort value.
    /// </summary>
    public List<Vector4> pointsList = new List<Vector4>();
    public Vector4 targetPoint;
    public int nowPoint = 0;
    public Vector3 voerLook;
    public bool canMove = true;
    public Transform copyObj;
    public Vector3 heroLookRoate;
    public Vector3 moveGoods;
    public int countMove = 0;
    public GameObject turntable;
    public GameObject tongGuanItem;
    private List<GatePath> gatePathList;
    bool biWu = false;
    public SceneAnimationController mSceneAnimation;
    /// <summary>
    /// Camera rotation and position saved by doWar before switching to the battle scene. Because
    /// they are static, they survive the scene change; createNpc restores the rotation when
    /// isSaveCamera is set, and initHero copies the rotation to the hero's lookAt when no gates
    /// remain.
    /// </summary>
    private static Quaternion mCameraSaveRotation;
    private static Vector3 mCameraSavePosition;
    private static bool isSaveCamera = false;
    /// <summary>
    /// Per-effect-type success counters incremented in setGateSuccess: e1 for type 24, e2 for 21,
    /// e4 for 25, e5 for 23, and for battle wins e3 for 10 and e6 for 11.
    /// </summary>
    public static int e1 = 0;
    public static int e2 = 0;
    public static int e3 = 0;
    public static int e4 = 0;
    public static int e5 = 0;
    public static int e6 = 0;
    public static int ae1 = 0;
    public static int ae2 = 0;
    public static int ae3 = 0;
    public static int ae4 = 0;
    public static int ae5 = 0;
    public static int ae6 = 0;
    /// <summary>
    /// 胜利获取的勾玉数 和 魂玉数，临时变量用于改变本地数据
    /// </summary>
    public static int tgGold = 0;
	public static int tgExp = 0;
    public static int tgStone = 0;

    /// <summary>
    /// 声望任务提示的文字，1为文字1，2为文字2，如果为空则不提示
    /// </summary>
    public static string note1;
    public static string note2;
	/// <summary>
	/// 物品图标
	/// </summary>
	public static string itemPath;
	/// <summary>
	/// 物品名字
	/// </summary>
	public static string itemName;
	/// <summary>
	/// 物品类型
	/// </summary>
	public static string itemSort;
	/// <summary>
	/// 物品品质
	/// </summary>
	public static int itemType;
    /// <summary>
    /// 人物结束
    /// </summary>
    public bool zhiXingEnd = false;
	/// <summary>
	/// 打开宝箱延时，以秒为单位
	/// </summary>
	private int boxTime = 1;
	/// <summary>
	/// 当前ID
	/// </summary>
	public static int nowActId =0 ;
    #region 使用功能菜单按钮屏蔽式

    /// <summary>
    /// The function-menu button bar found under ui in Start. closeUIs and openUIs toggle it, and
    /// both do nothing when it was not found.
    /// </summary>
    FunctionButtonSystem funcBtnObject = null;
    #endregion


    // 飞行界面
    public GameObject flyPanel = null;

    /// <summary>
    /// 是否需要加载模型
    /// </summary>
    private bool isContinueLoadModel = false;

    private float jl = 3f;

    /// <summary>
    /// Order matters here: censorshipSet, mainCamera and mainCamre must be set before InitData,
    /// because initHero assigns mainCamre.target and SetPo projects through mainCamera.
    /// </summary>
    void Start()
    {
        censorshipSet = this;
        GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
        if (cameraObj)
        {
            mainCamera = cameraObj.GetComponent<Camera>();
            // The SmoothFollow is looked up on the camera object or its parents. initHero later
            // points it at the hero, and throws if none was found.
            mainCamre = NGUITools.FindInParents<SmoothFollow>(cameraObj);
        }

        mainUi = ui.mainUI;
        mang = GameData.mainMange;

        // 屏蔽功能菜单功能按钮s

        funcBtnObject = ui.GetComponentInChildren<FunctionButtonSystem>();

        // Builds the path, then the hero, then the NPC. initHero needs npcPos and pointsList from
        // initGate, and InitNpc needs roleName from initHero.
        InitData();

        // 对话面板
        GameData.ShowIdtPanel(4, 4);

        // 购买购物车回调
        GameData.shoppingHandler += Test2;
        // 英雄抽奖回调
        GameData.HeroLotteryToGuanKaUI += Test4;
        // Allows the first ZhiXing call to actually start the hero walking.
        zhiXingEnd = true;

        GameData.CallMsgAnchor(1);
        GameData.CallMsgAnchor(2);
        GameData.CallMsgAnchor(3);
        GameData.CallMsgAnchor(4);

        ui.qianjingButton.SetActive(true);
        ui.jixuButton.SetActive(false);

        // 设置当前面板 (后端推送引导用)
        LoadDataBase.currPanelBase = this ;
    }


    void OnEnable()
    {
        Debug.Log(" 设置当前面板!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!") ;
        // 设置当前面板 (后端推送引导用)
        LoadDataBase.currPanelBase = this ;
    }

    /// <summary>
    /// Static default of 1. setGateSuccess overwrites it from the server reply, or sets it to 0
    /// when the reply has no "isNewBuild" key or the act is 111001.
    /// </summary>
    public static int isNewBuild = 1;
    /// <summary>
    /// 初始化加载NPC等
    /// </summary>
    public void InitData()
    {
        initGate();

        initHero();
        // For act 111001 the function buttons are hidden and AnnoManager.isRun is turned off.
        InitNpc();

        // 如果是第1次进入关卡，屏蔽掉所有UI
        if ( GameData.nowAceVO.actId == 111001 )
        {
            closeUIs();

            AnnoManager.isRun = false ;
        }
    }

    // 初始化镜头路线数据
    private void initGate()
    {
        if (GameData.nowGateVO != null)
        {
            gatePathList = CensorshipMange.gatePathList;

            // The size comes from the num of the first path entry. Every entry with sort 1 to 99
            // is stored at index sort-1, so num must be at least the largest such sort or the
            // store throws.
            npcPos = new Vector3[gatePathList[0].num];

            bool isFirstBool = false;

            // Only path entries that come after the one whose sort equals (first gate's sort - 1)
            // are collected, and the matching entry itself is skipped. Example: if the first gate
            // has sort 3, entries are scanned until the one with sort 2, and every later entry in
            // list order becomes a walk point.
            for (int i = 0; i < gatePathList.Count; i++) {

                GatePath temp = gatePathList[i];
                if (temp.sort > 0 && temp.sort < 100) {
                    npcPos[temp.sort - 1] = new Vector3(temp.x, temp.y, temp.z);
                }
                // With gates still queued, the anchor is the first queued gate. With none left, it
                // is nowCensorship, which holds the entry from the last walk or battle.
                if (GameData.nowGateVO.Length > 0) {
					if (!isFirstBool)
					{
						if (GameData.nowGateVO[0].sort - 1 == temp.sort) {
							isFirstBool = true;
						}
					}
					else {
						pointVector = new Vector4(temp.x, temp.y, temp.z, temp.sort);
                        pointsList.Add(pointVector);
                    }
                }else {
					if (!isFirstBool)
					{
						if (nowCensorship.gateSort - 1 == temp.sort) {
							isFirstBool = true;
						}
					}
					else {
						pointVector = new Vector4(temp.x, temp.y, temp.z, temp.sort);
						pointsList.Add(pointVector);
					}
				}
            }
            // For act 111001 the pass item, the function buttons and the countdown button are all
            // removed. Otherwise the pass item is shown.
            if ( GameData.nowAceVO.actId == 111001 )
            {
                ui.tongGuanItem.SetActive(false);

                closeUIs();

                BtnCountdown.DestroyBtn();
            }
            else
            {
                ui.tongGuanItem.SetActive(true);
            }
        }
    }
    // 初始化英雄模型
    private void initHero() {
        string path = string.Empty;
        if (GameData.role.xb == 0) {
            path = wemenPath;
        }
        else {
            path = menPath;
        }
        // Loaded synchronously from Resources. The prefab must carry AceVOObject, and the hero is
        // then turned 90 degrees about Y and scaled by HEROscale.
        hero = (Instantiate(Resources.Load(path)) as GameObject).GetComponent<AceVOObject>();
        hero.copyObj = copyObj;
        hero.lookAt.rotation = Quaternion.identity;
        hero.transform.localRotation = Quaternion.Euler(0, 90, 0);
        hero.transform.localScale = Vector3.one * HEROscale;
        hero.lookAt.Rotate(heroLookRoate);
        mainCamre.target = hero.transform;
        // The hero's name bubble reuses the sayMode prefab and shows "LV<level> <name>". Update
        // re-pins it to hero.statePo every frame.
        roleName = Instantiate(sayMode) as GameObject;
        roleName.GetComponent<SayHill>().SetText("LV" + GameData.role.lv + " " + GameData.role.name, false);
        roleName.GetComponent<SayHill>().SetNameColor(111, 255, 5);
        SetPo(roleName.transform, hero.statePo);

        if (GameData.nowGateVO != null && GameData.nowGateVO.Length > 0)
        {
			// The hero starts where the previous NPC stood. Example: a first gate with sort 3
			// gives npcPos[1], which was filled from the path entry with sort 2. A sort of 1 or
			// less falls back to the first path entry's coordinates.
			if (GameData.nowGateVO[0].sort > 1)
			{
				hero.transform.position = npcPos[GameData.nowGateVO[0].sort - 2];
			}
			else {
				hero.transform.position = new Vector3(gatePathList[0].x, gatePathList[0].y, gatePathList[0].z);
			}
			// Quest notes and reward item info come from the last queued gate, not the first. The
			// item fields are set only when itemBaseId is non-empty; otherwise the static values
			// from earlier stay as they were.
			GateVO gateVO = GameData.nowGateVO[GameData.nowGateVO.Length - 1];
            Censorship c = GameData.guanKaZiYuan[gateVO.id];
            note1 = c.note1;
            note2 = c.note2;
            if(c.itemBaseId!=string.Empty){
            Goods goods = GameData.allGoods[c.itemBaseId];
            itemPath = goods.iconName;
            itemName = goods.name;
            itemType = goods.qual;
            itemSort = GameData.sortNameData[goods.sort];//显示的东西
            }
            hero.transform.LookAt(new Vector3(pointsList[0].x, pointsList[0].y, pointsList[0].z));
        }
		else {
			// With no gates left, the hero is placed at the second-to-last NPC position.
			// pointsList must be non-empty in both branches, because the hero faces its first
			// point.
			hero.transform.position = npcPos[npcPos.Length - 2];
            hero.lookAt.rotation = mCameraSaveRotation;
            hero.transform.LookAt(new Vector3(pointsList[0].x, pointsList[0].y, pointsList[0].z));
        }
        hero.setPath(pointsList);
    }

    /// <summary>
    /// NPC模型加载完成回调
    /// </summary>
    /// <param name="resObj"></param>
    /// <param name="parm"></param>
    private void onLoadOKNPC(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj != null)
        {
            game = Instantiate(resObj) as GameObject;
        }

        isContinueLoadModel = true;
    }

    // 创建NPC
    IEnumerator createNpc()
    {
        Censorship temp1;
        if (GameData.nowGateVO.Length > 0)
        {
            temp1 = GetCens(GameData.nowGateVO[0].id);
        }
        else {
            temp1 = nowCensorship;
        }
        // Disk loading is asynchronous. The coroutine clears the flag, starts the load, and yields
        // one frame at a time until onLoadOKNPC sets the flag. The Resources branch loads in the
        // same frame.
        if (ResManager.sIsUseDiskResources)
        {
            ClientResData clientdata = ClientResData.getClientRes(temp1.npcModeId);

            string path = "WXQY/assets/model/HeroObject/" + clientdata.modeName + ".model";

            isContinueLoadModel = false;
            ResManager.createRes(path, clientdata.modeName, string.Empty, this.onLoadOKNPC);

            while (!isContinueLoadModel)
            {
                yield return null;
            }
        }
        else
        {
            ClientResData temp = ClientResData.getClientRes(temp1.npcModeId);

            game = Instantiate(Resources.Load("HeroObject/" + temp.modeName)) as GameObject;
        }


        if (game)
        {
            game.transform.localScale = Vector3.one * NPCscale;
            // The NPC stands at the stored position for its gateSort, and SmoothLookAt keeps it
            // facing the hero. Each direct child is turned -90 degrees about up to line the model
            // up.
            game.transform.position = npcPos[temp1.gateSort - 1];
            SmoothLookAt look = game.AddComponent<SmoothLookAt>();
            for (int i = 0; i < game.transform.GetChildCount(); i++)
            {
                game.transform.GetChild(i).Rotate(Vector3.up * -90);
            }
            look.target = hero.transform;
            // eventObjects is replaced rather than appended to, so it only ever holds the current
            // NPC. OnClear, GetBox and setGateSuccess rely on index 0 being that NPC.
            eventObjects = new List<Transform>();
            eventObjects.Add(game.transform);
        }

        game1 = Instantiate(sayMode) as GameObject;
        bool isShow = false;
        // Only battle entries (effectType 10 or 11) pass true as the second SetText argument.
        if (temp1.effectType == 10 || temp1.effectType == 11)
        {
            isShow = true;
        }
        game1.GetComponent<SayHill>().SetText(temp1.npcName, isShow);

        game1.GetComponent<SayHill>().SetNameColor(255, 222, 0);

        game1.SetActive(isShowSay);
        // The name anchor depends on the head of nowCens. A box (24) needs a GetBox component on
        // the model; anything else needs BattleObject.
        if (nowCens[0].effectType == 24) {
            npcNamePo = game.GetComponent<GetBox>().upOp;
        }
        else {
            npcNamePo = game.GetComponent<BattleObject>().mStatePoUpNode;
        }
        SetPo(game1.transform, npcNamePo);
        // Restores the camera rotation saved by doWar on the way into battle. The flag is cleared
        // so the restore happens only once.
        if (isSaveCamera) {
            mainCamera.transform.localRotation = mCameraSaveRotation;
            isSaveCamera = false;
        }
        yield return 1;
    }

    // 初始化NPC
    void InitNpc()
    {
        Censorship temp;
        if (GameData.nowGateVO.Length > 0)
        {
            temp = GetCens(GameData.nowGateVO[0].id);
        }
        else {
            temp = nowCensorship;
        }
        roleName.SetActive(true);
        // nowCens works as a queue. The new entry is appended, and the UI is reset from the head,
        // which is the entry the next walk will send.
        nowCens.Add(temp);
        ui.Reset(nowCens[0]);
        StartCoroutine(createNpc());
    }

    
    /// <summary>
    /// 设置挂接点
    /// </summary>
    /// <param name="s"></param>
    /// <param name="golad"></param>
    public void SetPo(Transform s, Transform golad)
    {
        // Places a UI element over a 3D anchor. The anchor's world position is projected to screen
        // space by the main camera, z is zeroed, and the point is unprojected by the UI camera
        // myCamera. The element is reparented under Parent with unit scale, so it must be re-run
        // every frame to follow a moving anchor.
        s.parent = Parent;
        s.localScale = Vector3.one;
        Vector3 waaa = mainCamera.WorldToScreenPoint(golad.position);
        waaa.z = 0;
        Vector3 temph = myCamera.ScreenToWorldPoint(waaa);
        s.position = temph;
    }

    // Update is called once per frame
    void Update()
    {

		// While the hero is active, only its animation request is served and a pending server
		// result waits. The result is handled only once the hero is inactive, so rewards apply
		// after the walk ends.
		if (hero != null && hero.isActive)
		{
			if (hero.isAnimation)
			{
				hero.isAnimation=false;
				// isAnimation is cleared first so the scene animation is started once per request.
				initSceneAnimation(hero.animationId);
			}
		}
		else if (getSJ) {
            getSJ = false;
			// ResetData is scheduled by name with a tiny delay instead of being called directly;
			// getSJ is cleared first so it is scheduled only once.
			Invoke("ResetData",0.001f);
		}
        if (roleName != null && hero != null && hero.statePo != null)
        {
            SetPo(roleName.transform, hero.statePo);
        }
        if (game1 != null && npcNamePo != null)
        {
            SetPo(game1.transform, npcNamePo);
        }
    }

    void doReSendMsg()
    {
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private object getJsonValue(string key, int type)
    {
        // Reads key from the stored reply json: 1 returns an int, 2 a string, and 3 a GateResultVO
        // built from the nested object. Any other type returns null. Results come back boxed, so
        // callers cast them.
        switch (type)
        {
            case 1:
                int result;
                json.getValue(key, out result);
                return result;
            case 2:
                string result2;
                json.getValue(key, out result2);
                return result2;
            case 3:
                EEJson ejson;
                json.getValue(key, out ejson);
                GateResultVO vo = new GateResultVO();
                vo.fromJson(ejson);
                return vo;
            default:
                return null;
        }
    }

    public void ResetData()
    {
        getSJ = false;
        // An "rs" value of 1 counts as success. Any other value, including a missing key read as
        // the int default, goes to setGateFailure.
        if (getJsonValue("rs", 1).ToString().Equals("1"))
        {
            GameData.lastActId = nowCens[0].actId ;

            setGateSuccess();
        }
        else
        {
            setGateFailure() ;
        }
    }
    /// <summary>
    /// 闯关成功
    /// </summary>
    public void setGateSuccess()
    {
		nextAce = 0;
        // 设置是否能移动
        canMove = true ;

        // 解锁的建筑
        if ( json.hasKey("gameFuns") )
        {
            GameData.role.AddOpenBuilds( ToolManager.GetIntArray( json , "gameFuns" ) ) ;
        }

        // Counters are bumped for non-battle effect types here. Battle wins (10 and 11) are
        // counted further down, only when the battle result is 1.
        switch (nowCens[0].effectType) {
            case 21:
                e2 +=1;
                break;
            case 23:
                e5 +=1;
                break;
            case 24:
                e1 +=1;
                break;
            case 25:
                e4 +=1;
                break;
            default:
                break;
        }
        // 如果是战斗
        if (nowCens[0].effectType == 10 || nowCens[0].effectType == 11)
        {
            // For battles the whole reply is stored as GameData.warJson, because ChengScen and
            // StartEvent later read "result", "score", "gateResult" and "jq" from it through
            // getValueByWarJoson.
            GameData.warJson = json;
            int rs = (int)GameData.getValueByWarJoson("result", 1);
            nowCensorship = nowCens[0];
            if (rs == 1)
            {
                beforCensordhip = nowCens[0];
                int temp1 = (int)GameData.getValueByWarJoson("result", 1);
                if (temp1 == 1)
                {
                    win = true;
                }
                vo = (GateResultVO)GameData.getValueByWarJoson("gateResult", 3);
                // Battle wins add only stone plus sstone to qhs here. Gold is not added in this
                // branch; ChengScen passes vo.gold to the battle result screen instead.
                GameData.role.qhs = vo.stone + vo.sstone + GameData.role.qhs;


                EEJson upgradeJson;
                json.getValue("upgrade", out upgradeJson);
                RoleUpgradeVO rvo = new RoleUpgradeVO();
                rvo.fromJson(upgradeJson);
                GuanKaUIInfo.voUp = rvo;
                switch (nowCens[0].effectType) {
                    case 10:
                        e3 +=1;
                        break;
                    case 11:
                        e6 +=1;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        { // 如果不是战斗
			// Non-battle rewards are added only when effectType is not 0, because type 0 entries
			// carry no gateResult. The upgrade block is parsed for every non-battle entry.
			if (nowCens[0].effectType != 0) {
				vo = (GateResultVO)getJsonValue("gateResult", 3);
				GameData.role.qhs = vo.stone + vo.sstone + GameData.role.qhs;//这个是魂玉
                GameData.role.gd = vo.gold + vo.sgold + GameData.role.gd;//这个是豪币
			}
            EEJson upgradeJson;
            json.getValue("upgrade", out upgradeJson);
            RoleUpgradeVO rvo = new RoleUpgradeVO();
            rvo.fromJson(upgradeJson);
            GuanKaUIInfo.voUp = rvo;
        }
        //已经得到人物经验，需要该模型
        int exp = json.getInt("roleExp");
        GameData.role.exp = exp;
        //根据服务器返回剩余时间来减去
        int sp = json.getInt("sp");
        GameData.role.UseTiLi(sp);

        // A non-zero nextBuild sets goName to "shijie", and doDialog or doHeroLottery then leave
        // for that scene after consuming the entry. With only nextAct set, the next act id is
        // recorded and the player stays in this scene.
        nextBuild = (int)getJsonValue("nextBuild", 1);
		nextAce = (int)getJsonValue("nextAct", 1);

		// For act 111001, or when the reply lacks "isNewBuild", isNewBuild is forced to 0 and
		// isNewAct keeps its old value.
		if ( GameData.nowAceVO.actId != 111001 && 
            json.hasKey("isNewBuild") )
        {
            isNewBuild = (int)getJsonValue("isNewBuild", 1);
            isNewAct = (int)getJsonValue("isNewAct", 1);
            Debug.Log(isNewAct + "," + isNewBuild);
            nowActId = GameData.nowAceVO.actId;
        }
        else {
            isNewBuild = 0;
        }
		if (nextBuild != 0) {
			UIState.nowBuildID = nextBuild;//需要做的
			UIState.lastBuild = nextBuild;
			UIState.buildSelete = true;
			goName = "shijie";
			GameData.lastActId = nextAce;
		}
		else if (nextAce != 0) {
			GameData.lastActId = nextAce;
		}

        // The NPC and its bubble are destroyed now unless it is a box (24). A box must stay so
        // StartEvent can play its open animation; GetBox removes it afterwards.
        if (nowCens[0].effectType != 24)
        {
            #region 如果什么行为都没有的话
            if (eventObjects != null && eventObjects.Count > 0) {
                Destroy(eventObjects[0].gameObject);
                eventObjects.RemoveAt(0);
                eventObjects.Clear();
            }
            Destroy(game1);
            #endregion
        }
        StartEvent();
    }

    /// <summary>
    /// 闯关失败
    /// </summary>
    public void setGateFailure()
    {
        // reSetRole is subscribed for a single firing and removes itself. Clearing isJX lets the
        // player retry, while canMove stays false.
        GameData.InterimHandler += this.reSetRole;
		GameData.CallMsgAnchor(4);

        // 设置不能移动
        canMove = false;
        isJX = false;
    }

    public void reSetRole(object sender, System.EventArgs e)
    {
        GameData.InterimHandler -= this.reSetRole;
        ui.resetRole();
    }

    //执行走的动作
    public void ZhiXing()
    {
        if (GameData.IdtPanel != null)
        {
            GameData.HideIdtPanel();
        }
        // A new walk starts only when the hero is idle and no request is in flight. isJX stays
        // true until a result handler (doDialog, Test2, Test4, setGateFailure or the type 0 branch
        // of StartEvent) clears it.
        if (hero.isActive == false && !isJX)
        {
            isJX = true;
            //得到控制
            if (zhiXingEnd)
            {
                isShowSay = true;

                // 执行走的时候，把所有界面都屏蔽
                closeUIs();

                hero.transform.LookAt(new Vector3(hero.targetPoint.x, hero.targetPoint.y, hero.targetPoint.z));
                roleName.SetActive(false);
                hero.Forward();
            }
            // 动画完再进行
            zhiXingEnd = false;
            SendMsg();
            if (nowCens != null && nowCens.Count > 0)
            {
                // Records the head entry as the triggered one, which initGate and createNpc fall
                // back to once no gates remain.
                nowCensorship = nowCens[0];
            }
            //隐藏下面这个待机的显示框
            if (BtnCountdown.btnCountdown != null)
            {
                BtnCountdown.isShow = false;
            }
        }
    }
    //发送信息
    public void SendMsg()
    {
        isJX = true;

        if (nowCens != null && nowCens.Count > 0)
        {
            EEJson json = EEJsonCreator.createJson();
            // Sends command 700005 with the head entry's id. The reply comes back as 700006
            // through UpDataPanel. toWar is reset so StartEvent takes the plot/Test path for
            // battles.
            json.setValue("c", 700005);
            json.setValue("gateId", nowCens[0].id);
            toWar = false;
            LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));   
        }
    }
    #region 数据解析
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // 700006 is the gate result; 700004 hands gate data to CensorshipMange. Other codes are
        // ignored after the base handling.
        switch (data.C)
        {
            case 700006:
                doGateResult(data.Json);
                break;
            case 700004:
                CensorshipMange.GetGateVO(data.Json, false, false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 闯关结果
    /// </summary>
    /// <param name="json"></param>
    public void doGateResult(EEJson json)
    {
        // Only stores the reply. The work is deferred to Update, which calls ResetData once getSJ
        // is set and the hero is inactive.
        isJX = true;
        getSJ = true;
        this.json = json;
    }
    #endregion
    public void OnClear()
    {
        // Destroys every tracked NPC and the hero. eventObjects must already exist, since it is
        // first created in createNpc.
        for (int i = 0; i < eventObjects.Count; i++)
        {
            if (eventObjects[i] != null && eventObjects[i].gameObject != null)
            {
                Destroy(eventObjects[i].gameObject);
            }
        }
        eventObjects.Clear();
        if (hero != null)
        {
            Destroy(hero.gameObject);
        }
    }

    /// <summary>
    /// 跳转到人问详情
    /// </summary>
    public void goRenWen()
    {
        GameData.HideIdtPanel();
        ToolManager.OpenPrefabUI(BtnType.JoinFight);
    }
    /// <summary>
    /// 开始延时
    /// </summary>
    public void StartEvent()
    {
        isStart = true;
        getSJ = false;
        Debug.Log(toWar);
        // With toWar set, a battle entry picks the war map from cj ("2" is House, "3" and "5" are
        // House_2, anything else Exterior). If reading "jq" from warJson throws, the code goes
        // straight to the battle scene.
        if (toWar)
        {
			if (nowCens[0].effectType == 10 || nowCens[0].effectType == 11)
			{
				Debug.Log("场景为:::::::::::::" + nowCens[0].cj);
                
				if (nowCens[0].cj.Equals("1"))
                {
                    FlyMange.mapType = FlyMange.WarMap.Exterior;
                }
                else if (nowCens[0].cj.Equals("2"))
                {
                    FlyMange.mapType = FlyMange.WarMap.House;
                }
                else if (nowCens[0].cj.Equals("3"))
                {
                    FlyMange.mapType = FlyMange.WarMap.House_2;
                }
				else if (nowCens[0].cj.Equals("5"))
				{
					FlyMange.mapType = FlyMange.WarMap.House_2;
				}
				else
				{
				    FlyMange.mapType = FlyMange.WarMap.Exterior;
				}
				try
				{
				    if (GameData.getValueByWarJoson("jq", 2) != null) 
				    {
				        CameraMoveOver();
				    }
				}
				catch (System.Exception)
				{
					GameData.warToScene = SceneManager.curScene.sceneName;
					isAttack = true;
					ChengScen("zj");	
				}
                
            }
		} 
		else if (nowCens[0].effectType == 0)
		{
			// A type 0 entry has no event, so it is dropped from the queue and control returns to
			// the player. eventCount stops at 4.
			nowCens.RemoveAt(0);
			Invoke("JX",1.5f);
			if (eventCount < 4)
			{
				eventCount ++;
			}
			isJX = false;
			mainUi.SetActive(true);
		}
        else if (nowCens[0].effectType == 24)
        {
            // The box plays its open animation, and GetBox runs after boxTime seconds to remove it
            // and continue.
            eventObjects[0].GetComponent<GetBox>().OpenAnimation();
            Invoke("GetBox", boxTime);
        }
		else
		{
			Debug.Log("执行作废邮费~~~~~~~~~~~~~~~");
			// Every other type, including battles when toWar is false, waits for GameData.handler,
			// which fires Test once the plot started by CameraMoveOver is done.
			GameData.handler += this.Test;
			CameraMoveOver();
		}

    }
    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void GetBox()
    {
        // Mirrors the last branch of StartEvent once the box model has been removed.
        Destroy(eventObjects[0].gameObject);
        eventObjects.Clear();
        Destroy(game1);

        GameData.handler += this.Test;
		CameraMoveOver();
    }

    public bool toWar=false;

    public void Test(object sender, System.EventArgs e)
    {
        // Unsubscribes itself first so each plot completion dispatches only once. The head entry's
        // effectType then picks battle (10, 11), dialog (21, 22, 24) or hero lottery (23).
        GameData.handler -= this.Test;
        // 名字 战斗 对话 抽奖
        this.ShowName();
        // 打开界面
        if ( GameData.nowAceVO.actId != 111001 )
        {
            openUIs();
        }

        mainUi.SetActive(true);
        switch(nowCens[0].effectType)
        {
            case 10:
            case 11:
                doWar();
                break;
            case 21:
            case 22:
            case 24:
                doDialog();
                break;
			case 23:
				doHeroLottery();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示第1个挑战的IDT数据
    /// </summary>
    private void ShowIDT_1_1()
    {
        GameData.ShowIdtPanel(3, 1);
    }

    /// <summary>
    /// 剧情对话
    /// </summary>
    private void doDialog()
    {
        isJX = false;
        zhiXingEnd = true;
        GameData.CallMsgAnchor(1);

		// The box reward comes from the vo stored by setGateSuccess. When the entry had no
		// gateResult, vo is still whatever an earlier reply left there.
		if (vo.box != null)
		{
            GuanKaUIInfo.box = vo.box;
		} else {
			GuanKaUIInfo.box = null;
		}

		ui.ShowUpdate();
        // The finished gate is dropped from both queues, nowGateVO via Delete and nowCens here.
        // Leaving the scene through goName happens before InitNpc spawns the next entry.
        Delete();
        nowCens.RemoveAt(0);
		if (eventCount < 4)
		{
			eventCount++;
		}
		if(goName.Length>0)
		{
			OnClear();
			ChengScen(goName);
		}
		InitNpc();
	
		if (GameData.IdtPanel != null)
		{
			GameData.HideIdtPanel();
		}
        Debug.Log(SceneManager.curScene.sceneName);
        // IDT panels 1 to 3 are shown unless the upgrade data reports result 1.
        if ( GuanKaUIInfo.voUp == null || GuanKaUIInfo.voUp.result != 1 )
        {
            GameData.ShowIdtPanel(1, 1);
            GameData.ShowIdtPanel(2, 1);
            GameData.ShowIdtPanel(3, 1);
        }

        
        ui.qianjingButton.SetActive(true);
        ui.jixuButton.SetActive(false);
    }

    /// <summary>
    /// 准备战斗
    /// </summary>
    private void doWar()
    {
        // Delete runs only when the static win flag is set, which setGateSuccess sets on a battle
        // result of 1.
        if (win) { Delete(); }
        Debug.Log("场景为:::::::::::::" + nowCens[0].cj);
        if (nowCens[0].cj.Equals("1"))
        {
            FlyMange.mapType = FlyMange.WarMap.Exterior;
        }
        else if (nowCens[0].cj.Equals("2"))
        {
            FlyMange.mapType = FlyMange.WarMap.House;
        }
        else if (nowCens[0].cj.Equals("3"))
        {
            FlyMange.mapType = FlyMange.WarMap.House_2;
        }
        BtnCountdown.DestroyBtn();
        GameData.warToScene = SceneManager.curScene.sceneName;
		// Saves the camera pose before leaving so that, back in this scene, createNpc can restore
		// the rotation and initHero can use it.
		mCameraSaveRotation = mainCamera.transform.localRotation;
		mCameraSavePosition = mainCamera.transform.position;
		isSaveCamera = true;
		isAttack = true;
		ChengScen("zj");
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">E.</param>
    public void Test2(object sender, System.EventArgs e)
    {
        // Handler for the shopping callback. It re-enables walking, shows the countdown again if
        // it exists, and restores the forward button.
        isJX = false;
		//重新显示


		if (BtnCountdown.btnCountdown != null)
			{
                   BtnCountdown.isShow = true ;
			}

        ui.qianjingButton.SetActive(true);
        ui.jixuButton.SetActive(false);
    }

    /// <summary>
    /// 英雄抽奖返回
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">E.</param>
    public void Test4(object sender, System.EventArgs e)
    {
        // Lottery closed: allows walking again, unsubscribes itself, refreshes the UI and closes
        // the lottery panel.
        isJX = false;
        zhiXingEnd = true;
        GameData.HeroLotteryToGuanKaUI -= this.Test4;
        ui.ShowUpdate();
        relaseHeroLottery();

        ui.qianjingButton.SetActive(true);
        ui.jixuButton.SetActive(false);
    }

    /// <summary>
    /// 通过ID查询关卡数据
    /// </summary>
    /// <returns>The censorship value.</returns>
    /// <param name="id">Identifier.</param>
    public Censorship GetCens(int id)
    {
        // Looks the id up directly in GameData.guanKaZiYuan with no check, so the id must be
        // present there.
        Censorship temp = GameData.guanKaZiYuan[id];
        return temp;
    }

    /// <summary>
    /// 显示名字
    /// </summary>
    public void ShowName()
    {

    }
    /// <summary>
    /// 镜头移动剧情
    /// </summary>
    public void CameraMoveOver()
    {
		ui.qianjingButton.SetActive(false);
		ui.jixuButton.SetActive(true);
        // Only a current plot item of type GC with anchor 1 opens a panel. The flyPanel instance
        // is created once and reused through GameData.CurrPlotPanel, reparented under IdtParent
        // and reset to unit scale at the origin.
        if (GameData.currPlotItem != null && GameData.currPlotItem.anchor==1&&GameData.currPlotItem.Type == PlotType.GC)
        {
			if (GameData.CurrPlotPanel == null)
			{
				GameData.CurrPlotPanel = Instantiate(flyPanel) as GameObject;
			}
            
			GameData.CurrPlotPanel.transform.parent = GameData.IdtParent.transform;
			GameData.CurrPlotPanel.transform.localScale = Vector3.one;
			GameData.CurrPlotPanel.transform.localPosition = Vector3.zero;
            JueQingMang fm = GameData.CurrPlotPanel.GetComponent<JueQingMang>();
            if ( fm != null )
            {
                fm.Show(GameData.currPlotItem, true, true);
            }
        }
    }
    /// <summary>
    /// 点击返回关卡选择界面
    /// </summary>
    public void GoBack() {
        // Ignored while a request or event is in progress (isJX). seleteId 0 is replaced with
        // 1111, and the head entry's buildId is kept for the stage chooser when it is positive.
        if (!isJX)
        {
            BtnCountdown.DestroyBtn();
            if (WorldShow.seleteId == 0)
            {
               WorldShow.seleteId = 1111;
            }

            if (nowCens != null && nowCens.Count > 0 && nowCens[0].buildId > 0) {
                GameData.gateBuildId = nowCens[0].buildId;
            }
            this.OnClear();
            StageChooseSystem.getInstance().open(false);
        }
    }

    /// <summary>  
    /// 开始下一关卡
    /// </summary>
    public void Delete()
    {
        // Drops the first queued gate and keeps it in beforGateVO. Example: with three gates, the
        // second and third are copied into a new two-element array. An empty array is left as is,
        // while DestroyPlot runs either way.
        if (GameData.nowGateVO.Length - 1 >= 0)
        {
            if (GameData.nowGateVO.Length > 0) {
                beforGateVO = GameData.nowGateVO[0];
            }
            GateVO[] vos = new GateVO[GameData.nowGateVO.Length - 1];
            for (int i = 0; i < vos.Length; i++) {
                vos[i] = GameData.nowGateVO[i + 1];
            }
            GameData.nowGateVO = vos;
        }
		GameData.DestroyPlot();
    }
    /// <summary>
    /// 转场景
    /// </summary>
    /// <param name="name"></param>
    public void ChengScen(string name)
    {
        // The hero and NPCs are destroyed before any scene change.
        OnClear();
        if (name.Equals("zj"))
        {
            // The battle screen data comes from warJson. When the win leaves no gates queued, the
            // stage is marked as ended: the next building is added when nextBuild is positive,
            // otherwise the next act id goes to WorldShow. Act 111001 then returns to "shijie" and
            // others to "gkxz".
            int rs = (int)GameData.getValueByWarJoson("result", 1);
            BattleResultNormalData resultData = new BattleResultNormalData();

            resultData.sex = GameData.role.xb;

            resultData.rs = (rs == 1) ? 1 : 0;

            resultData.score = (int)GameData.getValueByWarJoson("score", 1);

            if (rs == 1)
            {
                GateResultVO vo = (GateResultVO)GameData.getValueByWarJoson("gateResult", 3);

                resultData.type = BattleType._Battle_Normal_;

                resultData.money = vo.gold;

                resultData.exp = vo.exp;

                resultData.box = vo.box;

                resultData.dealWithData() ;


                if (GameData.nowGateVO.Length > 0)
                {
                    resultData.isEndStage = false;
                }
                else
                {
                    resultData.isEndStage = true;

                    nextBuild = (int)GameData.getValueByWarJoson("nextBuild", 1);
                    nextAce = (int)GameData.getValueByWarJoson("nextAct", 1);

                    if (nextBuild > 0 )
                    {
                        GameData.role.AddMapBuild(nextBuild);
   
                        UIState.nowBuildID = nextBuild; 

                        GameData.lastActId = nextAce ;
                    }
                    else
                    {
                        if (WorldShow.actId == null)
                        {
                            WorldShow.actId = new ActVO();
                        }
                        WorldShow.actId.actId = nextAce;

                        GameData.lastActId = nextAce ;
                    }

                    // 新手结束
                    if ( GameData.nowAceVO.actId == 111001 )
                    {
                        resultData.toScene = "shijie";
                    }
                    else
                    {
                        resultData.toScene = "gkxz";
                    }
                }
            }

            BattleManager.sResultData = resultData;

            // 进入战斗场景
            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
        }
		else
		{
			// Non-battle targets are loaded through SceneManager with -1 as the second argument.
			SceneManager.getInstance().changeToScene(name,-1);
		}
    }

    public void onEnable()
    {

    }

    public void OnDisable()
    {
        // 购买购物车回调
        GameData.shoppingHandler -= Test2;
        // 英雄抽奖回调
        GameData.HeroLotteryToGuanKaUI -= Test4;

        // Paired with Start, this removes the shopping and lottery callbacks so a disabled
        // instance no longer receives them.
        GameData.CloesLoad();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void OnDestroy()
    {
        censorshipSet = null;
    }

    #region 转盘相关


    /// <summary>
    /// 打开英雄抽奖
    /// </summary>
    private void doHeroLottery()
    {
        // Removing before adding keeps Test4 subscribed only once, even if it is already
        // registered from Start.
        GameData.HeroLotteryToGuanKaUI -= this.Test4;
        GameData.HeroLotteryToGuanKaUI += this.Test4;
        HeroLotterySystem hls = HeroLotterySystem.getInstance();
        if (hls != null)
        {
            hls.open(nowCens[0].id, nowCens[0].rollRewardId);
        }

        // Like doDialog, the entry is consumed and the next NPC spawned, but here InitNpc runs
        // before the goName scene change.
        Delete();
        nowCens.RemoveAt(0);
        InitNpc();
        if (eventCount < 4)
        {
            eventCount++;
        }
        if (goName.Length > 0)
        {
            OnClear();
            ChengScen(goName);
        }
    }

    /// <summary>
    /// 释放英雄抽奖
    /// </summary>
    private void relaseHeroLottery()
    {
        HeroLotterySystem hls = HeroLotterySystem.getInstance();
        if (hls != null)
        {
            hls.close(true);
        }
    }
    #endregion
    #region 添加建筑进场景动作

    public int nextAce ;

    public int nextBuild;

    public static int isNewAct;

    public static bool isMove;

    #endregion
    /// <summary>
    /// 创建场景动画
    /// </summary>
    /// <param name="index"></param>
    public void initSceneAnimation(int index)
    {
		// Scene animation ids start at 101. Example: animationId 103 gives index 2. The controller
		// keeps an existing mSender, and a GuanKaUIInfo must exist in the scene or ui1 is null.
		int mIndex=index-101;
        mSceneAnimation = FindObjectOfType(typeof(SceneAnimationController)) as SceneAnimationController;
        if (mSceneAnimation)
        {
            if (mSceneAnimation.mSender == null)
            {
                mSceneAnimation.mSender = this;
            }
            mSceneAnimation.mCtrlObject=hero.gameObject;
            mSceneAnimation.mMainCamera = mainCamera.gameObject;
            GuanKaUIInfo ui1 = FindObjectOfType(typeof(GuanKaUIInfo)) as GuanKaUIInfo;
            mSceneAnimation.mUI = ui1.gameObject;
            mSceneAnimation.mEnableUIObj = ui1.returnButton_Enable;
            mSceneAnimation.mDisableUIObj = ui1.returnButton_Disable;
            mSceneAnimation.startAnimate(mIndex);
        }
    }
    /// <summary>
    /// 结束动画
    /// </summary>
    public void endAnimate() { hero.endAnimate(); }

    #region 声明挂接
    /// <summary>
    /// Scene to go to after the current dialog or lottery finishes. It stays empty unless
    /// setGateSuccess sets it to "shijie" when a next building is returned.
    /// </summary>
    private string goName = string.Empty;
    #endregion

	#region 打开关闭打开宝箱界面

	private GameObject lottery;

	public Transform lotteryNode;

	#endregion

    #region 使用功能菜单按钮屏蔽式
    
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void closeUIs()
    {
        if (funcBtnObject)
        {

            funcBtnObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    private void openUIs()
    {
        if (funcBtnObject)
        {
            funcBtnObject.gameObject.SetActive(true);
        }
    }
    #endregion
}
