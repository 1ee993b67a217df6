/*
 * Keeps a shared stack of open message panels in msgList. Showing a panel hides the one on top and
 * pushes itself, or with isCloseLast it destroys every listed panel instead. Closing a panel can
 * reactivate whichever panel is then on top.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgPanelBase : PanelBase
{
    public PanelBase pBase;

    public static List<MsgPanelBase> msgList = new List<MsgPanelBase>();

    public void ShowMsgPanelBase(PanelBase panel) { ShowMsgPanelBase(panel, false); }
    public void ShowMsgPanelBase(PanelBase panel, bool isCloseLast)
    {
        pBase = panel;
        // With isCloseLast true, this panel is not added to msgList.
        if (isCloseLast)
        {
            for (int i = msgList.Count - 1; i >= 0; i--)
                msgList[i].Close(false, true);
        }
        else
        {
            if (msgList.Count > 0)
                msgList[msgList.Count - 1].gameObject.SetActive(false);
            msgList.Add(this);
        }
    }

    /// <summary>
    /// Only a destroy removes the panel from msgList, while a plain hide leaves it listed.
    /// </summary>
    public void Close(bool isOpenLast, bool isDestroy)
    {
        if (isDestroy)
        {
            msgList.Remove(this);
            Destroy(gameObject);
        }
        else
            gameObject.SetActive(false);

        if (isOpenLast && msgList.Count > 0)
            msgList[msgList.Count - 1].gameObject.SetActive(true);
    }

    public void Close()
    {
        Close(true, true);
    }

    public override void ReloadPanel()
    {
        
    }

    public override void Exec(object obj)
    {
        base.Exec(obj);
    }
}
