/*
 * Queues short text messages and shows them one at a time. When no message is inside its live
 * window, Update takes the oldest string, creates a MsgItemInfo object for it and clears
 * mIsShowNew after mPreMsgLiveTime seconds through endShowNew. Each new message starts at y 300,
 * and every existing child with MsgItemInfo is told to move 65 units above its current height, so
 * older messages stack upward.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalSmallTopWinManager : MonoBehaviour
{

    public GameObject mMsgObject;
    public float mPreMsgLiveTime = 3.0f;
    private bool mIsShowNew = false;
    /// <summary>
    /// FIFO queue: strings are appended by AddMsgItem and taken from index 0.
    /// </summary>
    List<string> msgItems = new List<string>();

    // Use this for initialization
    void Start()
    {

    }

    public void AddMsgItem(string item)
    {
        msgItems.Add(item);
    }

    // Update is called once per frame
    void Update()
    {
        if (!mIsShowNew && msgItems.Count > 0)
        {
            mIsShowNew = true;
            createNewInfo(msgItems[0]);
            msgItems.RemoveAt(0);
            // With the 3-second default, at most one message starts every 3 seconds, however fast
            // AddMsgItem is called.
            Invoke("endShowNew", mPreMsgLiveTime);
        }
    }

    void endShowNew()
    {
        mIsShowNew = false;
    }
    public void createNewInfo(string info)
    {
        int count = transform.GetChildCount();
        if (count >= 1)
        {
            for (int i = 0; i < count; i++)
            {
                Transform child = transform.GetChild(i);
                if (child)
                {
                    MsgItemInfo item = child.GetComponent<MsgItemInfo>();
                    if (item != null)
                    {
                        // The target is relative to each child's current position, so repeated
                        // messages keep pushing older ones up by 65 each.
                        item.moveTo(item.transform.localPosition.y + 65);
                    }
                }
            }
        }

        GameObject newInfo = (GameObject)Instantiate(mMsgObject);
        if (newInfo)
        {
            newInfo.transform.parent = gameObject.transform;
            newInfo.transform.localScale = Vector3.one;
            newInfo.transform.localPosition = new Vector3(0, 300f, 0f);
            MsgItemInfo item = newInfo.GetComponent<MsgItemInfo>();
            if (item != null)
            {
                item.show(info);
            }
        }
    }
}
