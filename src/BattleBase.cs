/*
 * Base for battle-result panels; subclasses override show and call this version, which sets each
 * star icon lit or dimmed by score.
 */
using UnityEngine;

public class BattleBase : MonoBehaviour 
{
    public BattleResultUI mParentUI;

    public GameObject[] star;

    public virtual void dealWithData(ResultDataBase data)
    { 
    }
    public virtual void show(ResultDataBase data)
    {
        for (int i = 0; i < star.Length; i++)
        {
            UISprite icon = star[i].transform.FindChild("exp").gameObject.GetComponent<UISprite>();
            // With score 2 and three stars, stars 0 and 1 get the lit sprite and star 2 the dim
            // one.
            if (i < data.score)
            {
                icon.spriteName = "NewUI_v001_battalMainUI_xing";
            }
            else
            {
                icon.spriteName = "NewUI_v001_battalMainUI_xing2";
            }
        }
    }
}
