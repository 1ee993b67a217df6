/*
 * HTTPNano is a scene-persistent component that hands outgoing JSON to webClient per channel and
 * runs the reconnection and chat-login flows through socket calls whose replies come back to
 * methods named by string. HttpManager keeps per-channel (httpType) state that every HttpClient
 * shares: queued clients, request headers with any captured Cookie, the stored cookie text and a
 * run flag, plus one Keys list of message ids awaiting replies. An HttpClient queues itself on its
 * channel in SetJson, and its Send coroutine posts the JSON with "mid" set to its key. On the
 * reply, Send clears the queue, stores the cookie and passes the data to space.Allot, or starts
 * reconnection when rs is -99. JYHttpClient is a WebClient with a cookie container and a timeout,
 * offering blocking POST, GET and file downloads that report failures through an out message.
 */
using UnityEngine;
using System.Collections;

using System.Net;
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Messages go out through webClient; reconnect and chat login go through
/// GameData.mainMange.SendSocket, whose replies arrive at CallReconnection or CallLoginChat, passed
/// by name.
/// </summary>
public class HTTPNano:MonoBehaviour
{
    private WWW         www;
	private string returnText ;

	public JYWebClient webClient ;
	//Http头部信息（例如：SessionID）
	public Hashtable headers = new Hashtable();
	public String wwwHeadContent;
	public string json ;
	//用于表示是那个服务器。在灾后处理时使用
	public int ServerId=0;
	//异步活动相关的主脚本
	public SpaceTowy space;
	public HttpManager httpManager ;

	public string msgTemp = string.Empty ;



	public static bool CL = false ;
	// Use this for initialization
	void Start () {
		// Keeps this object, and the reconnection state held in its fields, alive across scene
		// loads.
		DontDestroyOnLoad(this.gameObject) ;
		// Each Start creates a new ToolManager instance whose ProcessExceptionReport receives
		// Unity log messages.
		Application.RegisterLogCallback(new Application.LogCallback(new ToolManager().ProcessExceptionReport)) ;
	}
	

	// Update is called once per frame
	void Update () {

	}

    public string Send(string json)
    {
        // With no channel given, the game channel is used.
        return Send(json, httpType.game);
    }
    /// <summary>
    /// 发送数据
    /// </summary>
    public string Send(string json,httpType type)
    {

        // No reply is read here: the method always returns an empty string.
        webClient.SendMessage(type, json);
        return string.Empty;
    }

    public void SendPayData(string data)
    {
        // Payment data always goes on the payYD channel.
        webClient.SendMessage(httpType.payYD, data);
    }

    public void StartSend()
    {

    }

    private string payData ;
	//该方法被SpaceTowy重连时调用
	public  void Reconnection()
	{
        // CLJson and CLType are set by HttpClient.Send when a game request fails with a network
        // error; this replays that request once through the manager and clears it, so a second
        // call does nothing.
        if (CLJson != null)
        {
            httpManager.GetHttpClient(CLJson.ToJson(), CLType);
            CLJson = null;
        }
	}


	/// <summary>
	/// 重连方法
	/// </summary>
	/// <param name="json">Json.</param>
	public void Reconnection(string json)
	{
        // loginJson must be set before this runs; the request to replay is stored first so
        // CallReconnection can send it after the socket login answers.
        Debug.Log(loginJson);
			ReconnectionJson = json ;
			//登录socket，简历连接
			Debug.Log(GameData.mainMange);
            EEJson _json = loginJson;
                _json.setValue("reconnect", "true");
                _json.setValue("sid", SDKInterface.sId);
			// The string names the method that receives the socket reply.
			GameData.mainMange.SendSocket(_json,this,"CallReconnection");
	}

	public  void CallReconnection(EEJson json)
	{
		//socket连接成功
		int rs = json.getInt("rs") ;
		// Only a reply with rs == 1 sends the stored ReconnectionJson again over HTTP, on the game
		// channel.
		if(rs == 1)
		{
			
			Send(ReconnectionJson) ;
		}
	}

	public string ReconnectionJson ;
	public static EEJson loginJson;
	/// <summary>
	/// 聊天登录
	/// </summary>
	public string chatJson ;
	public void LoginChat(string cJson)
	{
		// Does nothing without a role; otherwise stores cJson so CallLoginChat can send it once
		// the chat socket login succeeds.
		if(GameData.role != null)
		{
			chatJson = cJson ;
			EEJson _json = EEJsonCreator.createJson() ;
			_json.setValue("c" , 600005) ;
			_json.setValue("user_id",GameData.role.id) ;
			_json.setValue("user_name",GameData.role.name) ;
			GameData.mainMange.SendSocket (_json,this,"CallLoginChat",httpType.chat) ;
		}
	}

