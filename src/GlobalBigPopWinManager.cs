/*
 * Confirmation popup that shows a message's text and keeps a callback. Show publishes the instance
 * through the static manager field, and OnDisable clears it before destroying the object. YES runs
 * the callback and then closes.
 */
using UnityEngine;
using System;

public class GlobalBigPopWinManager : MonoBehaviour
{

    public static GlobalBigPopWinManager manager;
    public EventHandler handler;
    public UILabel labText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(MsgItem item, EventHandler handler)
    {
        manager = this;
        labText.text = item.value;
        this.handler = handler;
    }
    public void Click_YES()
    {
        // Without a handler, YES does nothing, not even closing the panel.
        if (handler != null)
        {
            handler(null, null);
            Click_NO();
        }
    }
    public void Click_NO()
    {
        GameData.HideMsgPanel();
    }
    void OnDisable()
    {
        manager = null;
        Destroy(this.gameObject);
    }
}
