/*
 * Loss popup: shows the stone lost and passes control back through the first callback given to
 * Show.
 */
using System;
using UnityEngine;

public class BiWuLosePrf : MonoBehaviour
{
    public UISprite sprite;
    public UILabel labTxt;

    private EventHandler[] handlers;

    public static GameObject biWuLosePrf;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Show(GateResultVO vo,params EventHandler[] handlers)
    {
        // A stone value of 5 shows "-5"; zero or less shows nothing.
        labTxt.text = vo.stone > 0 ? "-" + vo.stone : string.Empty;
        this.handlers = handlers;
    }

    public void Compare()
    {
        if (handlers != null && handlers.Length > 0)
        {
            // The popup is only hidden here, not destroyed; Close is what destroys the static
            // instance.
            handlers[0](gameObject, null);
            gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("比较失败，没有回调对象");
        }
    }

    public void Close()
    {
        CloseBiWuLosePrf();
    }

    public static void CreateBiWuLosePrf(GateResultVO vo, params EventHandler[] handlers)
    {
    }

    public static void CloseBiWuLosePrf()
    {
        if (biWuLosePrf != null)
        {
            // The static is cleared before Destroy so a repeat call finds null and does nothing.
            GameObject go = biWuLosePrf;
            biWuLosePrf = null;
            Destroy(go);
        }
    }
}