	public void CallLoginChat(EEJson json)
	{
		int rs = json.getInt("rs") ;
		// On rs == 1 the stored chat message goes out on the chat channel; any other rs drops it.
		if(rs == 1)
		{
			Send(chatJson,httpType.chat) ;
		}
	}


	private int count = 0 ;
	//发送时间
	public DateTime _startTime ;
	//发送次数
	private int _sendCount = 0;
	private int _sendChatCount = 0;
	//发送
	public EEJson CLJson ;
	public httpType CLType  ;
}

/// <summary>
/// Per-channel state shared by every HttpClient: each dictionary is keyed by httpType and read by
/// indexer, so each channel must have an entry.
/// </summary>
public class HttpManager
{
    public HTTPNano nano;
    /// <summary>
    /// Message ids awaiting a valid reply, shared by all channels; a game or chat reply whose mid
    /// is not listed here is dropped.
    /// </summary>
    public List<long> Keys;
    public Dictionary<httpType, Hashtable> headers = new Dictionary<httpType, Hashtable>();
    public Dictionary<httpType, string> headContent = new Dictionary<httpType, string>();
    public Dictionary<httpType,List<HttpClient>> useClients ;
    /// <summary>
    /// Nullable flag: Send sets it to null while it handles a valid reply and back to true
    /// afterwards; this code never sets false.
    /// </summary>
    public Dictionary<httpType, bool?> IsRun = new Dictionary<httpType, bool?>();
    public List<string> Jsons;

    /// <summary>
    /// 游戏链接 地址
    /// </summary>
    public static string gameUrl;
    /// <summary>
    /// 聊天链接地址
    /// </summary>
    public static string chatUrl;
    /// <summary>
    /// 支付链接地址
    /// </summary>
    public static string payUrl;
    /// <summary>
    /// 发送服务器list的链接
    /// </summary>
    public static string gameListUrl ="http://203.0.113.33:8080/SwordsmanDomain/serverList";
    /// <summary>
    /// 支付验证地址
    /// </summary>
    public static string payResultUrl;
    /// <summary>
    /// 移动支付地址
    /// </summary>
    public static string payYDUrl;

    public static string sendMachineIdUrl = "http://203.0.113.69:8080/SwordsmanDomain/activateDevice";
    /// <summary>
    /// Each of the seven channels that GetUrl handles gets an entry in every dictionary; an
    /// httpType without one would make the HttpClient indexers throw KeyNotFoundException.
    /// </summary>
    public HttpManager(HTTPNano nano)
    {
        useClients = new Dictionary<httpType, List<HttpClient>>();
        useClients.Add(httpType.chat, new List<HttpClient>());
        useClients.Add(httpType.game, new List<HttpClient>());
        useClients.Add(httpType.pay, new List<HttpClient>());
        useClients.Add(httpType.gameList, new List<HttpClient>());
        useClients.Add(httpType.payYD, new List<HttpClient>());
        useClients.Add(httpType.payResult, new List<HttpClient>());
        useClients.Add(httpType.machineId, new List<HttpClient>());

        this.Keys = new List<long>();
        this.Jsons = new List<string>();
        this.nano = nano;
        this.headers.Add(httpType.game, new Hashtable());
        this.headers.Add(httpType.chat, new Hashtable());
        this.headers.Add(httpType.pay, new Hashtable());
        this.headers.Add(httpType.gameList, new Hashtable());
        this.headers.Add(httpType.payYD, new Hashtable());
        this.headers.Add(httpType.payResult, new Hashtable());
        this.headers.Add(httpType.machineId, new Hashtable());

        this.headContent.Add(httpType.game, null);
        this.headContent.Add(httpType.chat, null);
        this.headContent.Add(httpType.pay, null);
        this.headContent.Add(httpType.gameList, null);
        this.headContent.Add(httpType.payYD, null);
        this.headContent.Add(httpType.payResult, null);
        this.headContent.Add(httpType.machineId, null);

        this.IsRun.Add(httpType.game, true);
        this.IsRun.Add(httpType.chat, true);
        this.IsRun.Add(httpType.gameList, true);
        this.IsRun.Add(httpType.pay, true);
        this.IsRun.Add(httpType.payYD, true);
        this.IsRun.Add(httpType.payResult, true);
        this.IsRun.Add(httpType.machineId, true);

    }
    public void GetHttpClient(string json)
    {
        this.GetHttpClient(json, httpType.game);
    }
    public void GetHttpClient(string json, httpType type)
    {
        // The constructor queues the client for every channel except payYD, which is queued by the
        // SetJson call below.
        HttpClient client = new HttpClient(this, json, type);
		if (type == httpType.payYD)
		{
			client.SetJson(json);
		}

    }

