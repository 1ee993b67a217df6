/*
 * Drives the loading screen: it fades two panels in, may wait for GameManges to finish InitData,
 * then walks a fixed chain of server requests, and finally switches scene while a slider fills. In
 * the chain, each reply handler stores its results in GameData or other static holders and then
 * sends the next request. Requests go out through LoadDataBase with a "c" code, and for the
 * chain's requests the reply code is the request code plus one. UpDataPanel routes each reply to
 * its Call method. The static NavToScene methods only set NavName, IsInitData and isInitGameData
 * and pick a route; StartShow reads those flags once the fade-in completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavLoading : ManagerBase {
    /// <summary>
    /// The local x scale of element 2 is copied onto effectObject's x so the effect tracks the bar.
    /// Element 3 shows the current stage sprite, which StartShow and LoadLevel change.
    /// </summary>
    public UISprite[] sprite;
    public UISlider mSliderProcess;
    public UILabel processLable;

	//初始进度值
	public static float process = 0;

	//剩余的进度
	public static float leftProcess;
	//进度条随进度移动的特效
    public Transform effectObject;

	//当前需要加载的场景
    public static string NavName;

	/// <summary>
	/// Both panels are faded together by Alpha. Only element 0's alpha decides when a fade ends,
	/// and element 1 is set to the same clamped value.
	/// </summary>
	public UIPanel[] LoadingPanel;

	/// <summary>
	/// Set by the navigation methods. When it is true, StartShow clears it and runs InitGameData,
	/// so it acts only once per load.
	/// </summary>
	public static bool IsInitData = false;

    /// <summary>
    /// When it is set, SetProgress shows process plus async.progress times leftProcess.
    /// </summary>
    private AsyncOperation async;
    //加载的进度
    private int progress = 0;

    //进度增长的时间
    private float dt = 1f;

	/// <summary>
	/// Set for "xuanren" loads. After GameManges reports its data, Update sends such a load
	/// straight to LoadHome, skipping the InitHero request chain, and then clears the flag.
	/// </summary>
	public static bool isInitGameData = false;
    /// <summary>
    /// Set by LoadLevel so that SetProgress animates the last stretch of the bar while the scene
    /// changes.
    /// </summary>
    private bool isLoadScene = false;

	/// <summary>
	/// Direction for the parameterless Alpha: true fades in, false fades out.
	/// </summary>
	private bool isAdd;

	/// <summary>
	/// True from InitGameData until the frame Update sees GameManges.mInstance.isInitData. While it
	/// is true, SetProgress is not called.
	/// </summary>
	private bool mIsWaitingLoadData;

	// Use this for initialization
    void Start()
    {
        // Clears the world-name list, fades MsgRoot out and starts the panel fade-in. StartShow
        // runs only when that fade-in reaches full alpha.
        WroldChangeScreen.allWorldName.Clear();
		MsgRoot.root.Alpha(false);
		Alpha(true);
	}

	void StartShow(){
		
		if (NavName.Equals("xuanren"))
		{
		}
		
		// IsInitData and isInitGameData both lead to InitGameData, after which Update chooses
		// between LoadHome and the InitHero chain. With neither flag set, no data is loaded and
		// LoadHome runs at once. For example, NavToScene("xuanren", true) sets both flags, so the
		// first branch runs here and Update later takes LoadHome.
		if (IsInitData)
		{
			IsInitData = false;
			InitGameData( );
			sprite[3].spriteName="zhengzaichushihuashuju";
		}
		else if (isInitGameData)
		{
			InitGameData();
		}
		else
		{
			LoadHome();
		}
	}

	/// <summary>
	/// Stores the direction and schedules the fade step Alpha() 0.025 s later.
	/// </summary>
	public void Alpha(bool isAdd) {
		this.isAdd = isAdd;
		Invoke("Alpha", 0.025f);
	}

	/// <summary>
	/// Records the fraction reached by the data chain and the share still left; for example, 0.6
	/// leaves 0.4. SetProgress later fills only that remaining share.
	/// </summary>
	public void setProcessValue(float val) {
		NavLoading.process = val;

		leftProcess = 1 - NavLoading.process;

		if (mSliderProcess != null) mSliderProcess.sliderValue = val;

		if (effectObject != null && sprite[2] != null)
		{
			Vector3 vel = effectObject.localPosition;
			vel.x = sprite[2].transform.localScale.x;
			effectObject.localPosition = vel;
		}
		
		if (processLable != null) 
		{
			// Picks one of three messages by threshold: above 0.7, above 0.4, or otherwise. So
			// 0.72 shows the first message, 0.6 the second and 0.4 the third.
			if (NavLoading.process > 0.7f)
			{
				processLable.text = "初始化场景...";
			}
			else if (NavLoading.process > 0.4f)
			{
				processLable.text = "服务器数据通讯中...";
			}
			else
			{
				processLable.text = "游戏数据初始化中...";
			}
		}
	}

	/// <summary>
	/// One fade step moves alpha by 0.08 per call, every 0.025 s. Fading in from 0 takes 13 steps
	/// (0.96 after twelve, then 1.04 clamped to 1) and then calls StartShow.
	/// </summary>
	public void Alpha() {
		if (isAdd) {
			LoadingPanel[0].alpha+=0.08f;
			LoadingPanel[1].alpha+=0.08f;
			if (LoadingPanel[0].alpha > 1) {
				LoadingPanel[0].alpha = 1;
				LoadingPanel[1].alpha = 1;
			}
			if (LoadingPanel[0].alpha < 1) {
				Invoke("Alpha", 0.025f);
			}else {
				StartShow();
			}
		}else{
			LoadingPanel[0].alpha-=0.08f;
			LoadingPanel[1].alpha-=0.08f;
			if (LoadingPanel[0].alpha < 0) {
				LoadingPanel[0].alpha = 0;
				LoadingPanel[1].alpha = 0;
			}
			// The int cast treats any alpha below 0.01 as zero, so the fade-out stops without
			// needing an exact 0. Nothing runs after it ends.
			if ( ((int)(LoadingPanel[0].alpha * 100)) > 0) {
				Invoke("Alpha", 0.025f);
			}else {
			}
		}
	}

    // Update is called once per frame
    void Update()
    {
		// Waiting for GameManges comes first; the bar is not updated until the data is in.
		if (mIsWaitingLoadData) 
		{
			// Polled every frame. The branch runs once because mIsWaitingLoadData is cleared
			// below.
			if (GameManges.mInstance.isInitData == true ) 
			{
			    if (isInitGameData)
				{
                    LoadHome();
					isInitGameData = false;
				}
				else
				{
					InitHero();
				} 
				mIsWaitingLoadData = false;
			}
		}
		else
		{
	        SetProgress();
		}
    }

    /// <summary>
    /// Registers this instance as LoadDataBase.currPanelBase each time it is enabled.
    /// </summary>
    void OnEnable()
    {
        LoadDataBase.currPanelBase = this;
    }

    /// <summary>
    /// Code 602002 answers both 602001 requests, so the "type" in the sent JSON picks the handler:
    /// 3 for the slave counts and 1 for the friend list. Codes not listed, including any reply to
    /// InitUrl's request, are ignored here after the base call.
    /// </summary>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 300002:
                CallInitHero(data.Json);
                break;
            case 998004:
                CallInitBoards(data.Json);
                break;
            case 403004:
                CallVipTypeToVip(data.Json);
                break;
            case 200002:
                CallInitRole(data.Json);
                break;
            case 900004:
                CallGetGiftType(data.Json);
                break;
            case 701002:
                CallInitJingYing(data.Json);
                break;
            case 602002:
                if (data.SendJson.getInt("type") == 3)
                {
                    CallSlaveCount(data.Json);
                }
                else if (data.SendJson.getInt("type") == 1)
                {
                    CallReloadPlayer(data.Json);
                }
                break;
            case 702002:
                CallInitDuelData(data.Json);
                break;
            case 400002:
                CallInitEquip(data.Json);
                break;
            case 402002:
                CallInitBookHcTime(data.Json);
                break;
            case 200004:
                CallInitHome(data.Json);
                break;
            case 502002:
                CallInitInfinteBattle(data.Json);
                break;
            case 702016:
                CallDuelRanking(data.Json);
                break;
            case 203002:
                CallInitTaskData(data.Json);
                break;
            default:
                break;
        }
    }
	
	//加载界面更新
	private void SetProgress(){
		
		// There are three states. A running async drives the bar; otherwise, after LoadLevel, the
		// remaining share is filled over about 20 frames; otherwise nothing changes.
		if (async != null)
		{
			if (mSliderProcess != null)
			{
				// For example, process 0.95 and async.progress 0.5 give 0.975.
				mSliderProcess.sliderValue = process + async.progress * leftProcess ;
				
				if (effectObject != null && sprite[2] != null)
				{
					Vector3 vel = effectObject.localPosition;
					vel.x = sprite[2].transform.localScale.x;
					effectObject.localPosition = vel;
				}
			}
			
			// The label depends only on process, so it stays fixed while the slider fills.
			if (processLable != null) 
			{
				if (process > 0.7f)
				{
					processLable.text = "初始化场景...";
				}
				else if (process > 0.4f)
				{
					processLable.text = "服务器数据通讯中...";
				}
				else
				{
					processLable.text = "游戏数据初始化中...";
				}
			}
		}
		else if (isLoadScene)
		{
			// dt starts at 1 and drops by 0.05 per frame, so the bar moves from process to about 1
			// in roughly 20 frames. With process 0.95 it shows 0.975 after ten frames.
			if (mSliderProcess != null && dt>0)
			{
				mSliderProcess.sliderValue = process + (1-dt) * leftProcess;
				
				if (effectObject != null && sprite[2] != null)
				{
					Vector3 vel = effectObject.localPosition;
					vel.x = sprite[2].transform.localScale.x;
					
					
					effectObject.localPosition = vel;
				}
				dt -= 0.05f;

			}
			
			if (processLable != null) 
			{
				if (process > 0.7f)
				{
					processLable.text = "初始化场景...";
				}
				else if (process > 0.4f)
				{
					processLable.text = "服务器数据通讯中...";
				}
				else
				{
					processLable.text = "游戏数据初始化中...";
				}
			}
		}
	}

	//第一步加载主界面 且判断是否有数据
	public void LoadHome()
	{
	    // "shanZhuang" needs building data. If none is loaded, InitHome fetches it and its reply
	    // handler calls LoadLevel; the return stops a second scene change from here.
	    if (NavName != null && NavName.Equals("shanZhuang"))
        {
            if (GameData.MyBuilds == null || GameData.MyBuilds.Count == 0)
            {
                InitHome();
                return;
            }
        }
        LoadLevel();
	}
	
	//最后的显示欢迎界面
	public void LoadLevel()
	{
		// isLoadScene is set after the scene change is requested, so SetProgress starts its final
		// fill on the next frame.
		progress=0;
		sprite[3].spriteName="ziyuanjiazaizhong";
		SceneManager.getInstance().changeToScene(NavName, 0);
		isLoadScene = true;
		MsgRoot.root.Alpha(false);
	}

	//得到充值的URL
	public void InitUrl()
	{
		// Sent by InitHero along with the hero request. No case in UpDataPanel handles its reply,
		// so it does not move the chain on.
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 998005);
		LoadDataBase.loadDataBase.SendData(new PayChatUrlGet(json));
		setProcessValue(0.6f);
	}

	//专属部分
	public void InitHero()
	{
		// Starts the request chain. Each step sends one code, and its reply handler sends the
		// next, ending at InitHome and LoadLevel.
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 300001);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		setProcessValue(0.6f);
		//第一个数据
		InitUrl();
	}
	
	public void CallInitHero(EEJson json) {
		
		int rs = json.getInt("rs");
		// Every handler in the chain checks rs == 1, and on any other value the chain stops there
		// and this class never reaches LoadLevel. The infinite-battle, task and home handlers are
		// the exceptions and go on regardless.
		if (rs == 1)
		{
			Debug.Log("CallInitHero:" + json);
			//英雄池
			EEJson heros = null;
			
			// The hero array is replaced only when the key is present. Copy is called on each
			// parsed hero.
			if (json.getValue("heros", out heros) )
            {
                GameData.heros = HeroObject.GetArray(heros);
                for (int i = 0; i < GameData.heros.Length; i++)
                {
                    GameData.heros[i].Copy();
                }
            }
            
            InitBoards();
		}
	}

	//游戏数据
	public void InitGameData()
	{
		// Registers this instance with GameManges before InitData. Update then polls isInitData to
		// know when to continue.
		GameManges.mInstance.ladingScript = this;
		
		GameManges.mInstance.InitData(  );
		mIsWaitingLoadData = true;
	}
	
	//获取公告
    public void InitBoards()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 998003);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        setProcessValue(0.651f);
    }

	public void CallInitBoards(EEJson json)
    {
		int rs = json.getInt("rs");

		if (rs == 1)
        {
            AnnoInfo[] annos = AnnoInfo.GetArray(json, "boards");
            GameData.AnnoInfos = new List<AnnoInfo>( annos );
			InitVipTypeToVip( );
		}
	}
	//商城充值类型：给服务器判断是否为会员
	public void InitVipTypeToVip()
	{
		EEJson vipTypeToVip = EEJsonCreator.createJson();
		vipTypeToVip.setValue ("c", 403003);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(vipTypeToVip));
		setProcessValue(0.72f);
	}
	
	public void CallVipTypeToVip(EEJson json)
	{
		int rs = json.getInt ("rs");
		if (rs == 1) 
		{
			// Each entry must be "key,value" with two integers; for example, "2,5" maps 2 to 5.
			// Entries with any other field count are skipped. A non-numeric field makes int.Parse
			// throw, which ends the chain.
			string[] BuyVips = ToolManager.GetStringArray (json, "buyVips");
			GameData.VipTypeToVip.Clear ();
			for (int i = 0; i < BuyVips.Length; i++) 
			{
				string[] strs = BuyVips[i].Split(',');
				if (strs.Length != 2) 
				{
					continue;
				}
				GameData.VipTypeToVip.Add (int.Parse(strs[0]), int.Parse(strs[1]));
			}
			InitRole();
		}
	}

	public void InitRole()
	{

		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 200001);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		setProcessValue(0.73f);
	}
	
	public void CallInitRole(EEJson json)
    {
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			Role role = new Role();
			EEJson roleEEJson = null;
			// A missing role key leaves GameData.role as it was, yet the later handlers write into
			// GameData.role.
			if (json.getValue("role", out roleEEJson) )
            {
                GameData.role = new Role();
                GameData.role.fromJson(roleEEJson);
                GameData.role.StartTiming();
            }
			Debug.Log("吓一跳");
			GetGiftType();
		}
	}

	//第二波消息 GIFT TYPE
	public void GetGiftType()
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 900003);
		
		//得到在对应时间开的 3精英巅峰赛 5剧情 6 组队 8 竞技场
		json.setValue("types", "3,5,6,8");
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json)); 
		setProcessValue(0.74f);
	}
	
	public void CallGetGiftType(EEJson json)
    {
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			string result = json.getString("result");
			// result holds "type,value" pairs separated by ';'. For example, "3,120;5,0" sets
			// giftTypes["3"] to 120 and giftTypes["5"] to 0. Existing keys are overwritten rather
			// than added, so a repeated load does not throw.
			string[] typeTimeStrs = result.Split(';');
			for (int i = 0; i < typeTimeStrs.Length; i++) 
			{
				string[] typeTimeArray = typeTimeStrs[i].Split(',');
				if (typeTimeArray.Length == 2) 
				{
					//对应判断类型 是否检查
					if (InitGift.giftTypes.ContainsKey(typeTimeArray[0]))
						InitGift.giftTypes[typeTimeArray[0]] = int.Parse(typeTimeArray[1]);
					else
						InitGift.giftTypes.Add(typeTimeArray[0], int.Parse(typeTimeArray[1]));
				}
			}
			InitJingYing();
		}
	}

	//第二波消息 精英挑战
	public void InitJingYing()
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 701001);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		setProcessValue(0.78f);
	}

	public void CallInitJingYing(EEJson json)
    {
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			
			// Any entry whose second field is above 0 marks the role as PVE; entries with fewer
			// than two comma fields are skipped.
			string[] strs = json.getString("result").Split(';');

			foreach (var str in strs) 
            {
				string[] _string = str.Split(',');
				if (_string.Length < 2)
				{
					continue;
				}
				
				// isPVE is only ever set to true here. A role already marked keeps the flag even
				// if every entry is 0.
				if (int.Parse(_string[1]) > 0)
				{
					GameData.role.isPVE = true;
					
				}

			}

			//进行第三波数据场景
			InitSlaveCount();
		}
	}

	//第三波数据
	public void InitSlaveCount()
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 602001);
		json.setValue("type", 3);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		setProcessValue(0.81f);
	}
	
	public void CallSlaveCount(EEJson json)
    {
		int rs = json.getInt("rs");
		if (rs == 1)
		{
            GameData.role.slaveCount = json.getInt("slaveBox");
            GameData.role.sCount = json.getInt("count");

            ReloadPlayer( );
		}
	}

    //好友系统
    public void ReloadPlayer( )
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 602001);
        json.setValue("type", 1);
        // Asks for up to 1000 entries from offset 0 in one request. The reply replaces
        // FriendManager.roleList as a whole.
        json.setValue("start", 0);
        json.setValue("size", 1000);
        //刷新客户端数据
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        setProcessValue(0.85f);
    }

    public void CallReloadPlayer(EEJson json)
    {
		int rs = json.getInt("rs");
		if(rs == 1)
        {
            RolesItem[] roleList = RolesItem.GetArray(json, "rels");
            FriendManager.roleList = new List<RolesItem>(roleList);
            InitDuelData();
        }
    }

    //得到对战信息
    public void InitDuelData()
    {

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 702001);              //得到对战信息
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void CallInitDuelData(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {

            RolesItem[] rolesItem = RolesItem.GetArray(json, "roles"); //得到对战的玩家信息

            GameData.DuelRolesItem = rolesItem;
            //设置对战信息

            string[] strs = json.getString("heros").Split(';');     //对战的英雄局势信息
            // heros is split on ';' and entry i goes to role i. The reply must carry at least as
            // many entries as there are roles, or the index runs past strs and throws.
            for (int i = 0; i < GameData.DuelRolesItem.Length; i++)
            {
                GameData.DuelRolesItem[i].heroList = strs[i];          //对战英雄信息
            }
            GameData.role.roundWin = json.getInt("roundWin");          //连胜场次    //对战界面显示
            GameData.role.winTimes = json.getInt("winTimes");          //对战界面显示

            InitDuelRanking();
        }


    }

    //得到对战排名信息
    public void InitDuelRanking()
    {

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 702015);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    //对战排名信息
    public void CallDuelRanking(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            DuelSystemInfo.type = json.getInt("type");
            DuelSystemInfo.currIntegral = json.getInt("nowScore");
            DuelSystemInfo.currRanking = json.getInt("nowLoc");
            DuelSystemInfo.lastRanking = json.getInt("loc");
            DuelSystemInfo.isHaveReward = json.getInt("getBox") == 1 ? true : false;
            Ranking[] rankingArr = Ranking.GetArray(json, "rankList");
            DuelSystemInfo.Ranking.Clear();

            for (int i = 0; i < rankingArr.Length; i++)
            {
                // Rankings are grouped by type; entries from earlier loads are cleared first.
                if (!DuelSystemInfo.Ranking.ContainsKey(rankingArr[i].type))
                {
                    DuelSystemInfo.Ranking.Add(rankingArr[i].type, new List<Ranking>());
                }
                DuelSystemInfo.Ranking[rankingArr[i].type].Add(rankingArr[i]);
            }
			Debug.Log (DuelSystemInfo.Ranking.Count);
			foreach (var item in DuelSystemInfo.Ranking) {
				Debug.Log (item.Key);
				Debug.Log (item.Value.Count);
			}
			InitEquip( );
        }
    }

	//第三波数据 InitEquip
    public void InitEquip()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 400001);
        json.setValue("loc", 0);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        setProcessValue(0.88f);
    }

    public void CallInitEquip(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            // Each item gets GetDate, then items are split by location: 1 into SSGoods, 2 into
            // BBGoods and 3 into CPGoods. Items with any other location end up in none of these
            // lists.
            Goods[] goodsArr = Goods.GetArray(json, "items");

            List<Goods> goodList = new List<Goods>(goodsArr);
            foreach (Goods g in goodList)
            {
                g.GetDate();
            }
            GameData.SSGoods = goodList.FindAll(delegate (Goods x) { return x.location == 1; });
            GameData.BBGoods = goodList.FindAll(delegate (Goods x) { return x.location == 2; });
            GameData.CPGoods = goodList.FindAll(delegate (Goods x) { return x.location == 3; });

            InitBookHcTime();
        }
        // Runs whether or not rs is 1, but the chain continues only on success.
        setProcessValue(0.92f);

    }



    //第三波数据 InitBookHcTime
    public void InitBookHcTime()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 402001);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void CallInitBookHcTime(EEJson json)
    {
        int rs = json.getInt("rs");//1表示成功
        if (rs == 1)
        {
            //剩余时间 
            BookItem[] bookList = BookItem.GetArray(json, "books");
            for (int i = 0; i < bookList.Length; i++)
            {
                // Only books with a positive state or remaining seconds get a timer entry.
                if (bookList[i].state > 0 || bookList[i].second > 0)
                {
                    GameData.role.AddBookHcTime(bookList[i].bookId, bookList[i].second);
                }

            }
            GameData.role.cjgBhTime = json.getInt("proEnd");

            InitInfinteBattle();
        }
    }

    //无尽战场 
    public void InitInfinteBattle()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 502001);

        //得到数据 
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void CallInitInfinteBattle(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            //当前挑战次数
            InfiniteBattleManager.currBattleCount = json.getInt("nowTower");
            //是否还可以挑战
            InfiniteBattleManager.isCanBattle = json.getInt("canAct") > 0 ? true : false;
            //当前抽取的邪神精华
            InfiniteBattleManager.currBattleHoul = json.getInt("towerSoul");
            //总的邪神精华
            InfiniteBattleManager.allBattleHoul = json.getInt("allTowerSoul");

            int att;
            // The three tower stats are optional. An absent key leaves the previous
            // InfiniteBattleManager value in place.
            if (json.getValue("towerAtt", out att))
            {
                InfiniteBattleManager.att = att;
            }

            int def;
            if (json.getValue("towerDef", out def))
            {
                InfiniteBattleManager.def = def;
            }

            int hp;
            if (json.getValue("towerHp", out hp))
            {
                InfiniteBattleManager.hp = hp;
            }

            string prop = json.getString("towerProp");
            // A non-empty towerProp needs at least three comma fields; IBProp is cleared before
            // the new entries are added.
            if (prop.Length > 0)
            {
                //正邪系统 随机增益BUFF
                string[] towerProp = prop.Split(',');
                ZhengXieContentInfo.IBProp.Clear();
                for (int i = 0; i < 3; i++)
                {
                    ZhengXieContentInfo.IBProp.Add(new InfiniteBattleProp(towerProp[i]));
                }
            }
        }
        // This call sits outside the rs check, so the chain moves to the task request even when
        // this reply fails.
        InitTaskData();
    }

    //任务系统
    public void InitTaskData()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 203001);
        json.setValue("type", 0);
        //发送协议给服务器去读取数据
        LoadDataBase.loadDataBase.SendData(new TaskInfo(json, 0));

    }
    public void CallInitTaskData(EEJson json)
    {
        // The reply's content is not read; it only moves the chain on to InitHome.
        InitHome();
    }

    //消息头
    public void InitHome() {
        EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 200003);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json)); 
		setProcessValue(0.95f);
	}
	
	public void CallInitHome(EEJson json)
    {
		//home
		int rs = json.getInt("rs");
		if (rs == 1)
		{
			EEJson home = null;
			json.getValue("home", out home);
			// MyBuilds is rebuilt from scratch, keyed by building type. Two builds with the same
			// Type make Dictionary.Add throw.
			GameData.buildData = BuildLocaData.GetArray(home, "builds");
			GameData.MyBuilds = new Dictionary<BuildingType, BuildLocaData>();
			foreach (BuildLocaData item in GameData.buildData)
			{
				GameData.MyBuilds.Add(item.Type, item);
			}
		}
        //通知逻辑类去加载数据
        HeroWantedSystem.getInstance().sendMsgForSynchronizeData();
        BigMealSystem.getInstance().sendMsgForSynchronizeData();
        LoadLevel();
	}

	//场景跳转 是否初始化数据
	public static void NavToScene(string navName,bool isInitData)
	{
		// There are three routes. A full load through the loading screen happens when data must be
		// initialised or the target is "xuanren". "RenWu" without init swaps UI and changes no
		// scene. Anything else gets a quick scene change with no data reload.
		NavBtn.DestroyCurrPanel();
		LanternManager.CloseLantern();

		if (isInitData || navName.Equals("xuanren"))
        {
			LoadDataBase.ClearCurrPanel();
            if (!navName.Equals("DJSC"))//当是道具商场的时候 不改变场景名称
            {
                NavName = navName;
            }
			IsInitData = isInitData;
			if(navName.Equals("xuanren"))
			{
				MsgRoot.root.Black(true);
				// xuanren loads go through GameManges and then LoadHome, without the request chain
				// (see Update).
				isInitGameData = true;
			}
			else
			{
				MsgRoot.root.Alpha(true);
			}

            //跳场景隐藏掉意外情况窗口
            GameData.HideIdtPanel();

			GameData.CloesLoad();
        }
		else if (navName.Equals("RenWu"))
		{
			ToolManager.OpenPrefabUI(BtnType.JoinFight);
			
			ToolManager.CloseNoUnifiedPrefabUI();
		}
		else
		{
			LoadDataBase.ClearCurrPanel();
			NavToSceneByMiniLoad(navName);
        }
    }
	//跳转场景之 隐藏对应的 emptyPanel
	public static void NavToScene(string navName)
	{
		// Works like the full-load route but keeps the current panel and never sets
		// isInitGameData. StartShow therefore runs InitGameData, and Update goes on to the
		// InitHero chain unless isInitGameData is still set.
		NavName = navName;
		IsInitData = true;
        GameData.HideIdtPanel();
        MsgRoot.root.Alpha(true);

		GameData.CloesLoad();
	}

	//不初始化数据 回到百战
	public static void NoneNavToScene(string navName)
	{
		// Loads the scene directly with Application.LoadLevelAsync, bypassing SceneManager and the
		// loading screen's data steps.
		NavName = navName;
		IsInitData = false;
        GameData.HideIdtPanel();
		Application.LoadLevelAsync(navName);
		GameData.CloesLoad();
	}

	public static void NavToSceneByMiniLoad(string navName)
	{
		LoadDataBase.ClearCurrPanel();
		NavName = navName;
		IsInitData = false;
        GameData.HideIdtPanel();

		SceneManager.getInstance().changeToScene(navName, -1);
		
		GameData.CloesLoad();
	}

}
