/*
 * Keeps a static handle to the live countdown button so other code can remove it: Start registers
 * the instance, sets isShow and calls SetTimeLab every 0.01 seconds, and DestroyBtn clears the
 * handle before destroying the button's object.
 */
using UnityEngine;

public class BtnCountdown : MonoBehaviour
{
    public static BtnCountdown btnCountdown;
    public UILabel labText;
    public GameObject[] panel;
    public UISprite[] sprite;
    public static bool isShow;
    public GameObject UI
    {
        get;
        set;
    }
    // Use this for initialization
    void Start()
    {
        isShow = true;
        btnCountdown = this;
        InvokeRepeating("SetTimeLab", 0.01f, 0.01f);
    }
    public void OpenDuelManager()
    {
    }
    public void SetTimeLab()
    {
    }
    public static void DestroyBtn()
    {
        if (btnCountdown != null)
        {
            GameObject temp = btnCountdown.gameObject;
            btnCountdown = null;
            Destroy(temp);
        }
    }
}
