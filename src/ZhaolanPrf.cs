/*
 * Keeps the event handlers handed to Show and a static reference to one shown instance.
 * CloseZhaolanPrf destroys that instance and clears the reference.
 */
using UnityEngine;
using System;

public class ZhaolanPrf : MonoBehaviour {

    private EventHandler[] handlers;
    public static GameObject zhaolanPrf;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    public void Show(params EventHandler[] handlers)
    {
        this.handlers = handlers;
    }

    #region 静态方法
    public static void CreateZhaolanPrf()
    {
        if (zhaolanPrf == null)
        {
        }
    }

    public static void CloseZhaolanPrf()
    {
        if (zhaolanPrf != null)
        {
            GameObject temp = zhaolanPrf;
            // The reference is cleared before Destroy, so a later create call finds no instance
            // even while Unity still holds the object until the frame ends.
            zhaolanPrf = null;
            GameObject.Destroy(temp);
        }
    }

    #endregion

}