    /// <summary>
    /// Returns null for the game channel when no server is selected and for any type not listed;
    /// the chat, pay, payYD and payResult addresses are static fields that must be assigned first.
    /// </summary>
    public static string GetUrl(httpType type)
    {
        string url = null;
        switch (type)
        {
            case httpType.game:
                if (ServerData.sCurServerData != null)
                {
					url = ServerData.sCurServerData.server ;
                }
                break;
            case httpType.gameList:
                // The server-list address is taken from the SDK.
                url = SDKInterface.getInstance().getServerListUrl();
                break;
            case httpType.chat:
                url = chatUrl;
                break;
            case httpType.pay:
                url = payUrl;
                break;
            case httpType.payYD:
                url = payYDUrl;
                break;
            case httpType.payResult:
                url = payResultUrl;
                break;
            case httpType.machineId:
                url = sendMachineIdUrl;
                break;
        }
        return url;
    }
}

public class HttpClient
{
    /// <summary>
    /// The setter ignores the assigned value and stamps the current DateTime ticks, so "Key = 0"
    /// produces a fresh time-based id.
    /// </summary>
    public long Key
    {
        get { return key;}
        set {
           key =  System.DateTime.Now.Ticks;
        }
    }

    /// <summary>
    /// Shared by all clients queued on one channel at the same time; sent as the message's mid.
    /// </summary>
    private long key;
    public WWW www;
	public bool isRun = true;

    private string _json;

    public string Json
    {
        get { return _json; }
        set { this._json = value; }
    }


    public DateTime time;
    public HttpManager manager;

    public httpType type;
   

    public HttpClient(HttpManager manager)
    {
        this.manager = manager;
    }
   

    /// <summary>
    /// For payYD the caller must call SetJson afterwards to queue the client.
    /// </summary>
    public HttpClient(HttpManager manager,string json,httpType type)
    {
        this.manager = manager;
        this.type = type;
        if (type != httpType.payYD)
        {
            this.SetJson(json);
        }
    }
    /// <summary>
    /// The first client queued on a channel gets a new tick-based key, which is added to
    /// manager.Keys; later clients copy the head client's key. Example: three game sends queued
    /// before any reply all carry the first one's ticks, and the first valid reply removes that key
    /// and clears all three.
    /// </summary>
    public void SetJson(string json)
    {
        this._json = json;

        bool b = true;
        if (manager.useClients[this.type].Count > 0)
        {
            // Writes the field directly, because the Key setter would overwrite the copied value
            // with new ticks.
            key = manager.useClients[this.type][0].Key;
            b = false;
        }
        
        if (b)
        {
            Key = 0;
            manager.Keys.Add(Key);
        }
        // Added even when the key was copied, so the list holds every client awaiting the same
        // reply.
        manager.useClients[this.type].Add(this);
    }

