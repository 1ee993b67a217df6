/*
 * Confirmation popup: Dismiss runs the first callback given to Show, with null sender and
 * arguments, and then destroys the popup through the static instance.
 */
using System;
using UnityEngine;

public class DismissPrf : MonoBehaviour
{
    private EventHandler[] handlers;

    public static GameObject dismissPrf;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Show(params EventHandler[] handlers)
    {
        this.handlers = handlers;
    }

    public void Dismiss()
    {
        if (handlers != null && handlers.Length > 0)
        {
            // Without a callback nothing runs and the popup stays open.
            handlers[0](null, null);
            Close();
        }
        else
        {
            Debug.Log("比较失败，没有回调对象");
        }
    }

    public void Close()
    {
        CloseDismissPrf();
    }

    public static void CreateDismissPrf( params EventHandler[] handlers)
    {
    }

    public static void CloseDismissPrf()
    {
        if (dismissPrf != null)
        {
            GameObject go = dismissPrf;
            dismissPrf = null;
            Destroy(go);
        }
    }
}
