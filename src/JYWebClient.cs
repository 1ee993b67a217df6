/*
 * Queues outgoing requests and sends them over HTTP with one request in flight per client, then
 * hands server replies back to game code on the Unity frame. Two paths run side by side. String
 * messages keyed by httpType go through sendList and a per-type JYHttpClient from GetHttpClient.
 * DataBase requests go through SendDataList and the single jyWebClient, and their finished replies
 * pass through ResultList to ExecResult and LoadDataBase.CallBack. Upload-completed handlers only
 * change the queues under lockObj and raise bool flags, which Update reads to schedule resends,
 * show or close the waiting panel and report login errors.
 */
using System.Timers;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Security.Cryptography;

public class JYWebClient : MonoBehaviour
{
    /// <summary>
    /// Appended after c and time in the string GetSign builds, so it enters every MD5 sign without
    /// being sent itself.
    /// </summary>
    private const string MDKEY = "YOUR_SIGN_KEY";
    /// <summary>
    /// Guards sendList, webResult, ResultList and SendDataList, which completion handlers and
    /// Update both change.
    /// </summary>
    public object lockObj = new object();
    /// <summary>
    /// Per-type FIFO of JSON strings waiting to be sent. SendData(httpType) takes the head, and a
    /// failed message is put back at the front.
    /// </summary>
    public Dictionary<httpType, List<string>> sendList = new Dictionary<httpType, List<string>>();
    /// <summary>
    /// Holds one client per httpType, created lazily by GetHttpClient. Reconnection indexes this by
    /// every sendList key, which works because SendMessage creates the client before the list.
    /// </summary>
    public Dictionary<httpType, JYHttpClient> webClients = new Dictionary<httpType, JYHttpClient>();
    /// <summary>
    /// Raw replies handed from webclient_UploadDataCompleted to Update, which runs each one through
    /// Execute.
    /// </summary>
    private List<WebResult> webResult = new List<WebResult>();
    private bool isShowMsgPanel;
    private bool isReconnection;
    private bool isRemoveReconnection;
    private bool isRemoveData = true;
    /// <summary>
    /// Set on rs -600 or -602. Update then shows message 100020 and subscribes ReLogin.
    /// </summary>
    private bool isLinkError;//长时间未登录连接超时处理
    /// <summary>
    /// Set on rs -1007 after both DataBase queues are cleared. Update then shows message 100019.
    /// </summary>
    private bool isLoginError;
    private bool isShowWaitingPanel;
    private bool isCloseWaitingPanel;
    /// <summary>
    /// The single client for the DataBase path. IsSend true means it is idle, and DataBase1 holds
    /// the request in flight.
    /// </summary>
    private JYHttpClient jyWebClient = new JYHttpClient();
    /// <summary>
    /// Completed DataBase requests with their replies, drained by Update in order.
    /// </summary>
    public List<DataBase> ResultList = new List<DataBase>();
    /// <summary>
    /// DataBase requests waiting for jyWebClient. ExecResult and ReSend take the head, while rs
    /// -99, rs -104 and upload errors put requests back at the front.
    /// </summary>
    public List<DataBase> SendDataList = new List<DataBase>();
    /// <summary>
    /// One-second System.Timers timer started with each DataBase upload. With the default AutoReset
    /// it keeps firing on a pool thread until the reply stops it, and each tick raises
    /// isShowWaitingPanel.
    /// </summary>
    private Timer timer = new Timer(1000);
    DataBase lastData;
    bool isReSend = false;

