/*
 * Sends request 700003 with actId 111001 on start, after hiding the ident panel and clearing
 * GameData.nowGateVO. OnEnable registers this panel as LoadDataBase.currPanelBase. In UpDataPanel,
 * a 700004 reply is read through CensorshipMange.GetGateVO, and then the kaichang.mp4 movie from
 * streaming assets plays if the file exists.
 */
using UnityEngine;

public class ManHuaControl : ManagerBase {
    private int nowId;
    private bool isSendMsg = false;
    // Use this for initialization
	void Start () {
        press();
	}

    void OnEnable()
    {
        LoadDataBase.currPanelBase = this;
    }
    private void press()
    {
        GameData.HideIdtPanel();
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 700003);
        json.setValue("actId", 111001);
        GameData.nowGateVO = null;
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        
        isSendMsg = true;
    }

    

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 700004:
                CensorshipMange.GetGateVO(data.Json,true,true);

                string path = Application.streamingAssetsPath + "/WXQY/assets/movie/kaichang.mp4";
                // When the file is absent, no movie plays and the reply only updates gate data.
                if (System.IO.File.Exists(path))
                {
                    iPhoneUtils.PlayMovie(path, Color.black, iPhoneMovieControlMode.Hidden);
                }
                break;
        }
    }
}
