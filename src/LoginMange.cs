/*
 * Sends the login request and turns the server's reply into a scene change. Login builds command
 * 100001 from SDK and device values. In UpDataPanel, code 100002 goes to loginRs unless the sent
 * request was flagged as a reconnect. loginRs chooses the home scene, a pending hidden gate, the
 * world scene, the character-creation path with its intro movie, or a server-busy box, and then
 * ends any running AnimatePices animation.
 */
using System;
using UnityEngine;

public class LoginMange : ManagerBase
{
    public SpaceTowy space;
    public static LoginUI login;
    public static GameManges gameManeg;

    public string id;

    void Start()
    {
        Application.targetFrameRate = 30;
        LoginUI.mange = this;
    }

    public void useMothd(String mothdName)
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 请求登陆服务器
    /// </summary>
    /// <param name="userId"></param>
    public void Login(string userId)
    {
        // Nothing is sent without a selected server; loginRs later parses
        // ServerData.sCurServerData.group, so the server must stay set.
        if (ServerData.sCurServerData == null)
        {
            return;
        }
        this.id = userId;
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 100001);//net command define
        string nameT = string.Empty;
        json.setValue("sid", SDKInterface.sId);
        json.setValue("accountId", SDKInterface.getInstance().userName);
        json.setValue("machineId", SystemInfo.deviceUniqueIdentifier);
        // The channel value sent is the SDK channel minus 2.
        json.setValue("channel", SDKInterface.getInstance().getChannel() - 2);
        Debug.Log("start login");
        // The request is also kept in HTTPNano.loginJson, in addition to being sent.
        HTTPNano.loginJson = json;
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void loginRs(EEJson json)
    {
        LoginRs ay = new LoginRs();
        int c;
        json.getValue("c", out c);
        ay.c = c;
        int rs;
        json.getValue("rs", out rs);
        ay.rs = rs;
        int lastGate;
        if (json.getValue("currGate", out lastGate))
        {
            GameData.lastActId = lastGate;
        }
        Role.systemTime = json.getString("systemTime");
        if (ay.rs == 1)
        {
            // Saves the server group as an int for the next launch; int.Parse throws if group is
            // not numeric.
            PlayerPrefs.SetInt("lastServerGroup", int.Parse(ServerData.sCurServerData.group));
            int home;
            if (json.getValue("home", out home) && home == 1)
            {
                NavLoading.NavToScene("shanZhuang", true);
            }
            else
            {
                EEJson json2;
                json.getValue("hideGates", out json2);
                ActVO[] actVOs = ActVO.GetArray(json2);
                // Only the first hidden gate is checked: if it is not passed, command 700003 is
                // sent for that gate instead of loading the world scene; an empty list or a passed
                // gate leads to shijie.
                if (actVOs.Length > 0)
                {
                    
                    if (actVOs[0].isPass != 1)
                    {
                        GameData.nowAceVO = actVOs[0];
                        GameData.HideIdtPanel();
                        EEJson send = EEJsonCreator.createJson();
                        send.setValue("c", 700003);
                        send.setValue("actId", 111001);
                        LoadDataBase.loadDataBase.SendData(new EmptyInfo(send));
                        GameData.nowGateVO = null;
                    }
                    else
                    {
                    NavLoading.NavToScene("shijie", true);
                    }
                }
                else
                {
                NavLoading.NavToScene("shijie", true);
                }
            }
        }
        else if (ay.rs == 1001 || ay.rs == 0)
        {
            // Codes 1001 and 0 build a full-screen mask on UI layer 9 that fades in over 0.5
            // seconds, play the intro movie and load the xuanren scene; the mask is kept in
            // CreatePlayer.sMaskObj.
            UILayerRoot layerRoot = EEUIRoot.getLayer(9);
            CreatePlayer.sMaskObj = NGUITools.AddChild(layerRoot.gameObject);
            UIPanel panel = CreatePlayer.sMaskObj.AddComponent<UIPanel>();
            CreatePlayer.sMaskObj.layer = 27;
            UITexture texture = NGUITools.AddChild(CreatePlayer.sMaskObj).AddComponent<UITexture>();
            texture.aynascMainTexture = IconManager.getOtherImg("di1");
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.transform.localScale = new Vector3(1280, 800, 1);
            TweenAlpha ta = CreatePlayer.sMaskObj.AddComponent<TweenAlpha>();
            if (ta)
            {
                ta.enabled = true;
                ta.duration = 0.5f;
                ta.from = 0.0f;
                ta.to = 1.0f;
                ta.Play(true);
            }
            string path = Application.streamingAssetsPath + "/WXQY/assets/movie/kaichang.mp4";
            iPhoneUtils.PlayMovie("kaichang.mp4", Color.black, iPhoneMovieControlMode.Hidden);
            NavLoading.NavToScene("xuanren", false);
        }
        else if (ay.rs == -600)
        {
            // On a server-busy reply, the OK button calls onServerError, and the launcher's login
            // message is disabled if a LaucherUI exists.
            sysMessageBox.MessageBox("!!服务器太拥挤了,请歇一会儿再重新登陆~!", sysMessageBox.BoxStyle._Button_OK_, onServerError, null);
            LaucherUI la = FindObjectOfType(typeof(LaucherUI)) as LaucherUI;
            if (la)
            {
                la.mLoginMessage.enabled = false;
            }
        }
        else
        {
        }
        // This step runs for every rs value, including the ones with no branch.
        AnimatePices ap = FindObjectOfType(typeof(AnimatePices)) as AnimatePices;
        if (ap)
        {
            ap.EndAni();
        }
    }

    public void onServerError()
    {
        SDKInterface.getInstance().logoutSDK();
        SDKInterface.getInstance().loginSDK();
    }
    public override void UpDataPanel(DataBase data)
    {
        Debug.Log("Dpublic override void UpDataPanel(DataBase data)");
        base.UpDataPanel(data);

        switch (data.C)
        {
            case 700004:
                CensorshipMange.GetGateVO(data.Json, true, true);
                break;
            case 100002:
                bool reconnect;
                // Example: a request sent with reconnect set to true skips loginRs, so no scene
                // change follows; a missing or false flag goes through to loginRs.
                if (!data.SendJson.getValue("reconnect", out reconnect) || !reconnect)
                {
                    this.loginRs(data.Json);
                }
                break;
            default:
                break;
        }
    }

    private void OnEnable()
    {
        // Registers this panel as LoadDataBase.currPanelBase each time it is enabled.
        LoadDataBase.currPanelBase = this;
    }
}