    void Start()
    {
        timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        // Marks the DataBase client idle so the first SendData(DataBase) can send at once.
        jyWebClient.IsSend = true;
        jyWebClient.Headers.Add("Accept-Encoding", "compress");
        jyWebClient.UploadDataCompleted += new UploadDataCompletedEventHandler(jyWebClient_UploadDataCompleted);
    }
    void Update()
    {
        // Pending results are taken out under the lock and run outside it. A result added during
        // the loop waits for the next Update.
        if (webResult.Count > 0)
        {
            WebResult[] results;
            lock (lockObj)
            {
                results = webResult.ToArray();
                webResult.Clear();
            }
            for (int i = 0; i < results.Length; i++)
            {
                Execute(results[i]);
            }
        }
        // ExecReconnection raises this flag. After 5 s, Reconnection resends every idle type whose
        // queue is not empty.
        if (isReconnection)
        {
            isReconnection = false;
            Invoke("Reconnection", 5);
        }
        // Set by Result on a reply with a usable rs; its only effect is to clear isShowMsgPanel.
        if (isRemoveReconnection)
        {
            isRemoveReconnection = false;
            isShowMsgPanel = false;
        }
        // Raised by timer ticks and upload errors. The waiting panel is skipped while a message
        // panel with msg id 99 is shown, and that panel is closed again in the isCloseWaitingPanel
        // branch.
        if (isShowWaitingPanel)
        {
            isShowWaitingPanel = false;
            if (GameData.MsgPanel == null || !GameData.MsgPanel.GetComponent<MsgPanelManager>().msg.id.Equals("99"))
            {
                waitingPanelLoad.ShowWaitingPanel(GameData.IdtParent.transform);
            }
            Invoke("ShowMsgPanel", 5);
        }
        // After an upload error, ReSend runs in 5 s to send the head of SendDataList.
        if (isReSend)
        {
            isReSend = false;
            Invoke("ReSend", 5);
        }
        if (ResultList.Count > 0)
        {
            lock (lockObj)
            {
                // ExecResult takes lockObj again inside this block, which does not deadlock
                // because C# Monitor locks are reentrant on one thread. Each drained result starts
                // the next queued request and then runs its callback.
                if (isRemoveData)
                {
                    isRemoveData = false;

                    while (ResultList.Count > 0)
                    {
                        ExecResult(ResultList[0]);
                        ResultList.RemoveAt(0);
                    }
                    isRemoveData = true;
                }
            }
        }
        if (isCloseWaitingPanel)
        {
            isCloseWaitingPanel = false;
            waitingPanelLoad.CloseWaitingPanel();
            if (GameData.MsgPanel != null)
            {
                MsgPanelManager msgPanel = GameData.MsgPanel.GetComponent<MsgPanelManager>();
                if (msgPanel != null && msgPanel.msg.id.Equals("99"))
                    msgPanel.Close();
            }
        }
        if (isLinkError)
        {
            isLinkError = false;
            // Subscribes ReLogin to the confirm handler of the shown message. ReLogin removes
            // itself, so each raise leads to one relogin.
            GameData.shoppingHandler += new EventHandler(ReLogin);
            GameData.ShowMsgPanel(GameData.MsgData["100020"], "1|0");
        }
        if (isLoginError)
        {
            isLoginError = false;
            GameData.shoppingHandler += new EventHandler(ReLogin);
            GameData.ShowMsgPanel(GameData.MsgData["100019"], "1|0");
        }
    }
    
    public void ReLogin(object sender, EventArgs e)
    {
        // Removal works with a new delegate because delegates compare equal by target and method.
        GameData.shoppingHandler -= new EventHandler(ReLogin);
        MsgRoot.root.ReLogin(null, null);
    }

    public void ShowMsgPanel()
    {
    }

    public void Execute(WebResult result)
    {
        Result(result.httpClient, result.result);
    }

