/*
 * Debounces a button driven by UIButtonMessage. Shortly after a click it blanks the message's
 * function name for one second and then restores it, so clicks in that window call nothing.
 */
using UnityEngine;

/// <summary>
/// 延迟按钮处理数据.
/// </summary>
public class DelayedTime : MonoBehaviour
{
    string funName;

    void OnClick()
    {
        Invoke("GetBtn", 0.01f);
    }

    public void GetBtn()
    {
        UIButtonMessage message = this.gameObject.GetComponent<UIButtonMessage>();
        // The empty funName check stops a second click in the blanked window from saving the empty
        // name over the real one.
        if (message != null && string.IsNullOrEmpty(funName))
        {
            funName = message.functionName;
            message.functionName = string.Empty;
            Invoke("SetBtn", 1f);
        }
    }

    public void SetBtn()
    {
        UIButtonMessage message = this.gameObject.GetComponent<UIButtonMessage>();
        if (message != null)
        {
            message.functionName = funName;
            funName = string.Empty;
        }
    }
}
