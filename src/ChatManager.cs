/*
 * Keeps a static history of at most chatMsgLength chat messages and, while the chat panel is open,
 * one row GameObject per message, stacked downward. AddChatMsg is the entry point for new messages
 * from anywhere. It trims the oldest entries and, if ToolManager.prefabPanel holds a ChatManager,
 * adds a row and scrolls to it. SendChat checks the item count, empty text and the domeStr filter,
 * echoes the message locally, then sends it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatManager : ManagerBase
{
    public UIInput input;
    public GameObject[] panel;

    public static List<ChatMsgInfo> chatMsgs = new List<ChatMsgInfo>();
    public static int chatMsgLength = 20;

    public static string domeStr = string.Empty;

    public UILabel2 labTxt;

    public List<GameObject> list = new List<GameObject>();

    private float y;

    // Use this for initialization
    void Start()
    {

        Show();
        UpDataPanel();
        LoadDataBase.profilerPanel = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void AddChatMsg(ChatMsgInfo info)
    {
        ChatManager cm = null;
        if (ToolManager.prefabPanel != null)
        {
            cm = ToolManager.prefabPanel.GetComponent<ChatManager>();
        }
        // Trimming makes room for the new message: with 20 stored and a limit of 20, one is
        // removed, leaving 20 after the add.
        if (chatMsgs.Count >= chatMsgLength)
        {
            // With the panel open, cm.list is in step with chatMsgs and loses the same items.
            if (cm != null)
            {
                for (int i = 0; i <= chatMsgs.Count - chatMsgLength; i++)
                {
                    Destroy(cm.list[i]);
                }
                cm.list.RemoveRange(0, chatMsgs.Count - chatMsgLength + 1);
            }
            chatMsgs.RemoveRange(0, chatMsgs.Count - chatMsgLength + 1);
        }

        chatMsgs.Add(info);

        if (cm != null)
        {
            cm.AddChatItem(info);
            cm.Move();
        }
    }

    public void Show()
    {
        // y is the running top of the next row; it restarts at 0 because Show lays out the whole
        // history.
        y = 0;
        for (int i = 0; i < chatMsgs.Count; i++)
        {
            AddChatItem(chatMsgs[i]);
        }

        Move();
    }

    private void AddChatItem(ChatMsgInfo chatInfo)
    {
        GameObject gameObject = Instantiate(panel[1]) as GameObject;
        gameObject.transform.parent = panel[0].transform;
        gameObject.transform.localScale = Vector3.one;
        ChatItemInfo info = gameObject.GetComponent<ChatItemInfo>();
        info.show(chatInfo);
        gameObject.transform.localPosition = new Vector3(0, y, 0);

        gameObject.SetActive(true);
        // Each row takes its label height plus 65 units, so a label 40 high moves the next row
        // down 105.
        y -= info.taskItem[1].relativeSize.y + 65;

        list.Add(gameObject);
    }

    public void Move()
    {
        // Scrolls so the newest rows are visible; a y of -600 springs to 320.
        panel[0].GetComponent<UIDraggablePanel>().springToPos(new Vector3(0f, Mathf.Abs(y) - 280));
    }

    public void SendChat()
    {
        if (ToolManager.GetGoodsCount("4602000") == 0)
        {
            GameData.ShowMsgPanel(GameData.MsgData["200100"], "1|0");
            return;
        }
        if (input.text.Trim().Length == 0)
        {
            GameData.ShowMsgPanel(GameData.MsgData["200101"], "1|0");
            return;
        }
        // domeStr is a regex pattern; when set, any matching text is refused.
        if (domeStr != string.Empty && Regex.IsMatch(input.text.Trim(), domeStr))
        {
            GameData.ShowMsgPanel(GameData.MsgData["200102"], "1|0");
            return;
        }

        AddChatMsg(new ChatMsgInfo
        {
            send_name = GameData.role.name,
            chatType = 1,
            content = input.text,
            send_vip = GameData.role.vip
        });
        EEJson eejson = EEJsonCreator.createJson();
        eejson.setValue("c", 603001);
        eejson.setValue("content", input.text);
        eejson.setValue("chatType", 1);
        LoadDataBase.loadDataBase.SendData(new SendChatInfo(eejson));
        input.text = string.Empty;
    }
    public override void UpDataPanel()
    {
        base.UpDataPanel();
        labTxt.text = ToolManager.GetGoodsCount("4602000").ToString();
    }
}
