/*
 * Shows one hero's name, head icon and on-field marker, and forwards clicks to a ShowFigure. Start
 * loads the icon atlas, routes button clicks to Onclick by name, and records the bitmap's original
 * colour. ResetData greys the bitmap and Onclick restores the colour. ChangeData retries every
 * 0.01 s until the atlas has loaded.
 */
using UnityEngine;


public class ShowHeroIcon : MonoBehaviour
{
    public UIAtlas h;
    public ShowFigure show;
    public HeroObject showHero;
    public UILabel name;
    public UITexture bitmap;
    public Color befor;

    public UISprite WarState;

    void Start()
    {
        GameObject go = Resources.Load("GUI/Hero/Icon1") as GameObject;
        if (go != null)
        {
            h = go.GetComponent<UIAtlas>();
            UIButtonMessage bt = gameObject.AddComponent<UIButtonMessage>();
            bt.target = gameObject;
            bt.functionName = "Onclick";
            if (bitmap != null)
            {
                Debug.Log("bitmap ---------");
                befor = bitmap.color;
            }
        }
    }
    public bool isOk;
    public void Onclick()
    {
        Debug.Log("dianj");
        // Clicks are ignored until both a ShowFigure and a hero are assigned.
        if (show != null&&showHero!=null)
        {
            isOk = true;
            bitmap.color = befor; 
            show.OnClickIcon(transform);
        }
    }

    public void ResetData()
    {
        bitmap.color = Color.grey;
        isOk = false;
    }

    public void ChangeData()
    {
        name.text= showHero.name;
        if (h != null)
        {
            HeroObject myhero = GetHeroData(showHero.baseId);
            bitmap.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(myhero.modeId).iconName);
            if (showHero.position > 0)
            {
                WarState.gameObject.SetActive(true);
                // Clears and reassigns the same atlas, then restores the sprite name, before the
                // on-field marker is shown.
                UIAtlas temp = WarState.atlas;
                string name = WarState.spriteName;
                WarState.atlas = null;
                WarState.atlas = temp;
                WarState.spriteName = name;
            }
            else
            {
                WarState.gameObject.SetActive(false);
            }
        }
        else
        {
            Invoke("ChangeData", 0.01f);
        }      
    }
    public HeroObject GetHeroData(int id)
    {
        // Indexes heroData2 directly, so an unknown id throws KeyNotFoundException.
        HeroObject hero = GameData.heroData2[id];
        return hero;
    }
}