    /// <summary>
    /// Coroutine: posts the form body "message=&lt;json&gt;" with mid set to Key to the channel's
    /// URL, waits for it to finish, then handles the reply according to the channel.
    /// </summary>
    public IEnumerator Send()
    {
        time = DateTime.Now;
		EEJson tempJson = EEJsonCreator.parse (_json);
		// JSON that does not parse is dropped without sending, and the channel's run flag is
		// reset.
		if(tempJson == null)
		{
			manager.useClients[type].Remove(this);
			manager.IsRun[type] = true ;
			yield return 1 ;
			yield break;
		}

		tempJson.setValue("mid",Key.ToString()) ;
		string sendStr = tempJson.ToJson() ;
        Debug.Log("发送数据：" + sendStr);
		if(manager.headers[type].ContainsKey("Cookie"))
		{
			Debug.Log("发送 Cookie") ;
		}else{
			Debug.Log("没有Cookie。。。。。。") ;
		}

        // Added once to the channel's shared header table, so every later request on that channel
        // carries it.
        if (!manager.headers[type].ContainsKey("Accept-Encoding"))
        {
            manager.headers[type].Add("Accept-Encoding", "compress");
        }
        Debug.Log(HttpManager.GetUrl(type));
        // The headers are the shared per-channel Hashtable, so a Cookie captured from an earlier
        // reply is sent here.
        www = new WWW(HttpManager.GetUrl(type), System.Text.Encoding.UTF8.GetBytes("message=" + sendStr), manager.headers[type]);

		Debug.Log("询问数据前处理时间" ) ;
		Debug.Log(DateTime.Now - time) ;

		time = DateTime.Now ;
        // Yielding the WWW lets Unity resume the coroutine once the download has finished.
        while (!this.www.isDone)
        {
            yield return this.www;
        }
		Debug.Log("获取到完整数据处理时间" ) ;
		Debug.Log(DateTime.Now - time) ;
		time = DateTime.Now ;
        // Network error: on the game channel the text for key "99" is shown and this request is
        // stored in nano.CLJson for the parameterless Reconnection to replay; every channel drops
        // this client.
        if (www.error != null)
        {
            Debug.Log(www.error);

			MsgPanelManager.isSendMessage = true ;
            if (type == httpType.game)
            {
                GameData.ShowMsgPanel(GameData.MsgData["99"], string.Empty);
                manager.nano.CLJson = EEJsonCreator.parse(this.Json);
                manager.nano.CLType = type;

            }
            manager.useClients[type].Remove(this);

            isRun = false;
            manager.IsRun[type] = true;
        }
        else if (www.isDone)
        {
			//开始解压之前minidump可能出问题了
			bool isError = false ;
			string error = string.Empty ;
			try{
				// Any exception from reading the body is caught and only logged; an empty body
				// marks this client done and is handled by the empty-body branch further down.
				if(www.bytes.Length == 0)
				{
                    Debug.Log("返回数据为空值");
                    isRun = false;
				}
			}catch(System.Exception e)
			{
				isError = true ;
				error = e.Message ;
			}
			if(isError)
			{
				Debug.Log(error) ;
				// After that exception nothing else happens to this client: it stays in its
				// channel's list.
				yield return 0 ;
			}
            else if (www.bytes.Length > 0)
            {
                // The body is decompressed before use; an empty result only logs an error.
                string uStr = NetMange.UnzipString(www.bytes);

                Debug.Log("返回数据" + uStr);
                if (uStr.Length > 0)
                {
					// The server's cookie is captured only when the channel has no stored cookie
					// text and no Cookie header yet, so at most one is kept per login.
					if(www.responseHeaders.ContainsKey("SET-COOKIE"))
					{
						if(manager.headContent[type] == null || manager.headContent[type] == string.Empty )
						{
							//（在登录时没有ssid就会报错）
							if(!manager.headers[type].ContainsKey("Cookie"))
							{
                                manager.headContent[type] = www.responseHeaders["SET-COOKIE"];
								Debug.Log("收到 Cookie") ;
								manager.headers[type].Add("Cookie",manager.headContent[type]) ;
							}
						}
					}
					// Game and chat replies carry rs and mid: rs == -99 starts reconnection, and
					// any other rs is matched to a request by mid.
					if(type == httpType.game || type == httpType.chat)
					{
                        tempJson = EEJsonCreator.parse(uStr);
						int rs = tempJson.getInt("rs") ;
						if(rs != -99)
						{
							// This client always leaves the queue; only a mid still in Keys is
							// delivered, so later replies for the same key are dropped.
							long _key = tempJson.getLong("mid") ;
							////多线程处理   
							manager.useClients[type].Remove(this);
							isRun = false;
							if(manager.Keys.Contains(_key)){
								Debug.Log("有效数据" + uStr) ;
								manager.Keys.Remove(_key) ;
								manager.IsRun[type] = null ;
								// This counts channels, not clients; the loop then stops and
								// clears only this channel's queue.
								if(manager.useClients.Count > 0)
								{
									//注：在2014-07-06记录 当秒杀时多线程导致的处理不过来，形成短时间卡顿。
									//经过实验将 11w的多线程置位false用了1秒钟。
									//严重影响主机 和Unity的FPS值
                                   for (int i = manager.useClients[type].Count - 1; i >= 0; i--)
                                    {
                                        manager.useClients[type][i].isRun = false;
                                    }
                                    manager.useClients[type].Clear();
								}
								// The flag is back to true before the reply reaches space.Allot.
								manager.IsRun[type] = true ;
								manager.nano.space.Allot(uStr);
								manager.nano.msgTemp = string.Empty ;
							}
						}else{
                            
								// isRun is still true on this path. The channel's cookie text and
								// all its headers are dropped, so the next reply's cookie is
								// captured again.
								if(isRun)
								{
									Debug.Log("开始重连！") ;
									manager.headContent[type] = string.Empty ;
									manager.headers[type].Clear() ;
									// Game channel: unless the head request's c value is 100001,
									// every queued client is stopped and the head request is
									// replayed through nano.Reconnection after a socket re-login.
									if(type == httpType.game && manager.useClients[type].Count > 0)
									{
                                        string rJson =  manager.useClients[type][0].Json;
                                        if (EEJsonCreator.parse(rJson).getInt("c") != 100001)
                                        {
                                            List<HttpClient> clients = manager.useClients[type];
                                            for (int i = 0; i < clients.Count; i++)
                                            {
                                                manager.useClients[type][i].isRun = false;
                                            }
                                            manager.useClients[type].Clear();
                                            manager.IsRun[type] = true;
                                            manager.nano.Reconnection(rJson);
                                        }
									}else if(type == httpType.chat && manager.useClients[type].Count > 0)
									{
                                      
										// Chat channel: the head request goes to LoginChat, which
										// resends it after the chat socket login replies rs == 1.
										string rJson =  manager.useClients[type][0].Json;
										manager.useClients[type].Clear();
										manager.IsRun[type] = true ;									
										manager.nano.LoginChat(rJson) ;
									}
								}
						}
					}
					else if(type == httpType.gameList)
					{
						// The server list is kept in MsgRoot and parsed into ServerData; the
						// channel's run flag is not reset on this path.
						manager.useClients[type].Remove(this);
						tempJson = EEJsonCreator.parse(uStr);
						MsgRoot.isSaveGameList = true ;
						MsgRoot.saveGameListStr = uStr ;
						ServerData.intServerList(tempJson);
					}
                    else if (type == httpType.pay || type == httpType.payResult)
                    {
                        // Pay and payResult replies get c set to 900002 before going to
                        // space.Allot; machineId replies get 900888 below.
                        tempJson = EEJsonCreator.parse(uStr);
                        tempJson.setValue("c", 900002);
                        manager.useClients[type].Clear();
                        manager.IsRun[type] = true;
                        manager.nano.space.Allot(tempJson.ToJson());
                    }
                    else if (type == httpType.machineId)
                    {
                        tempJson = EEJsonCreator.parse(uStr);
                        tempJson.setValue("c", 900888);
                        manager.useClients[type].Clear();
                        manager.IsRun[type] = true;
                        manager.nano.space.Allot(tempJson.ToJson());
                    }
				}
				else 
				{
					Debug.LogError("json is "+_json+"; return is null!") ;
				}
            }
            else if ( www.bytes.Length== 0)
            {
                //*************************************************无返回数据
                if (manager.useClients[type].Count > 0)
                {
                    // Empty body: the head queued request is remembered in nano.ReconnectionJson
                    // and the channel is cleared, and except on pay and payResult that request is
                    // sent again through nano.Send.
                    manager.nano.ReconnectionJson = manager.useClients[type][0].Json;
                }
                manager.IsRun[type] = null ;
                if(manager.useClients.Count > 0)
                {
                    for (int i = manager.useClients[type].Count - 1; i>=0; i--)
                    {
                        manager.useClients[type][i].isRun = false;
                    }
                    manager.useClients[type].Clear();
                }

                manager.IsRun[type] = true;
                if (type != httpType.pay && type != httpType.payResult && manager.nano.ReconnectionJson.Length > 0)
                {
                    manager.nano.Send(manager.nano.ReconnectionJson, type);
                }
            }
			Debug.Log("整体处理时间" ) ;
			Debug.Log(DateTime.Now - time) ;
		}


    }

