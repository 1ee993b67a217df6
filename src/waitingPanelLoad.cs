/*
 * Keeps one loading panel through static state: ShowWaitingPanel loads the prefab from Resources
 * and parents it under the given transform, and CloseWaitingPanel destroys it. isOpen blocks a
 * second show until close is called, even when the prefab failed to load and no panel exists.
 */
using System;
using UnityEngine;

public class waitingPanelLoad : MonoBehaviour
{
    public static GameObject waitingPanel = null;
    private static bool isOpen = false;

    /**
     * 显示界面
     * parent 父级
     */
    public static void ShowWaitingPanel(Transform parent)
    {
        if (!isOpen)
        {
            isOpen = true;
            UnityEngine.Object resObj = Resources.Load("Tools/miniLoading/waitingPanel");
            createUI(resObj, new object[] { parent});
        }
    }
    static void createUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (isOpen && resObj != null)
        {
            waitingPanel = Instantiate(resObj) as GameObject;
            // parm[0] must be a Transform; the panel sits at local z -5 with zero rotation and
            // unit scale.
            waitingPanel.transform.parent = (Transform)parm[0];
            waitingPanel.transform.localPosition = new Vector3(0f, 0f, -5f);
            waitingPanel.transform.localRotation = Quaternion.Euler(Vector3.zero);
            waitingPanel.transform.localScale = Vector3.one;
        }
    }

    /*
     * 关闭面板
     */
    public static void CloseWaitingPanel()
    {
        isOpen = false;
        if (waitingPanel != null)
        {
            Destroy(waitingPanel);
            waitingPanel = null;
        }
    }
}
