/*
 * Popup panel for a MsgItem. Show stores the item, activates the panel and, for the common type,
 * hands the item and text to GlobalPopWinManager on managers[0]. Close runs the shopping callback,
 * asks GameData to hide the panel, clears ToolManager.errorTxt and sets MsgRoot.isTips. OnDisable
 * then clears GameData.MsgPanel and destroys the object. The static helpers map color codes 1 to 5
 * to colors or hex strings, and zero-pad numbers.
 */
using UnityEngine;
using System;
/// <summary>
/// Message panel; only the common type shows the first manager, every other type hides it.
/// </summary>
public class MsgPanelManager : MonoBehaviour
{
    public GameObject[] managers;
    public MsgItem msg;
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
        this.msg = msg;
        gameObject.SetActive(true);
        Debug.Log("MsgItem.Type:" + msg.type);
        if (msg.Type == MsgType.select)
        {
            managers[0].SetActive(false);
        }
        else if (msg.Type == MsgType.common)
        {
            managers[0].GetComponent<GlobalPopWinManager>().Show(msg, mv);
            managers[0].SetActive(true);
        }
        else
        {
            managers[0].SetActive(false);
        }
    }
    /// <summary>
    /// Static, so the flag is shared by all panels. Close resets it to false.
    /// </summary>
    public static bool isSendMessage = false;
    public void Close()
    {
        if ((GameData.shoppingHandler != null))
            GameData.shoppingHandler.Invoke(null, null);
        if (isSendMessage)
        {
            isSendMessage = false;
        }
        GameData.HideMsgPanel();
        ToolManager.errorTxt = string.Empty ;
        MsgRoot.isTips = true;
    }

    /// <summary>
    /// Deactivation ends in destruction, so a hidden panel is never reused and GameData.MsgPanel
    /// does not keep a destroyed object.
    /// </summary>
    void OnDisable()
    {
        GameData.MsgPanel = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// A code outside 1 to 5 logs an error and returns fully transparent black.
    /// </summary>
    public static Color GetColor(int color)
    {
        Color c = new Color(0,0,0, 0);
        if(color > 5 || color < 1)
        {
            Debug.LogError("color not find!");
            return c;
        }
        switch (color)
        {
            case 1:
                c = new Color(1f, 1f, 1f, 1f);
                break;
            case 2:
                c = new Color(0.000f, 0.000f, 0.000f, 1f);
                break;
            case 3:
                c = new Color(0.000f, 0.000f, 0.000f, 1f);
                break;
            case 4:
                c = new Color(0.000f, 0.000f, 0.000f, 1f);
                break;
            case 5:
                c = new Color(0.000f, 0.000f, 0.000f, 1f);
                break;
        }
        return c;
    }

    /// <summary>
    /// Returns six hex digits without '#', or an empty string for any code outside 1 to 5.
    /// </summary>
    public static string GetColorString(int color)
    {
        string c = string.Empty;
        switch (color)
        {
            case 1:
                c = "ffffff";
                break;
            case 2:
                c = "84db48";
                break;
            case 3:
                c = "50cde8";
                break;
            case 4:
                c = "a859fb";
                break;
            case 5:
                c = "f0481c";
                break;
        }
        return c;
    }

    /// <summary>
    /// Pads obj.ToString() on the left with zeros up to count digits: (7, 3) gives "007". Longer
    /// strings are left unchanged.
    /// </summary>
    public static string GetCount(object obj, int count)
    {
        string curCount = obj.ToString();
        if (curCount.Length < count)
        {
            while (curCount.Length < count)
                curCount = "0" + curCount;
        }
        return curCount;
    }
}
