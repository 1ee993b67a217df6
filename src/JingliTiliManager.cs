/*
 * Panel offering to buy one of two fixed goods, chosen by message type. Show turns on panel[0] for
 * MsgType.jingli or panel[1] for MsgType.tili and, on the first call only, starts SetText. SetText
 * writes role.lastjl or role.lasttl as hours:minutes:seconds into labText[2] and re-invokes itself
 * every second. Shopping sends goods id 210032 for jingli and 210030 otherwise, registering this
 * panel as currMsgPanel; UpDataPanel hides manager and clears that registration if it still points
 * here.
 */
using UnityEngine;

public class JingliTiliManager : ManagerBase
{
    public UnityEngine.GameObject manager;
    public UISprite sprite;
    public GameObject[] panel;
    public UILabel[] labText;

    MsgType type;
    private bool isRun = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(MsgItem msg, string mv)
    {
        type = msg.Type;
        if (msg.Type == MsgType.jingli)
        {
            panel[1].SetActive(false);
            panel[0].SetActive(true);
        }
        else if (msg.Type == MsgType.tili)
        {
            panel[0].SetActive(false);
            panel[1].SetActive(true);
        }

        // isRun stops repeated Show calls from starting extra self-rescheduling timers.
        if (isRun)
        {
            Invoke("SetText", 1);
            isRun = false;
        }
    }

    public void SetText()
    {
        if (type == MsgType.jingli)
        {
            Debug.Log(GameData.role.lastjl);
            // Only the Hours component is shown, so 90000 seconds (one day and one hour) displays
            // hours as 1.
            System.TimeSpan timeSpan = new System.TimeSpan(0, 0, 0, GameData.role.lastjl);
            labText[2].text = string.Format("{0}:{1}:{2}", MsgPanelManager.GetCount(timeSpan.Hours, 2)
                , MsgPanelManager.GetCount(timeSpan.Minutes, 2), MsgPanelManager.GetCount(timeSpan.Seconds, 2));
        }
        else if (type == MsgType.tili)
        {
            System.TimeSpan timeSpan = new System.TimeSpan(0, 0, 0, GameData.role.lasttl);
            labText[2].text = string.Format("{0}:{1}:{2}", MsgPanelManager.GetCount(timeSpan.Hours, 2)
                , MsgPanelManager.GetCount(timeSpan.Minutes, 2), MsgPanelManager.GetCount(timeSpan.Seconds, 2));
        }
        // Rescheduling runs even when type matches neither branch, so the loop never stops on its
        // own.
        Invoke("SetText", 1);
    }
    public void Shopping()
    {
        // Any type other than jingli, including tili, uses the second id.
        string str = type == MsgType.jingli ? "210032" : "210030";
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 403001);
        json.setValue("goodsId", str);
        LoadDataBase.currMsgPanel = this;
        LoadDataBase.loadDataBase.SendData(new ShoppingInfo(json));
    }
    public override void UpDataPanel()
    {
        base.UpDataPanel();
        manager.SetActive(false);
        if (LoadDataBase.currMsgPanel != null && LoadDataBase.currMsgPanel.Equals(this))
        {
            LoadDataBase.currMsgPanel = null;
        }
    }
}