    /// <summary>
    /// Adds one message to the type's queue and starts sending if that type's client is idle;
    /// otherwise the message waits for Reconnection or Result to send it. game messages get a fresh
    /// mid from DateTime.Now.Ticks, the other listed types are queued unchanged, and any other type
    /// queues nothing.
    /// </summary>
    public void SendMessage(httpType type, string msgData)
    {
        // Called before the list is created, so every sendList key has a client in webClients.
        JYHttpClient httpClient = GetHttpClient(type);

        lock (lockObj)
        {
            if (!sendList.ContainsKey(type))
            {
                sendList.Add(type, new List<string>());
            }
        }

        switch (type)
        {
            case httpType.game:
                EEJson eeJson = EEJsonCreator.parse(msgData);
                eeJson.setValue("mid", DateTime.Now.Ticks.ToString());
                lock (lockObj)
                {
                    sendList[type].Add(eeJson.ToJson());
                }
                break;
            case httpType.gameList:
            case httpType.chat:
            case httpType.pay:
            case httpType.payYD:
            case httpType.payResult:
            case httpType.machineId:
                Debug.Log(msgData);
                lock (lockObj)
                {
                    sendList[type].Add(msgData);
                }
                break;
            default:
                break;
        }

        // IsSend is cleared before sending, so a second call in the meantime only queues its
        // message.
        if (httpClient != null && httpClient.IsSend)
        {
            httpClient.IsSend = false;
            SendData(type);
        }
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    public void SendData(httpType type)
    {
        // The head is removed before the URL is known. If GetUrl returns null, the client is
        // marked idle again and the message is not requeued.
        if (sendList[type].Count > 0)
        {
            byte[] arrSend = new byte[1024];
            Debug.Log(sendList[type][0]);
            // SendJson keeps the unsigned string. ExecReconnection and Result requeue this form,
            // so a resend is signed again with a fresh time.
            webClients[type].SendJson = sendList[type][0];
            Debug.Log(webClients[type].SendJson);
            sendList[type].RemoveAt(0);
            string url = HttpManager.GetUrl(type);
            Debug.Log(url);
            if (url != null)
            {
                switch (type)
                {
                    case httpType.gameList:
                        Debug.Log("发送消息" + webClients[type].SendJson);
                        // gameList goes unsigned as a form field, and its reply is read as plain
                        // UTF-8 rather than unzipped.
                        arrSend = System.Text.Encoding.UTF8.GetBytes("message=" + webClients[type].SendJson);
                        webClients[type].IsJson = false;
                        webClients[type].IsUnzipString = false;
                        try
                        {
                            webClients[type].UploadDataAsync(new Uri(url), arrSend);
                        }
                        catch (Exception ex)
                        {
                            Debug.Log(ex.Message);
                        }
                        break;
                    case httpType.game:
                    case httpType.chat:
                    case httpType.pay:
                    case httpType.payResult:
                    case httpType.machineId:
                    // Signing works on a parsed copy: time is the GetSign milliseconds and sign is
                    // the 16-character MD5 of the c/time/key string. For example, c 2001 with time
                    // 1000 signs c=2001time=1000 followed by MDKEY.
                    EEJson dataBase = EEJsonCreator.parse(webClients[type].SendJson);
                    long d;
                    string s = GetSign(dataBase, out d);
                    dataBase.setValue("time", d.ToString());
                    dataBase.setValue("sign", GetMd5String(s));
                    Debug.Log("发送消息" + dataBase.ToJson());
                    arrSend = System.Text.Encoding.UTF8.GetBytes(string.Format("message={0}", dataBase.ToJson()));
                    // These flags tell webclient_UploadDataCompleted and Result to unzip the reply
                    // and read it as JSON with an rs code.
                    webClients[type].IsJson = true;
                    webClients[type].IsUnzipString = true;
                    webClients[type].Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    webClients[type].Headers.Add("ContentLength", arrSend.Length.ToString());
                    try
                    { webClients[type].UploadDataAsync(new Uri(url), arrSend); }
                    catch (Exception ex)
                    { Debug.Log(ex.Message); }
                    break;
                case httpType.payYD:
                    webClients[type].IsJson = false;
                    webClients[type].IsUnzipString = false;
                    try
                    {
                        Debug.Log(HttpManager.GetUrl(type) + webClients[type].SendJson);
                        // payYD puts the message in the URL itself and carries no sign.
                        webClients[type].UploadDataAsync(new Uri(url + webClients[type].SendJson), arrSend);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.Message);
                    }
                    break;
                default:
                    break;
                }
            }
            else
            {
                GetHttpClient(type).IsSend = true;
            }
        }
    }

