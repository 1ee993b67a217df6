/*
 * Switches between three pages, each with a tab sprite. ToQH, ToXL and ToMJ only record the wanted
 * page in need. Update, which also runs in the editor, applies a change: it hides all pages and
 * sets every tab to entry 0, then shows the chosen page with its tab set to entry 1. Each
 * sprite-name array therefore needs at least two entries.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Equip : MonoBehaviour
{
    public UISprite qhSP;
    public UISprite xlSP;
    public UISprite mjSP;


    public string[] qhTP;
    public string[] xlTP;
    public string[] mjTP;
    public GameObject qiangHua;
    public GameObject xieLian;
    public GameObject miJi;


    public enum ShowParent
    {
        QH, XL, MJ
    }
    public ShowParent now = ShowParent.QH;
    /// <summary>
    /// now and need start equal, so nothing is applied until a different page is requested; the
    /// initial scene state must already match QH.
    /// </summary>
    public ShowParent need = ShowParent.QH;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (now != need)
        {
            now = need;
            qiangHua.SetActive(false);
            xieLian.SetActive(false);
            miJi.SetActive(false);
            qhSP.spriteName = qhTP[0];
            xlSP.spriteName = xlTP[0];
            mjSP.spriteName = mjTP[0];
            switch (now)
            {
                case ShowParent.QH:
                    qiangHua.SetActive(true);
                    qhSP.spriteName = qhTP[1];
                    break;
                case ShowParent.MJ:
                    miJi.SetActive(true);
                    mjSP.spriteName = mjTP[1];
                    break;
                case ShowParent.XL:
                    xieLian.SetActive(true);
                    xlSP.spriteName = xlTP[1];
                    break;
            }
        }
    }

    public void ToQH()
    {
        need = ShowParent.QH;
    }

    public void ToXL()
    {
        need = ShowParent.XL;
    }

    public void ToMJ()
    {
        need = ShowParent.MJ;
    }
}
