/*
 * Shows queued MsgItems as number popups, one per second. Show(item) queues an item, and the timed
 * Show() takes the oldest and asks ResManager for the ClipFlyNumber UI. creteUI instantiates it
 * under GameData.IdtParent and passes the item with its value parsed as an integer.
 */
using UnityEngine;

public class MsgNumberManager : MonoBehaviour {
    System.DateTime time = System.DateTime.Now;
    System.Collections.Generic.List<MsgItem> msgItems = new System.Collections.Generic.List<MsgItem>();
    bool isFirst = true;
	// Use this for initialization
	void Start () {
        InvokeRepeating("Show", 1f, 1f);
	}
    public void Show(MsgItem item)
    {
        lock (msgItems)
        {
            msgItems.Add(item);
        }
    }
    public void Show()
    {
        if (msgItems.Count > 0)
        {
            var mi = msgItems[0];
            lock (msgItems)
            {
                msgItems.RemoveAt(0);
            }
            // The item travels through the params array and comes back to creteUI as parm[0].
            ResManager.createRes("WXQY/assets/ui/ClipFlyNumber.ui", "uiRoot", "GUI/ClipFlyNumber/prefab/uiRoot", new onCreateOK(creteUI), mi);
        }
    }
    static void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        // Without a parent object, the dequeued item is dropped.
        if (GameData.IdtParent == null) { return; }
        if (resObj)
        {
            GameObject Gui = UnityEngine.Object.Instantiate(resObj) as GameObject;
            if (Gui)
            {
                Gui.transform.parent = GameData.IdtParent.transform;
                Gui.transform.localScale = Vector3.one;
                Gui.transform.localPosition = default(Vector3);
                MsgNumberInfo mni = Gui.GetComponent<MsgNumberInfo>();
                MsgItem mItem = (MsgItem)parm[0];
                mni.Show(mItem, int.Parse(mItem.value));
            }
        }
        
    }
}