    /// <summary>
    /// 发送url http请求
    /// </summary>
    /// <returns></returns>
    public IEnumerator SendUrl()
    {
        // GET request: _json is appended directly to the channel's URL.
        www = new WWW(HttpManager.GetUrl(type) + _json);
        while (!this.www.isDone)
        {
            yield return 1;
        }
        if (www.error != null)
        {

            Debug.Log("充值发生错误：" + www.error);
            manager.useClients[type].Clear() ;
            manager.IsRun[type] = true;
            // A failed request is sent again with the same data on the payYD channel.
            manager.nano.SendPayData(this._json);
           
        }
        else if (www.isDone)
        {

            if (www.text.Length > 0)
            {
                Debug.Log(www.text);

                // A non-empty body goes to mainMange.Analyzing; an empty one clears the channel
                // queue and paySendObj.
                GameData.mainMange.Analyzing(www.text);
                
            }
            else {
                manager.useClients[type].Clear();
                GameData.mainMange.paySendObj.Clear() ;
            }
            manager.IsRun[type] = true;
            
            
        }
        yield return www;
    }
}
///沙盒验证http处理类
public class JYHttpClient : WebClient
{
    private bool isJson;
    private bool isUnzipString;//是否压缩
    private bool isSend;//是否发送
    private httpType type;//http类型
    private DataBase dataBase;//数据库
    private CookieContainer cookieContainer; //cookie
    //超时时间
    private int timeOut = 5;


