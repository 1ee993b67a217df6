/*
 * A singleton pay-confirmation popup. open() stores the item name, cost and confirm callback, and
 * then the UI base class's open runs onOpen. If the pay-note setting is off, onOpen fires the
 * callback immediately; otherwise it loads the popup prefab asynchronously. When the prefab
 * arrives, it becomes the current message panel and the previous panel is remembered. onClose
 * restores that previous panel before destroying the popup, and send() fires the callback and then
 * closes.
 */
using UnityEngine;
using System;

public class GamePayNoteSystem : UIInterface
{
    private GamePayNoteUI mUI;
    public string mItemName;
    public string mCastMoney;
    private static GamePayNoteSystem mInstance;
    public EventHandler mSureHandler;
    public GameObject mLastPopPanel;
	public static GamePayNoteSystem getInstance()
    {
        if (mInstance == null)
            mInstance = new GamePayNoteSystem();
        return mInstance;
    }

    /// <summary>
    /// With the note disabled, the handler runs with null sender and args, and mIsOpen is left
    /// untouched because no popup is built.
    /// </summary>
    public override bool onOpen()
    {
        if (!GameSettingSystem.getInstance().mConfigData.isNeedPayNote)
        {
            if (mSureHandler != null)
            {
                mSureHandler(null, null);
            }
            return true;
            
        }
        mIsOpen = true;
        if (mUI == null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "popWinNotePay", "GUI/PopPanel/prefab/popWinNotePay", creteUI);
        }


        return true;
        
    }

    public void open(EventHandler handler, string name, string money)
    {
        mSureHandler =  handler;
        mItemName = name;
        mCastMoney = money;
        open();
    }

    private void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        // Checking getIsOpen drops a prefab that finishes loading after the popup was already
        // closed.
        if (resObj != null && this.getIsOpen())
        {
            UILayerRoot layer = EEUIRoot.getLayer(UILayerType.PANEL);
            if (layer)
            {
                UnityEngine.Object p = resObj;
                GameObject go = UnityEngine.Object.Instantiate(p) as GameObject;
                go.transform.parent = layer.transform;
                go.transform.localPosition = new Vector3(0, 0, -20);
                go.transform.localScale = Vector3.one;
                mUI = go.GetComponent<GamePayNoteUI>();
                
                if (mUI)
                {
                    mUI.setData(mItemName, mCastMoney);
                }
                // The panel shown before this popup is saved so that onClose can switch back to
                // it.
                mLastPopPanel = GameData.currMsgPanel;
                GameData.ShowMsgPanel(mUI.gameObject);
                
            }
        }
    }

    public override void onClose(bool isRelease)
    {
        if (mLastPopPanel != null)
        {
            GameData.ShowMsgPanel(mLastPopPanel);
        }
        if (mUI)
        {
            GameObject.Destroy(mUI.gameObject);
            mUI = null;
        }
    }

    /// <summary>
    /// The callback runs before the close, while the stored name and cost are still set.
    /// </summary>
    public void send()
    {
        if (mSureHandler != null)
        {
            mSureHandler(null, null);
        }
        close(true);
    }
}
