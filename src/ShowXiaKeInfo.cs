/*
 * Fills a hero detail popup from a HeroObject. It sets the head icon from the hero's model
 * resource and an optional level image. Name, stats and description go into labels 1 to 6, and the
 * quality sets the stars and frame. Two type sprites come from GetAttTypeAndType, and close
 * destroys the popup.
 */
using UnityEngine;

public class ShowXiaKeInfo : MonoBehaviour
{
    public UITexture icon;
    /// <summary>
    /// Indexes 1 to 6 are written and index 0 is not, so the array needs at least seven entries.
    /// </summary>
    public UILabel2[] itemLabel;
    public UISprite[] xing;
    public UISprite[] heroType;
    public UISprite iconBG;
    public LevelImgManager levelImg;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showHero(HeroObject hero)
    {
        if (hero != null)
        {
            hero.Copy();
            icon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
            if(levelImg != null)
            {
                // The level shown is level plus specialLv, e.g. 40 and 5 display 45.
                levelImg.show(hero.level + hero.specialLv);
            }
            itemLabel[1].text = hero.name.ToString();
            itemLabel[2].text = hero.att.ToString();
            itemLabel[3].text = hero.def.ToString();
            itemLabel[4].text = hero.hp.ToString();
            itemLabel[5].text = hero.speed.ToString();
            itemLabel[6].text = hero.readme.ToString();

            HeroObject.SetLvStar(xing, hero.qual, true);

            // Qualities 1 to 7 each pick a frame sprite; other values leave it unchanged.
            switch (hero.qual)
            {
                case 1:
                    iconBG.spriteName = "NewUI_v001_rw_bs";
                    break;
                case 2:
                    iconBG.spriteName = "NewUI_v001_rw_ns";
                    break;
                case 3:
                    iconBG.spriteName = "NewUI_v001_rw_ls";
                    break;
                case 4:
                    iconBG.spriteName = "NewUI_v001_rw_zs";
                    break;
                case 5:
                    iconBG.spriteName = "NewUI_v001_rw_cs";
                    break;
                case 6:
                    iconBG.spriteName = "NewUI_v001_rw_hs";
                    break;
                case 7:
                    iconBG.spriteName = "NewUI_v001_rw_Hs1";
                    break;
            }

            string[] att_type = HeroObject.GetAttTypeAndType(hero);
            // The returned pair is used in reverse order: element 1 goes to heroType[0], element 0
            // to heroType[1].
            heroType[0].spriteName = att_type[1];
            heroType[1].spriteName = att_type[0];
        }
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