    /// <summary>
    /// Completion handler shared by every per-type client; it does not process replies itself.
    /// gameList replies fill the server list directly, other non-empty replies are queued in
    /// webResult for Update, and empty replies or errors put the message back through
    /// ExecReconnection.
    /// </summary>
    private void webclient_UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
    {
        JYHttpClient httpClient = sender as JYHttpClient;
        if (e.Error == null)
        {
            switch (httpClient.Type)
            {
                case httpType.gameList:
                    string result = httpClient.IsUnzipString ? NetMange.UnzipString(e.Result) : Encoding.UTF8.GetString(e.Result);
                    EEJson json = EEJsonCreator.parse(result);
                    ServerData.intServerList(json);
                    MsgRoot.isSaveGameList = true;
                    MsgRoot.saveGameListStr = result;
                    break;
                case httpType.game:
                case httpType.chat:
                case httpType.pay:
                case httpType.payYD:
                case httpType.payResult:
                case httpType.machineId:
                    lock (lockObj)
                    {
                        if (e.Result != null && e.Result.Length > 0)
                        {
                            Debug.Log(e.Result);
                            Debug.Log(httpClient.SendJson);
                            webResult.Add(new WebResult { result = e.Result, httpClient = httpClient });
                        }
                        else
                        {
                            ExecReconnection(httpClient);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        else
        {
            Debug.Log(e.Error);
            if (httpClient.Type == httpType.game)
            {
                // Only game errors raise these message flags, but every type is requeued below.
                MsgPanelManager.isSendMessage = true;
                isShowMsgPanel = true;
                Debug.Log(e.Error.Message);

            }
            lock (lockObj)
            {
                ExecReconnection(httpClient);
            }
        }

        // Runs after the requeue, so Reconnection, scheduled 5 s later from Update, finds the
        // client idle.
        httpClient.IsSend = true;
    }

    /// <summary>
    /// Puts the failed SendJson back in front of the rest of its queue and asks Update to call
    /// Reconnection in 5 s. For example, a failed A with B and C waiting leaves the queue as A, B,
    /// C. Callers hold lockObj.
    /// </summary>
    private void ExecReconnection(JYHttpClient jyClient)
    {
        string[] arr = sendList[jyClient.Type].ToArray();
        Debug.Log("发送失败：" + jyClient.SendJson);
        sendList[jyClient.Type].Clear();
        string out_jdstr0 = jyClient.SendJson;
        sendList[jyClient.Type].Add(out_jdstr0);
        if (arr.Length > 0)
        {
            sendList[jyClient.Type].AddRange(arr);
        }
        isReconnection = true;
    }

    /// <summary>
    /// Invoked from Update or Result. Sends the head of each type's queue whose client is idle and
    /// leaves busy types to be picked up when their reply is handled.
    /// </summary>
    public void Reconnection()
    {
        foreach (KeyValuePair<httpType, List<string>> pair in sendList)
        {
            if (webClients[pair.Key].IsSend && pair.Value.Count > 0)
            {
                webClients[pair.Key].IsSend = false;
                SendData(pair.Key);
            }
        }
    }

    /// <summary>
    /// Handles one queued reply on the frame. rs -99 means the session must be re-established, and
    /// -602 starts a relogin and returns without sending the queue. Any other rs goes to
    /// space.Allot, with pay and payResult replies relabelled c 900003 and machineId replies c
    /// 900888, while non-JSON replies go to mainMange.Analyzing.
    /// </summary>
    private void Result(JYHttpClient jyClient, byte[] bytes)
    {
        Debug.Log("private void Result(JYHttpClient jyClient, byte[] bytes)");
        if (bytes.Length > 0)
        {
            string result = jyClient.IsUnzipString ? NetMange.UnzipString(bytes) : Encoding.UTF8.GetString(bytes);
            Debug.Log("处理前" + sendList[jyClient.Type].Count);
            // This local shadows the field, so a -99 reply is resent here after 0.1 s instead of
            // through Update's 5 s delay.
            bool isReconnection = false;
            if (jyClient.IsJson)
            {
                EEJson jsonData = EEJsonCreator.parse(result);
                int rs = jsonData.getInt("rs");
                if (rs != -99)
                {
                    if (rs == -602)
                    {
                        MsgRoot.root.ReLogin(null, null);
                        return;
                    }
                    else if (jyClient.Type == httpType.game || jyClient.Type == httpType.chat)
                    {
                        GameData.mainMange.space.Allot(result);
                    }
                    else if (jyClient.Type == httpType.pay || jyClient.Type == httpType.payResult)
                    {
                        jsonData.setValue("c", 900003);
                        GameData.mainMange.space.Allot(jsonData.ToJson());
                    }
                    else if (jyClient.Type == httpType.machineId)
                    {
                        jsonData.setValue("c", 900888);
                        GameData.mainMange.space.Allot(jsonData.ToJson());
                    }
                    isRemoveReconnection = true;
                }
                else
                {
                    Debug.Log("需要重连。。。。。。。");
                    isReconnection = true;
                }
            }
            else
            {
                isRemoveReconnection = true;
                GameData.mainMange.Analyzing(result);
            }

            Debug.Log("处理后" + sendList[jyClient.Type].Count);

            // The queue becomes the reconnect message, then the failed message, then whatever was
            // waiting, e.g. R, A, B, C. game uses HTTPNano.loginJson, chat builds a c 600005
            // message with the role's id and name, and other types send only the reconnect, sid
            // and mid fields.
            if (isReconnection == true)
            {
                EEJson eeJson = EEJsonCreator.createJson();
                if (jyClient.Type == httpType.game)
                {
                    eeJson = HTTPNano.loginJson;
                }else if (jyClient.Type == httpType.chat)
                {
                    eeJson.setValue("c", 600005);
                    eeJson.setValue("user_id", GameData.role.id);
                    eeJson.setValue("user_name", GameData.role.name);
                }
                eeJson.setValue("reconnect", true);
                eeJson.setValue("sid", SDKInterface.sId);
                eeJson.setValue("mid", DateTime.Now.Ticks.ToString());
                string[] arr = sendList[jyClient.Type].ToArray();
                sendList[jyClient.Type].Clear();
                string out_jdstr0 = jyClient.SendJson;
                sendList[jyClient.Type].Add(eeJson.ToJson());
                sendList[jyClient.Type].Add(out_jdstr0);
                if (arr.Length > 0)
                {
                    sendList[jyClient.Type].AddRange(arr);
                }
                Invoke("Reconnection", 0.1f);
            }
            else if (sendList[jyClient.Type].Count > 0)
            {
                // With no reconnect needed, the next queued message for this type is sent after
                // 0.1 s.
                Invoke("Reconnection", 0.1f);
            }
        }
    }
    /// <summary>
    /// 获取类型相对对应的JYHttpClient；
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public JYHttpClient GetHttpClient(httpType type)
    {
        // Each type's client is created once and kept. Every new client gets the same compression
        // header and the shared completion handler.
        JYHttpClient httpClient = null;
        if (webClients.ContainsKey(type))
        {
            httpClient = webClients[type];
        }
        else
        {
            httpClient = new JYHttpClient(type);

            httpClient.Headers.Add("Accept-Encoding", "compress");
            httpClient.UploadDataCompleted += new UploadDataCompletedEventHandler(webclient_UploadDataCompleted);
            webClients.Add(type, httpClient);
        }
        return httpClient;
    }

    /// <summary>
    /// Entry point for the DataBase path, reached from LoadDataBase.SendData. The request is
    /// stamped with a mid of ticks followed by its c, and is sent at once only if jyWebClient is
    /// idle, nothing is queued, and DataBase1 is empty or has a different c. Otherwise it is
    /// appended, unless its c equals that of the newest queued request or, with an empty queue,
    /// that of DataBase1. For example, with c 2001 last in the queue, another 2001 is dropped and a
    /// 2002 is appended.
    /// </summary>
    public void SendData(DataBase data)
    {
        Debug.Log(data.SendJson);
        data.SendJson.setValue("mid", DateTime.Now.Ticks.ToString() + data.SendJson.getString("c"));
        lock (lockObj)
        {
            if (jyWebClient.IsSend && SendDataList.Count == 0 && (jyWebClient.DataBase1 == null || jyWebClient.DataBase1.SendJson.getInt("c") != data.SendJson.getInt("c")))
            {
                jyWebClient.IsSend = false;
                jyWebClient.DataBase1 = data;
                // Sending goes through JYReconnection 0.1 s later on the frame, not inside the
                // lock.
                Invoke("JYReconnection", 0.1f);
            }
            else if (SendDataList.Count > 0 && SendDataList[SendDataList.Count - 1].SendJson.getInt("c") != data.SendJson.getInt("c") || SendDataList.Count == 0 && jyWebClient.DataBase1 != null && jyWebClient.DataBase1.SendJson.getInt("c") != data.SendJson.getInt("c"))
            {
                SendDataList.Add(data);
            }
        }
    }
    DateTime time;
    /// <summary>
    /// Uploads jyWebClient.DataBase1 and starts the waiting timer, so DataBase1 must first be set
    /// by SendData(DataBase), ExecResult or ReSend. Unlike the per-type path, gameList is signed
    /// here too. A null URL leaves DataBase1 in place and just marks the client idle.
    /// </summary>
    public void SendData()
    {
        // Start time for the duration logged when the reply arrives.
        time = DateTime.Now;
        string url = HttpManager.GetUrl(jyWebClient.DataBase1.Type);
        Debug.Log(url);
        if (url != null)
        {
            byte[] arrSend = new byte[1024];
            switch (jyWebClient.DataBase1.Type)
            {
                case httpType.game:
                case httpType.gameList:
                case httpType.chat:
                case httpType.pay:
                case httpType.payResult:
                case httpType.machineId:
                    try
                    {
                        jyWebClient.IsUnzipString = true;
                        long d;
                        string s = GetSign(jyWebClient.DataBase1.SendJson, out d);
                        Debug.Log(d);
                        jyWebClient.DataBase1.SendJson.setValue("time", d.ToString());
                        Debug.Log(jyWebClient.DataBase1.Data);
                        jyWebClient.DataBase1.SendJson.setValue("sign", GetMd5String(s));
                        Debug.Log(jyWebClient.DataBase1.Data);
                        arrSend = System.Text.Encoding.UTF8.GetBytes(string.Format("message={0}", jyWebClient.DataBase1.Data));
                        jyWebClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        jyWebClient.Headers.Add("ContentLength", arrSend.Length.ToString());
                        jyWebClient.UploadDataAsync(new Uri(url), arrSend);
                    }
                    catch (Exception ex)
                    { Debug.Log(ex.Message); }
                    break;
                case httpType.payYD:
                    try
                    {
                        jyWebClient.UploadDataAsync(new Uri(url + jyWebClient.DataBase1.Data), arrSend);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.Message);
                    }
                    break;
                default:
                    break;
            }

            // Started only after an upload is issued and stopped by
            // jyWebClient_UploadDataCompleted, so the waiting panel appears only for replies
            // slower than one second.
            timer.Start();
        }
        else
        {
            jyWebClient.IsSend = true;
        }
    }

    /// <summary>
    /// Completion handler for the DataBase path. A good reply is stored on DataBase1, its rs code
    /// decides what is requeued, and DataBase1 then moves to ResultList, where Update calls
    /// ExecResult. rs -600, -602 and -1007 skip ResultList and raise login flags. Upload errors put
    /// the request back at the head and let ReSend retry it after 5 s.
    /// </summary>
    private void jyWebClient_UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
    {
        JYHttpClient httpClient = sender as JYHttpClient;
        Debug.Log("该次通讯所花时间");
        Debug.Log(DateTime.Now - time);
        // Stopping here ends the waiting-panel ticks for this request.
        timer.Stop();
        if (e.Error == null)
        {
            isCloseWaitingPanel = true;
            if (e.Result.Length > 0)
            {
                string result = httpClient.IsUnzipString ? NetMange.UnzipString(e.Result) : Encoding.UTF8.GetString(e.Result);
            httpClient.DataBase1.ResultData = result;
                Debug.Log("void jyWebClient_UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)" + result); 
                httpClient.DataBase1.ResultBytes = e.Result;
                if (httpClient.DataBase1.IsJson)
                {
                    EEJson jsonData = httpClient.DataBase1.Json;
                    if (!jsonData.hasKey("rs"))
                    {
                        return;
                    }
                    int rs = jsonData.getInt("rs");
                    if (rs == -99)
                    {
                        lock (lockObj)
                        {
                            // For rs -99 the queue is rebuilt as the reconnect request, then the
                            // failed request with a fresh mid, then the rest. For example, a
                            // failed A with B waiting gives LoginRecData, A, B for game, or A, B
                            // for other types.
                            bool isRecData = httpClient.DataBase1.Type == httpType.game || httpClient.DataBase1.Type == httpType.chat;
                            if (httpClient.DataBase1.Type == httpType.game)
                            {
                                SendDataList.Insert(0, new LoginRecData());
                                jsonData = SendDataList[0].SendJson;
                                jsonData.setValue("reconnect", true);
                                jsonData.setValue("sid", SDKInterface.sId);
                                jsonData.setValue("mid", DateTime.Now.Ticks.ToString() + jsonData.getString("c"));
                            }
                            else if (httpClient.DataBase1.Type == httpType.chat)
                            {
                                // The chat reconnect is built by editing the reply's own Json
                                // object and wrapping it in ChatRecData.
                                jsonData.setValue("c", 600005);
                                jsonData.setValue("user_id", GameData.role.id);
                                jsonData.setValue("user_name", GameData.role.name);
                                jsonData.setValue("reconnect", true);
                                jsonData.setValue("mid", DateTime.Now.Ticks.ToString() + jsonData.getString("c"));
                                SendDataList.Insert(0, new ChatRecData(jsonData));
                            }
                            if (isRecData)
                            {
                                SendDataList[0].SendJson = jsonData;
                            }
                            // The failed request still goes into ResultList below. Since its rs is
                            // not above -99, ExecResult sends the next request but skips the
                            // callback.
                            jsonData = httpClient.DataBase1.SendJson;
                            jsonData.setValue("mid", DateTime.Now.Ticks.ToString() + jsonData.getString("c"));
                            SendDataList.Insert(isRecData ? 1 : 0, httpClient.DataBase1);
                        }
                    }
                    else if (rs == -602)
                    {
                        Debug.Log("rs：" + rs);
                        isLinkError = true;
                        httpClient.DataBase1 = null;
                        jyWebClient.IsSend = true;
                        return;
                    }
                    else if (rs == -600)
                    {
                        Debug.Log("rs：" + rs);
                        isLinkError = true;
                        httpClient.DataBase1 = null;
                        jyWebClient.IsSend = true;
                        return;
                    }
                    else if (rs == -104)
                    {
                        lock (lockObj)
                        {
                            // rs -104 retries the same request first. Its rs is below -99, so
                            // ExecResult runs no callback for it.
                            SendDataList.Insert(0, httpClient.DataBase1);
                        }
                    }
                    else if (rs == -1007)
                    {
                        Debug.Log("rs：" + rs);
                        lock (lockObj)
                        {
                            // Both queues are emptied, so nothing queued before the login error is
                            // sent.
                            ResultList.Clear();
                            SendDataList.Clear();
                        }
                        isLoginError = true;
                        httpClient.DataBase1 = null;
                        jyWebClient.IsSend = true;
                        return;
                    }
                    Debug.Log("rs：" + rs);
                }
                lock (lockObj)
                {
                    ResultList.Add(httpClient.DataBase1);
                    httpClient.DataBase1 = null;
                    // Idle inside the lock, before the frame can take the result: its handler's next
                    // request is sent, not dropped.
                    jyWebClient.IsSend = true;
                }

            }
            else
            {
                lock (lockObj)
                {
                    // An empty reply sends the request to the back of the queue, and the
                    // ResultList entry makes Update start the next request.
                    SendDataList.Add(httpClient.DataBase1);
                    ResultList.Add(httpClient.DataBase1);
                    httpClient.DataBase1 = null;
                    jyWebClient.IsSend = true;
                }
            }
        }
        else
        {
            MsgPanelManager.isSendMessage = true;
            Debug.Log(e.Error.Message);

            lock (lockObj)
            {
                // DataBase1 is kept and IsSend stays false, so new requests queue behind this one
                // until ReSend picks it up.
                SendDataList.Insert(0, jyWebClient.DataBase1);
            }
            isShowWaitingPanel = true;
            isReSend = true;
        }
        Debug.Log("oid jyWebClient_UploadDataCompleted(object sender, UploadDataCompletedEventArgs e)  end");
    }

    /// <summary>
    /// Runs on the frame for each finished request. It first hands the head of SendDataList to
    /// jyWebClient and schedules JYReconnection. It then calls LoadDataBase.CallBack only when the
    /// reply has bytes, parsed Json and rs above -99, so -99, -104 and empty replies reach no
    /// panel.
    /// </summary>
    public void ExecResult(DataBase data)
    {
        Debug.Log("public void ExecResult(DataBase data)");
        if (SendDataList.Count > 0)
        {
            jyWebClient.IsSend = false;
            jyWebClient.DataBase1 = SendDataList[0];
            lock (lockObj)
            {
                SendDataList.RemoveAt(0);
            }
            Invoke("JYReconnection", 0.1f);
        }
        if (data.Json != null)
        {
            Debug.Log("返回数据1：" + data.Json.ToJson());
        }
        else
        {
            Debug.Log(string.Format("返回数据为空，发送消息：{0}", data.SendJson.ToJson()));
        }
        if (data.ResultBytes != null && data.ResultBytes.Length > 0 && data.Json != null && data.Json.getInt("rs") > -99)
        {
            Debug.Log("执行逻辑");
            LoadDataBase.loadDataBase.CallBack(data);
        }
        Debug.Log(string.Format("处理后剩余{0}", SendDataList.Count));
    }

    /// <summary>
    /// Used after an upload error: takes the head of SendDataList, normally the failed request put
    /// back there, and sends it 0.1 s later.
    /// </summary>
    public void ReSend()
    {
        if (SendDataList.Count > 0)
        {
            jyWebClient.IsSend = false;
            jyWebClient.DataBase1 = SendDataList[0];
            lock (lockObj)
            {
                SendDataList.RemoveAt(0);
            }
            Invoke("JYReconnection", 0.1f);
        }
    }

    /// <summary>
    /// Invoke target that runs SendData() for the DataBase1 already chosen.
    /// </summary>
    public void JYReconnection()
    {
        jyWebClient.IsSend = false;
        SendData();
    }

    /// <summary>
    /// Runs on a timer thread, so it only raises a flag for Update.
    /// </summary>
    void timer_Elapsed(object sender, ElapsedEventArgs e)
    {
        isShowWaitingPanel = true;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes, formats the digest as 32 lowercase hex characters and returns the 16
    /// starting at index 8, i.e. characters 8 through 23.
    /// </summary>
    private string GetMd5String(string s)
    {
        MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
        byte[] bytes = md5CSP.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s), 0, s.Length);
        string outString = BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();
        Debug.Log(outString);
        return outString.Substring(8, 16);
    }
    /// <summary>
    /// Returns the string to hash and, through d, the time field: milliseconds from 1970-01-01
    /// 08:00 to Role.ServerTime, or 0 when no server time is known. A missing c key gives an empty
    /// c value.
    /// </summary>
    private string GetSign(EEJson db,out long d)
    {
        d = 0;
        if (Role.ServerTime != null)
        {
            // The tick difference is converted to milliseconds, so a server time one second past
            // the base gives d = 1000.
            TimeSpan ts = new TimeSpan(Role.ServerTime.Value.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks);
            d = (long)ts.TotalMilliseconds;
        }
        return string.Format("c={0}time={1}{2}",db.hasKey("c")?db.getString("c"):string.Empty,d,MDKEY);
    }

}

/// <summary>
/// Pairs a finished per-type client with its raw reply bytes so Update can call Result with both.
/// </summary>
public class WebResult
{
    public JYHttpClient httpClient;
    public byte[] result;
}