    /// <summary>
    /// Only the httpType constructor sets isSend; the other constructors leave it false.
    /// </summary>
    public JYHttpClient() //带参默认构造函数
    {
        this.cookieContainer = new CookieContainer();
    }

    public JYHttpClient(httpType type) //带参默认构造函数
    {
        this.cookieContainer = new CookieContainer();
        this.type = type;
        this.isSend = true;
    }

    /// <summary>
    /// Uses the given CookieContainer object itself, so clients built from one container share its
    /// cookies.
    /// </summary>
    public JYHttpClient(CookieContainer cookies) //带参默认构造函数
    {
        this.cookieContainer = cookies;
    }

    //isJson属性
    public bool IsJson
    {
        get { return isJson; }
        set { isJson = value; }
    }

    //IsUnzipString属性
    public bool IsUnzipString
    {
        get { return isUnzipString; }
        set { isUnzipString = value; }
    }

    public bool IsSend
    {
        get { return isSend; }
        set { isSend = value; }
    }

    public string SendJson { get; set; }

    public httpType Type
    {
        get { return type; }
        set { type = value; }
    }

    public DataBase DataBase1
    {
        get { return dataBase; }
        set { dataBase = value; }
    }

    /// <summary>
    /// CookieContainer and Cookies both read and write the same field.
    /// </summary>
    public CookieContainer CookieContainer
    {
        get { return cookieContainer; }
        set { cookieContainer = value; }
    }

    //Cookies属性
    public CookieContainer Cookies
    {
        get { return cookieContainer; }
        set { cookieContainer = value; }
    }


    /// <summary>
    /// Every request this client makes gets the cookie container and the timeout; requests that are
    /// not HTTP are returned unchanged.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest request = base.GetWebRequest(address);

        if (request is HttpWebRequest)
        {
            HttpWebRequest http = request as HttpWebRequest;
            http.CookieContainer = cookieContainer;
            // timeOut is in seconds: 5 gives 5000 ms.
            request.Timeout = 1000 * this.timeOut; //Http请求的超时时间
        }

        return request;
    }

    //发送post，stirng类型
    public string PostData(string uriString, string postString, string postStringEncoding, string dataEncoding, out string msg)
    {
        try
        {
            byte[] postData = Encoding.GetEncoding(postStringEncoding).GetBytes(postString);

            base.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            byte[] buffer = base.UploadData(uriString, "POST", postData);
            string dataString = Encoding.GetEncoding(dataEncoding).GetString(buffer);
            //清除空格，但没什么用
            dataString = dataString.Replace("\t", string.Empty);
            dataString = dataString.Replace("\r", string.Empty);
            dataString = dataString.Replace("\n", string.Empty);
            msg = string.Empty;
            return dataString;
        }
        catch (WebException wex)
        {
            msg = wex.Message;
            return string.Empty;
        }
    }

    //发送get，stirng类型
    public string GetSrc(string uriString, string dataEncoding, out string msg)
    {
        try
        {
            byte[] buffer = base.DownloadData(uriString);
            string dataString = Encoding.GetEncoding(dataEncoding).GetString(buffer);
            //清除空格，但没什么用
            dataString = dataString.Replace("\t", string.Empty);
            dataString = dataString.Replace("\r", string.Empty);
            dataString = dataString.Replace("\n", string.Empty);
            msg = string.Empty;
            return dataString;
        }
        catch (WebException wex)
        {
            msg = wex.Message;
            return string.Empty;
        }
    }

    //发送get，存储成文件
    public bool GetFile(string urlString, string fileName, out string msg)
    {
        try
        {
            base.DownloadFile(urlString, fileName);
            msg = string.Empty;
            return true;
        }
        catch (WebException wex)
        {
            msg = wex.Message;
            return false;
        }
    }
}
