/*
 * Shows or hides its own GameObject, and puts every GameObject in a list, with all its children,
 * on showLayer through ShowDingth.setLayer.
 */
using UnityEngine;
using System.Collections;

public class LightShow : MonoBehaviour
{
    public int showLayer;

    public void setLight(bool no)
    {
        gameObject.SetActive(no);
    }

    public void ShowHero(System.Collections.ArrayList showHero)
    {
        for (int i = 0; i < showHero.Count; i++)
        {
            ShowDingth dingth = ((GameObject)showHero[i]).GetComponent<ShowDingth>();
            dingth.setLayer(showLayer);
        }
    }
}
