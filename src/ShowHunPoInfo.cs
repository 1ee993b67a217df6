/*
 * Fills a popup for a HeroSoulItem: the catalogue name, the count and the description go into
 * three labels. The icon is the head image of the hero named by the catalogue entry's
 * rechargeHero, and the stars and background frame follow the item's quality. close destroys the
 * popup.
 */
using UnityEngine;

public class ShowHunPoInfo : MonoBehaviour
{

    public UITexture hunPoIcon;

    public UISprite iconBG;

    /// <summary>
    /// Indexes 0, 1 and 2 are written, so at least three labels must be assigned.
    /// </summary>
    public UILabel2[] hunPoLabel;

    public UISprite[] xing;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showHunPo(HeroSoulItem hero)
    {
        if (hero != null)
        {
            // Name, description and the linked hero all come from the catalogue entry for itemId,
            // not from the item itself.
            Goods hunPoData = GameData.allGoods[hero.itemId];
            hunPoData.GetDate();

            hero.SetData();
            hunPoLabel[0].text = hunPoData.name;
            hunPoLabel[1].text = "数量：" + hero.num.ToString();
            hunPoLabel[2].text = hunPoData.readme1;

            HeroObject xiakeData = GameData.heroData2[hunPoData.rechargeHero];
            hunPoIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(xiakeData.modeId).iconName);

            HeroObject.SetLvStar(xing, hero.qual, true);


            // Qualities 1 to 7 each pick a frame sprite; any other value leaves the current
            // sprite.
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
        }
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
