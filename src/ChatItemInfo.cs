/*
 * Fills one chat line. It sets the background icon for world versus other channels, adds VIP digit
 * sprites or a channel badge, prefixes a colour tag and, for some system types, replaces the
 * sender name with a fixed title.
 */
using System;
using UnityEngine;

public class ChatItemInfo : MonoBehaviour
{
    public GameObject[] diSIcon;
    public UISprite[] vipNum;
    public UILabel2[] taskItem;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(ChatMsgInfo info)
    {
        diSIcon[0].SetActive(info.Type == ChatType.WORLD);
        diSIcon[1].SetActive(info.Type != ChatType.WORLD);
        
        string str = info.content;
        string name = info.send_name;
        switch (info.Type)
        {
            case ChatType.SYSTEM_NOTIFY:
                vipNum[2].spriteName = string.Empty;
                break;
            case ChatType.WORLD:
                // The two sprites show the VIP level as two digits. For send_vip 12, the tens
                // sprite shows sVip1 and the units sprite shows sVip2. For levels below 10, the
                // tens sprite is hidden and only the units digit shows.
                vipNum[0].gameObject.SetActive(info.send_vip >= 10);
                vipNum[0].spriteName = string.Format("sVip{0}", (info.send_vip / 10));
                vipNum[1].spriteName = string.Format("sVip{0}", (info.send_vip % 10));
                str = "[ffffff]" + str;
                break;
            case ChatType.PERSON:
                break;
            case ChatType.GUILD:
                break;
            case ChatType.EMAIL:
                break;
            case ChatType.RECHARGE:
                break;
            case ChatType.UPDATE:
                break;
            case ChatType.SYSTEM_NOTE:
                vipNum[2].spriteName = "NewUI_v001_lt_gg";
                str = "[00ffff]" + str;
                name = "游戏公告";
                break;
            case ChatType.SYSTEM_MSG:
                vipNum[2].spriteName = "NewUI_v001_lt_xt";
                str = "[00ff00]" + str;
                name = "系统信息";
                break;
            case ChatType.SYSTEM_ACTIVITY:
                vipNum[2].spriteName = "NewUI_v001_lt_hd";
                str = "[ffff00]" + str;
                name = "活动公告";
                break;
            default:
                break;
        }
        // The bracketed hex prefix set above is label colour markup. Types without a case keep the
        // plain content and the sender's name.
        taskItem[1].text = str;
        taskItem[0].text = name + ":";
    }

}
