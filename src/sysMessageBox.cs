/*
 * Shows a message box built from the MessageBox prefab and runs a callback when a button is
 * pressed. Each MessageBox overload picks a parent and passes text, style, OK callback, cancel
 * callback and parent to ResManager.createRes in that order. createUI reads them back by index 0
 * to 4, so the two must stay in step. Pressing a button destroys the box and then calls its
 * callback.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class sysMessageBox : MonoBehaviour {

    /// <summary>
    /// _Button_OK_ centres OK, _Button_OK_Cannel_ places both buttons, and _Button_Close_ only
    /// activates OK and leaves positions untouched.
    /// </summary>
    public enum BoxStyle
    {
        _Button_OK_,
        _Button_OK_Cannel_,
        _Button_Close_
    };

    public delegate void onButton();

    public GameObject mBtnOK;
    public GameObject mBtnCannel;

    public UILabel2 mShowLabel;

    public onButton mOKCall;
    public onButton mCannelCall;

    private void onCannel()
    {
        // Destroy takes effect at the end of the frame, so the callback below still runs.
        Destroy(gameObject);

        if (mCannelCall != null)
        {
            mCannelCall();
        }
    }

    private void onOK()
    {
        Destroy(gameObject);

        if (mOKCall != null)
        {
            mOKCall();
        }
    }

    public static void MessageBox(string str, BoxStyle style, onButton okCall = null, onButton cannelCall = null)
    {
        Transform parent = null;
        // Without an EEUIRoot the parent stays null and the box is created with no parent.
        if(EEUIRoot.sInstance != null)
        {
            UILayerRoot layer = EEUIRoot.getLayer(8);
            if(layer)
            {
                parent = layer.transform;
            }
        }
        ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MessageBox", "GUI/PopPanel/prefab/MessageBox", createUI, str, style, okCall, cannelCall, parent);
    }

    /// <summary>
    /// style is an int here and createUI casts it to BoxStyle, e.g. 1 means _Button_OK_Cannel_.
    /// </summary>
    public static void MessageBox(Transform parent, string str, int style, onButton okCall = null, onButton cannelCall = null)
    {
        ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MessageBox", "GUI/PopPanel/prefab/MessageBox", createUI, str, style, okCall, cannelCall, parent);
    }

    public static void MessageBox(GameObject parent, string str, int style, onButton okCall = null, onButton cannelCall = null)
    {
        Transform parentter = null;
        // Places the box on the layer index after the caller's, capped at 9, e.g. 5 gives 6 and 9
        // stays 9; when no layer is found it uses 8.
        UILayerRoot layer = EEUIRoot.getUILayer(parent);
        if(!layer)
        {
            layer = EEUIRoot.getLayer(8);
        }
        else
        {
            layer = EEUIRoot.getLayer(layer.layerIndex + 1 > 9 ? 9 : layer.layerIndex + 1);
        }
        if (layer)
        {
            parentter = layer.transform;
        }
        ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MessageBox", "GUI/PopPanel/prefab/MessageBox", createUI, str, style, okCall, cannelCall, parentter);
    }

    private static void createUI(UnityEngine.Object resObj, params object[] parm)
	{
        if (resObj != null)
        {
            // parm[4] is the parent chosen by the overload; null leaves the box at scene root.
            Transform parent = (Transform)parm[4];
            GameObject obj = GameObject.Instantiate(resObj) as GameObject;

            obj.transform.parent = parent;
            obj.transform.localPosition = new Vector3(0,0,-5);
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            obj.transform.localScale = Vector3.one;

            if (obj != null)
            {
                sysMessageBox panel = obj.GetComponent<sysMessageBox>();
                if (panel)
                {
                    string str = (string)parm[0];
                    BoxStyle style = (BoxStyle)(int)parm[1];
                    // OK is always activated; cancel is activated only for the two-button style.
                    panel.mBtnOK.SetActive(true);
                    if (style == BoxStyle._Button_OK_)
                    {
                        Vector3 vec = panel.mBtnOK.transform.localPosition;
                        vec.x = 0f;
                        panel.mBtnOK.transform.localPosition = vec;
                    }
                    else if (style == BoxStyle._Button_OK_Cannel_)
                    {
                        panel.mBtnCannel.SetActive(true);
                        Vector3 vecR = panel.mBtnOK.transform.localPosition;
                        // The two buttons sit 126 units either side of centre, with OK on the
                        // right.
                        vecR.x = 126f;
                        panel.mBtnOK.transform.localPosition = vecR;
                        Vector3 vecL = panel.mBtnCannel.transform.localPosition;
                        vecL.x = -126f;
                        panel.mBtnCannel.transform.localPosition = vecL;
                    }
                    panel.mOKCall = (onButton)parm[2];
                    panel.mCannelCall = (onButton)parm[3];
                    panel.mShowLabel.text = str;
                }
            }
        }
	}
}
