/*
 * Persistent hub that lives across scenes and drives the loading-panel fades, press-and-hold tips,
 * a cached server list, a 60-second chat poll and the recharge flow. Start publishes the instance
 * as root, keeps it alive across scene loads and starts polling. Update and LateUpdate then run
 * tips, countdown timers and game-list caching every frame. Requests go through
 * GameData.mainMange.SendSocket, naming a method on this object as the reply handler. After a
 * platform payment, OnPayResult, OnZFBResult and a confirmed OnPayYDResult reach CallPayResult,
 * which queries the balance through PayGetYB until CallPayGetYB succeeds or gives up after two
 * retries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class MsgRoot : ManagerBase 
{
	/// <summary>
	/// Full-screen panel whose alpha Alpha and Black fade; ReLogin keeps it alive when it destroys
	/// the other children of GameData.IdtParent.
	/// </summary>
	public UIPanel LoadingPanel;

	/// <summary>
	/// Set in Start; PayItem reaches this instance through it to start a payment.
	/// </summary>
	public static MsgRoot root;

	/// <summary>
	/// camera sees the tapped widget and tipsCamera draws tipsPanel; Tips maps positions from one
	/// to the other through viewport coordinates.
	/// </summary>
	public UnityEngine.Camera camera;
	
	public UnityEngine.Camera tipsCamera;
	
	public GameObject tipsPanel;
	
  	public static bool IsRun = true;

    /// <summary>
    /// Held while SetBuildsTime counts down MenKeManager.MenKeItemValues; other code that changes
    /// that collection needs this same lock so it is not changed mid-enumeration.
    /// </summary>
    public static object menkeLock = new object();

    /// <summary>
    /// True at startup, so the first LateUpdate loads the server list once and then clears it.
    /// </summary>
    public bool IsGetGameList = true;

    public bool IsLoginChatServer = true;

    private int panelId = 1;

    /// <summary>
    /// While true, Tips returns at once; PromptDialogBoxManager sets it false for pay and yuanbao
    /// prompts.
    /// </summary>
    public static bool isTips = true;

    /// <summary>
    /// Hold time left before a tip may show; it starts at 0, so the very first press shows at once,
    /// and it is reset to GameData.TipsDelayTime on release.
    /// </summary>
    private float delayTime = 0;

    public Rect conRect = new Rect(200, 200, 110, 200);

    /// <summary>
    /// Raw server-list JSON, read from the cache file in LateUpdate and written back there when
    /// isSaveGameList is raised.
    /// </summary>
    public static string saveGameListStr;

    /// <summary>
    /// One-shot request to write saveGameListStr to the cache; LateUpdate clears it before writing.
    /// </summary>
    public static bool isSaveGameList = false;
	
	// Use this for initialization
	void Start () 
	{
		gameObject.name = "MsgRoot";
		
		// SaveText and DelText use this path, so they need Start to have run first.
		path = Application.persistentDataPath + "/YDOrder.text";
	
		// Survives scene loads, so root, the polling timer and these handlers stay valid after
		// ReLogin loads Login1.
		DontDestroyOnLoad(gameObject);
		
		root = this;

        // First chat poll comes after 60 seconds, then one every 60 seconds.
        float delayf = 60f;
        InvokeRepeating("Polling", delayf, delayf);

        // Sent on each start until the server has acknowledged it once; see CallSendMachineId.
        sendMachineId(); 
	}

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100216"],new EventHandler(Quit));
        }
		
		Tips();
					
		// Runs every frame so cooldowns, resource timers and server time advance by real elapsed
		// time.
		SetBuildsTime();
    }
	
	/// <summary>
	/// While the primary button is held and the hold delay has run out, the widget under UICamera's
	/// last hit shows its tip if one of its components implements ITipsBase. Releasing the button
	/// hides the tip and restarts the delay.
	/// </summary>
	void Tips()
	{
		if (isTips)
		{
			return;
		}
		
    	if (Input.GetMouseButton(0))
		{
			// Example: with TipsDelayTime 0.5, a new press must be held for about 0.5 s of frames
			// before the hit check below runs.
			delayTime -= Time.deltaTime;
			if (delayTime > 0)
			{
				return;
			}
			
			if (UICamera.lastHit.collider == null || UICamera.lastHit.collider.gameObject == null)
			{
				return;
			}
			
			Debug.Log(UICamera.lastHit.collider.gameObject.name);
			
			object[] objs = UICamera.lastHit.collider.gameObject.GetComponents(typeof(Component));
			
			bool b = false;
			
			// Only the first ITipsBase component found shows a tip; b blocks the rest.
			for (int i = 0; i < objs.Length; ++i)
			{
				if (objs[i] is ITipsBase && !b)
				{
					b = true;
					
					// Going through viewport space places the tip at the same screen spot under
					// tipsCamera, whatever the two cameras' projections are.
					Vector3 v3 = camera.WorldToViewportPoint(UICamera.lastHit.collider.gameObject.transform.position);
					
					v3 = tipsCamera.ViewportToWorldPoint(v3);

					(objs[i] as ITipsBase).ShowTips(v3, tipsPanel);
				}
			}
			
			// Nothing under the pointer offers a tip, so any open tip is hidden.
			if (!b)
			{
				TipsBase.Hide();
			}
		}
		
		if (Input.GetMouseButtonUp(0))  
		{
			delayTime = GameData.TipsDelayTime;
			TipsBase.Hide();
		}
	}
	
	void LateUpdate()
	{
		// Runs once. The list comes from the cache file when it was saved in the current hour of
		// the current day, and from the server otherwise.
		if (IsGetGameList)
        {
            IsGetGameList = false;

            int nHour = PlayerPrefs.GetInt("GameListHour", -1);
            int nDay = PlayerPrefs.GetInt("GameListDay", -1);

            // Example: saved at 14:20 on the 3rd, the cache is used until 15:00 that day; a stored
            // -1 means nothing was saved yet.
            if (nHour == -1 || nDay == -1 || nHour != DateTime.Now.Hour || nDay != DateTime.Now.Day)
            {
                EEJson json = EEJsonCreator.createJson();
                json.setValue("c", 602999);
                GameData.mainMange.SendSocket(json, this, "CallGetGameList", httpType.gameList);
            }
            else
            {
                // Even with a fresh timestamp, a missing cache file falls back to a server
                // request.
                FileInfo txtFile = new FileInfo(UnityDevice.getSDCardPath() + "/WXQY/sl.s");

                if (txtFile.Exists)
                {
                    StreamReader Stream = txtFile.OpenText();                                      
                    saveGameListStr = Stream.ReadToEnd();
                    Stream.Close();
                    Stream.Dispose();

                    EEJson json = EEJsonCreator.parse(saveGameListStr);
                    ServerData.intServerList(json);
                }
                else
                {
                    EEJson json = EEJsonCreator.createJson();
                    json.setValue("c", 602999);
                    GameData.mainMange.SendSocket(json, this, "CallGetGameList", httpType.gameList);
                }
            }
        }
        
        // Other code fills saveGameListStr and raises this flag; the hour and day stamped here are
        // what the check above compares.
        if (isSaveGameList)
        {
            isSaveGameList = false;

            PlayerPrefs.SetInt("GameListHour", DateTime.Now.Hour);
            PlayerPrefs.SetInt("GameListDay", DateTime.Now.Day);
            FileInfo txtFile = new FileInfo(UnityDevice.getSDCardPath() + "/WXQY/sl.s");
            // Create truncates or makes the file, so the cache holds only the latest list.
            StreamWriter Stream = new StreamWriter(txtFile.Create());
            Stream.Write(saveGameListStr);
            Stream.Close();
            Stream.Dispose();
        }
	}

    /// <summary>
    /// PlayerPrefs machineId stays -1 until CallSendMachineId sees a success, so the id is resent
    /// on each start until then. With no MainMange in the scene, nothing is sent.
    /// </summary>
    public void sendMachineId()
    {
        int machineId = PlayerPrefs.GetInt("machineId", -1);
        if (machineId != -1)
        {
            return;
        }

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 900887);
        json.setValue("machineId", SystemInfo.deviceUniqueIdentifier);
        MainMange mainMange = FindObjectOfType(typeof(MainMange)) as MainMange;
        if (mainMange)
        {
            mainMange.SendSocket(json, this, "CallSendMachineId", httpType.machineId);
            Debug.Log("发送机器码!!!!");
        }
    }

    public void CallSendMachineId(EEJson json)
    {
        // Only rs 1 marks the id as sent; any other reply leaves it to be sent again on the next
        // start.
        int n = json.getInt("rs");

        if (n == 1)
        {
            Debug.Log("成功发送机器码!!!!");
            PlayerPrefs.SetInt("machineId", 1);
        }
    }

	public void CallGetGameList(EEJson json)
	{}

    public void Quit(object sender,EventArgs e)
    {
        SDKInterface.getInstance().onGameExit();
    }

    bool isAdd;

    /// <summary>
    /// Stores the direction for the parameterless Alpha, since Invoke calls by name without
    /// arguments, and starts the fade after 0.025 s.
    /// </summary>
    public void Alpha(bool isAdd)
    {
        this.isAdd = isAdd;

        Invoke("Alpha", 0.025f);
    }

    /// <summary>
    /// One fade step, moving alpha by 0.08 every 0.03 s. Fading in from 0 reaches 0.96 after 12
    /// steps, and the 13th clamps to 1 and loads NavLoading for battle. Fading out from 1 stops
    /// after about 13 steps.
    /// </summary>
    public void Alpha()
    {
        if (isAdd)
        {
            LoadingPanel.alpha += 0.08f;
            if (LoadingPanel.alpha > 1)
            {
                LoadingPanel.alpha = 1;
            }
            if (LoadingPanel.alpha < 1)
            {
                Invoke("Alpha", 0.03f);
            }
            else
            {
                SceneManager.getInstance().changeToScene("NavLoading",NavLoadingType.BATTLE);
            }
        }
        else
        {
            LoadingPanel.alpha -= 0.08f;
            if (LoadingPanel.alpha < 0)
            {
                LoadingPanel.alpha = 0;
            }
            // The int cast ends the fade as soon as alpha is below 0.01, even if float error
            // leaves a tiny positive value.
            if ((int)(LoadingPanel.alpha * 100) > 0)
            {
                Invoke("Alpha", 0.03f);
            }
        }
    }

    /// <summary>
    /// Tints the panel's texture black and fades it out from full alpha, then switches to
    /// NavLoading after one second whether or not the fade has ended.
    /// </summary>
    public void Black(bool isBlack)
    {
        if (LoadingPanel != null)
        {
            UITexture uit = LoadingPanel.GetComponentInChildren<UITexture>();

            if (uit)
            {
                uit.color = Color.black;
            }
        }
        Alpha(false);

        Invoke("delayload", 1);

        // Set after Alpha(false) because that call only schedules the first step 0.025 s later, so
        // the fade starts from 1. About 13 steps of 0.03 s finish well before delayload at 1 s.
        LoadingPanel.alpha = 1;
    }

    private void delayload()
    {
        SceneManager.getInstance().changeToScene("NavLoading", NavLoadingType.BATTLE);
    }
    public void OnPayResult()
    {
        CallPayResult();
    }

    /// <summary>
    /// Sends the role id, name and vip level; nothing is sent on Login1 or before a role exists.
    /// </summary>
    public void Polling()
    {
        if (Application.loadedLevelName.Equals("Login1"))
        {
            Debug.Log(Application.loadedLevelName);
            return;
        }

        if (GameData.role == null)
        {
            return;
        }

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 600003);
        json.setValue("id", GameData.role.id);
        json.setValue("name", GameData.role.name);
        json.setValue("vip", GameData.role.vip);

        GameData.mainMange.SendSocket(json, this, "CallPolling",httpType.chat);
    }

    /// <summary>
    /// On rs 1, dispatches the chats from the last array element to the first.
    /// </summary>
    public void CallPolling(EEJson json)
    {
        int n = json.getInt("rs");

        if (n == 1)
        {
            ChatMsgInfo[] infos = ChatMsgInfo.GetArray(json, "chats");

            if (infos.Length > 0)
            {
                for (int i = infos.Length - 1; i >= 0; i--)
                {
                    Debug.Log(infos[ i ].Type);
                    
                    switch (infos[i].Type)
                    {
                        case ChatType.SYSTEM_NOTIFY:
                            LanternManager.ShowLanternManager(infos[i].content);
                            break;
                        case ChatType.WORLD:
                            // World chat skips messages this role sent itself.
                            if (!infos[i].send_id.Equals(GameData.role.id))
                            {
                                ChatManager.AddChatMsg(infos[i]);
                            }
                            break;
                        case ChatType.PERSON:
                            break;
                        case ChatType.GUILD:
                            break;
                        case ChatType.EMAIL:
                            MailSystem.getInstance().onChatMail(infos[ i ].email);
                            break;
                        case ChatType.RECHARGE:
                            break;
                        case ChatType.UPDATE:
                            // Opens the update popup only for non-empty content that differs from
                            // the loaded patch version, only when message 100017 exists, and only
                            // when no GlobalBigPopWinManager is already up.
                            if (infos[ i ].content != null && infos[ i ].content.Length > 0 && !GamePatchLoadSystem.sVersion.Equals(infos[i].content) && GameData.MsgData.ContainsKey("100017") && GlobalBigPopWinManager.manager == null)
                            {
                                ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "GlobalBigPopWin", "GUI/PopPanel/prefab/GlobalBigPopWin", creatUpdatePanel);
                            }
                            break;
                        case ChatType.SYSTEM_NOTE:
                            ChatManager.AddChatMsg(infos[i]);
                            break;
                        case ChatType.SYSTEM_MSG:
                            ChatManager.AddChatMsg(infos[i]);
                            break;
                        case ChatType.SYSTEM_ACTIVITY: //系统公告(息卡，召侍令。)
                            ChatManager.AddChatMsg(infos[i]);
                            break;
                        default: 
                            break;
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// A null resObj means the pop panel resource failed to load, and nothing is shown. The window
    /// itself is instantiated from Resources, and confirming it calls ReLogin.
    /// </summary>
    public void creatUpdatePanel(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj != null)
        {
            GameObject creat = Instantiate(Resources.Load("GUI/tools/UpdatePopWin") as GameObject) as GameObject;
            creat.transform.parent = GameData.IdtParent.transform;
            creat.transform.localScale = Vector3.one;
            creat.transform.localPosition = Vector3.zero;

            GameData.ShowMsgPanel(creat);

            GlobalBigPopWinManager gdm = creat.GetComponent<GlobalBigPopWinManager>();
            
            gdm.Show(GameData.MsgData["100017"], new EventHandler(ReLogin));
        }
    }

    /// <summary>
    /// Returns to Login1: clears loaded resources, force-closes the listed systems and UI roots,
    /// then destroys every IdtParent child except LoadingPanel.
    /// </summary>
    public void ReLogin(object sender, EventArgs e)
    {
        if (Application.loadedLevelName.Equals("Login1"))
        {
            Debug.Log(Application.loadedLevelName);
            return;
        }

        ResManager.instance.clear();
        BattleResultSystem.getInstance().close(true);
        MailSystem.getInstance().close(true);
        GamePayNoteSystem.getInstance().close(true);
        GameSettingSystem.getInstance().close(true);
        StageChooseSystem.getInstance().close(true);
        RoleItemSystem.getInstance().close(true);
        MeltingSystem.getInstance().close(true);
        WorkshopSystem.getInstance().close(true);

        EEUIRoot.clear();
        GameData.HideIdtPanel();

        int nCount = GameData.IdtParent.transform.GetChildCount();
        // Destroy takes effect at the end of the frame, so the child count and indexes stay stable
        // during this loop.
        for (int i = 0; i < nCount; i++)
        {
            Transform child = GameData.IdtParent.transform.GetChild(i);

            if (child.gameObject != LoadingPanel.gameObject)
            {
                Destroy(child.gameObject);
            }
        }
        Application.LoadLevel("Login1");
    }

    /// <summary>
    /// Matches replies by the c value of the sent JSON; only 200007, the value PayGetYB sends, is
    /// handled.
    /// </summary>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);

        int n = data.SendJson.getInt("c");
        switch (n)
        {
            case 200007:
                CallPayGetYB(data.Json);
                break;
        }
    }

    public void PayGetYB()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 200007);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json) { isReloadMsgRoot = true });
    }

    /// <summary>
    /// On rs 1, copies balance, vip and vip points into the role, refreshes the main UI and any
    /// open PayManager, and cancels pending PayPolling invokes. Otherwise time counts the retries:
    /// the first failure moves 0 to 3 and asks again, the second moves 3 to 6 and asks again, and
    /// the third resets to 0 and shows the timeout.
    /// </summary>
    public void CallPayGetYB(EEJson json)
    {
        int n = json.getInt("rs");

        if (n == 1)
        {
            GameData.role.yb = json.getInt("point");
            GameData.role.pointAdd = json.getInt("countAdd");
            GameData.role.vip = json.getInt("vip");
            GameData.role.vipPoint = json.getInt("vipPoint");

            MainUI.updateData = true;
            waitingPanelLoad.CloseWaitingPanel();
            CancelInvoke("PayPolling");
            if (LoadDataBase.profilerPanel != null)
            {
                PayManager payManager = LoadDataBase.profilerPanel as PayManager;
                if (payManager != null)
                {
                    payManager.OnEnable();
                }
            }
        }
        else
        {
            if (time == 0)
            {
                time = 3;
                PayPolling();
            }
            else if (time == 3)
            {
                time = 6;
                PayPolling();
            }
            else if (time == 6)
            {
                time = 0;
                CloseWaiting1();
            }            
        }
    }

    /// <summary>
    /// Retry stage used by CallPayGetYB: 0, 3 or 6.
    /// </summary>
    private int time = 0;

    private float currRealtimeSinceStartup = 0f;

    /// <summary>
    /// Uses realtimeSinceStartup, which Time.timeScale does not affect, so slowed or paused game
    /// time does not stop these timers.
    /// </summary>
    public void SetBuildsTime()
    {
        float delta_time = Time.realtimeSinceStartup - currRealtimeSinceStartup;
        currRealtimeSinceStartup = Time.realtimeSinceStartup;

        if (GameData.MyBuilds != null)
        {
            foreach (var vBuildsk in GameData.MyBuilds)
            {
                if (vBuildsk.Value != null)
                {
                    if (vBuildsk.Value.reapCdEnd > 0)
                    {
                        // Build cooldowns count in milliseconds: a 0.02 s frame removes 20.
                        vBuildsk.Value.reapCdEnd_Float -= delta_time * 1000;
                    }

                    if (vBuildsk.Value.reapCdEnd < 0)
                    {
                        vBuildsk.Value.reapCdEnd = 0;
                    }

                    if (vBuildsk.Value.cdEnd > 0)
                    {
                        vBuildsk.Value.cdEnd_Float -= delta_time * 1000;
                    }

                    if (vBuildsk.Value.cdEnd < 0)
                    {
                        vBuildsk.Value.cdEnd = 0;
                    }
                }
            }
        }

        lock (menkeLock)
        {
            foreach (var vI in MenKeManager.MenKeItemValues)
            {
                if (vI.Value != null)
                {
                    // Resource timers count in seconds; once the whole-second value is 1 or less,
                    // the float is zeroed instead of counting further.
                    if (vI.Value.GoldTime > 1)
                    {
                        vI.Value.GoldTimeFloat -= delta_time;
                    }
                    else if (vI.Value.GoldTime <= 1)
                    {
                        vI.Value.GoldTimeFloat = 0f;
                    }

                    if (vI.Value.PrestigeTime > 1)
                    {
                        vI.Value.PrestigeTimeFloat -= delta_time;
                    }
                    else if (vI.Value.PrestigeTime <= 1)
                    {
                        vI.Value.PrestigeTimeFloat = 0f;
                    }

                    if (vI.Value.StoneTime > 1)
                    {
                        vI.Value.StoneTimeFloat -= delta_time;
                    }
                    else if (vI.Value.StoneTime <= 1)
                    {
                        vI.Value.StoneTimeFloat = 0f;
                    }
                }
            }
        }

        // Once known, server time advances locally so it keeps moving between server updates.
        if (Role.ServerTime != null)
        {
            Role.ServerTime = Role.ServerTime.Value.AddSeconds(delta_time);

            if (GameData.role != null)
            {
                // UI refresh flags are raised only when the equipment state actually changes.
                if (ToolManager.CanEquipment != ToolManager.IsEquipment())
                {
                    ToolManager.CanEquipment = ToolManager.IsEquipment();

                    MainUI.updateData = true;
                    GuanKaUIInfo.needUpdateUI = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Creates a recharge order and opens the SDK pay panel. serverId is parsed from the current
    /// server's group, so a non-numeric group throws before anything is sent.
    /// </summary>
    public void Pay(int point, int channel)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 900002);
        json.setValue("channel", channel);
        json.setValue("count", point);
        json.setValue("userId", GameData.role.id);
        json.setValue("roleName", GameData.role.name);
        json.setValue("accountId", GameData.role.aid);
        json.setValue("serverId", int.Parse(ServerData.sCurServerData.group));
        json.setValue("mobileModel", UnityDevice.getPhoneModel());

        GameData.mainMange.SendSocket(json, this, "CallPay", httpType.pay);
        
        SDKPayManager.getInstance().open();
    }

    /// <summary>
    /// With rs 1 and a tradeInfo of at least two comma parts, stores the order id, the amount and
    /// an optional goods id, then starts the SDK payment. Example: "A1,6.00,g2" gives order A1,
    /// amount 6 and goods g2. A missing or short tradeInfo reports error 1. A reply without rs
    /// shows its msg or a generic failure.
    /// </summary>
    public void CallPay(EEJson json)
    {
        Debug.Log("从充值服务器取回的订单:" + json);
        
        if (json.hasKey("rs"))
        {
            int rs = json.getInt("rs");
            
            if (rs == 1)
            {
                string tradeInfo = string.Empty;
                
                if (json.hasKey("tradeInfo"))
                {
                    tradeInfo = json.getString("tradeInfo");
                    string[] values = tradeInfo.Split(new char[] { ',' });
                    
                    if (values != null && values.Length > 1)
                    {
                        SDKPayManager.sPayServerOrderId = values[0];
                        SDKPayManager.sPayCount = float.Parse(values[1]);

                        if (values.Length > 2)
                        {
                            SDKPayManager.sGoodsId = values[2];
                        }
                    
                        SDKPayManager.getInstance().SDKPay();
                        SDKPayManager.getInstance().close(true);
                        return;
                    }
                }
                SDKPayManager.getInstance().onPayError(rs);
            }
        }
        else if (json.hasKey("msg"))
        {
            sysMessageBox.MessageBox(json.getString("msg"),sysMessageBox.BoxStyle._Button_OK_, null, null);
        }
        else {
            sysMessageBox.MessageBox("充值失败!!!", sysMessageBox.BoxStyle._Button_OK_, null, null);
        }
    }
    
    /// <summary>
    /// Reports the SDK trade id together with the server order id.
    /// </summary>
    public void putSDKPayResultToServer()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 900002);
        json.setValue("tradeId", SDKPayManager.sSDKPayOrderId);
        json.setValue("orderId", SDKPayManager.sPayServerOrderId);
        GameData.mainMange.SendSocket(json, this, "onPutSDKPayResultToServer", httpType.payResult);
    }

    public void onPutSDKPayResultToServer(EEJson json)
    {
        if (json.hasKey("rs"))
        {
            int rs = json.getInt("rs");
            
            // On success, shows the waiting panel and has SDKPayManager check the result; any
            // other rs goes to onPayError.
            if (rs == 1)
            {   
                waitingPanelLoad.ShowWaitingPanel(GameData.IdtParent.transform);
                SDKPayManager.getInstance().checkResult(-1f);
            }
            else
            {
                SDKPayManager.getInstance().onPayError(rs);
            }
        }
    }

    public void OnZFBResult(string result)
    {
        CallPayResult();
    }

    public static string YDOrderId;

    /// <summary>
    /// Example: orderID T9 with YDOrderId O5 gives orderId=O5&amp;tradeId=T9, since {1} is
    /// YDOrderId. Emptying YDOrderId stops a repeated callback from sending again. The record also
    /// goes to the order file until the server confirms it.
    /// </summary>
    public void OnPayYDResult(string orderID)
    {
        Debug.Log("java 回调 orderId:" + orderID);

        saveTxt = string.Format("orderId={1}&tradeId={0}", orderID, YDOrderId);

        if (orderID.Length > 0 && YDOrderId.Length > 0)
        {
            YDOrderId = string.Empty;
            GameData.mainMange.SendSocketHttp(this.saveTxt, this, "CallOnPayYDResult");
            SaveText(saveTxt);
        }
    }

    /// <summary>
    /// A reply of 1 starts the balance check and removes this record from the file; any other
    /// number shows the failure notice. Non-numeric text makes int.Parse throw.
    /// </summary>
    public void CallOnPayYDResult(string result)
    {
        Debug.Log("result:" + result);

        if (int.Parse(result) == 1)
        {
            CallPayResult();
            DelText(saveTxt);
        }
        else
        {
            CloseWaiting();
        }
    }

    /// <summary>
    /// Last record built by OnPayYDResult; CallOnPayYDResult deletes exactly this one.
    /// </summary>
    private string saveTxt = string.Empty;

    private string path = string.Empty;

    /// <summary>
    /// Adds a ';' and txt to the end of the existing contents, then rewrites the whole file.
    /// </summary>
    public void SaveText(string txt)
    {
        string texts = string.Empty;

        FileInfo txtFile = new FileInfo(path);

        if (File.Exists(path))
        {
            using (StreamReader Stream = txtFile.OpenText())
            {
                texts = Stream.ReadToEnd() + ";" + txt;
            }
            File.Delete(path);
        }

        Debug.Log(texts);

        using (StreamWriter Stream = txtFile.CreateText())
        {
            Stream.Write(texts);
        }
    }

    /// <summary>
    /// Removes every ';'+txt occurrence, which is the form SaveText appends, then rewrites the
    /// file.
    /// </summary>
    public void DelText(string txt)
    {
        string texts = string.Empty;

        FileInfo txtFile = new FileInfo(path);

        if (File.Exists(path))
        {
            using (StreamReader Stream = txtFile.OpenText())
            {
                texts = Stream.ReadToEnd().Replace(";" + txt, string.Empty);
            }
            File.Delete(path);
        }

        Debug.Log(texts);

        using (StreamWriter Stream = txtFile.CreateText())
        {
            Stream.Write(texts);
        }
    }

    /// <summary>
    /// Channels allowed for the tier chosen in PayItem.Pay; the list is rebuilt on each choice.
    /// </summary>
    public static List<payType> payTypes = new List<payType>();

    public void SetPayType(string isPay)
    {
        // "1" sets isPay; any other number clears it.
        MsgRoot.isPay = int.Parse(isPay) == 1;
    }
    
    public static bool isSucceed = false;
    
    public static bool isSendPay = false;
    
    public static bool isPay = false;

    /// <summary>
    /// Tier chosen by PayItem; PayBtn then writes the chosen channel into it.
    /// </summary>
    public static PayInfo currPayInfo;

    public static bool IsShowPayPanel = false;

    /// <summary>
    /// Shows the waiting panel and sends the first balance query.
    /// </summary>
    public void CallPayResult()
    {
        waitingPanelLoad.ShowWaitingPanel(GameData.IdtParent.transform);
        PayPolling();
    }

    public void PayPolling()
    {
        PayGetYB();
    }

    /// <summary>
    /// Runs when the order confirmation is not 1: closes the waiting panel and shows the
    /// failed-return notice.
    /// </summary>
    public void CloseWaiting()
    {
        waitingPanelLoad.CloseWaitingPanel();
        CancelInvoke(string.Empty);
        GameData.ShowGlobalSmallTopWinManager(new MsgItem() { value = string.Format("充值结果：{0}", "返回失败") }, string.Empty);
    }
    
    /// <summary>
    /// Shown after the third failed balance query, with the timeout notice.
    /// </summary>
    public void CloseWaiting1()
    {
        waitingPanelLoad.CloseWaitingPanel();
        GameData.ShowGlobalSmallTopWinManager(new MsgItem() { value = string.Format("充值结果：{0}", "超时失败") }, string.Empty);
    }
}
