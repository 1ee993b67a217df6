/*
 * Base panel whose default ReloadPanel reloads every panel in MsgPanelBase.msgList.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
    public virtual void ReloadPanel() { for (int i = 0; i < MsgPanelBase.msgList.Count; i++) MsgPanelBase.msgList[i].ReloadPanel(); }
    public virtual void Exec(object obj){}
}
