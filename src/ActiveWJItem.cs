/*
 * Fills one hero row from a WarHeroData record: the hero's attack, level and name, the level and
 * name of its normal and rage skills, a head icon taken from its base hero, and a background
 * sprite chosen by quality.
 */
using UnityEngine;

public class ActiveWJItem : MonoBehaviour
{
    public UILabel[] labText;
    public UITexture sprite;
    public UISprite background;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show(WarHeroData whData)
    {
        // Every field below depends on this lookup; when no hero matches whData.pid the row keeps
        // whatever it showed before.
        HeroObject heroObject = GameData.GetHeroData(whData.pid);

        if (heroObject != null)
        {
            labText[0].text = whData.att.ToString();
            labText[1].text = whData.level.ToString();
            labText[2].text = whData.name;
            // normalSkill and rageSkill are stored as strings and parsed to index skillData, so a
            // non-numeric value throws FormatException here.
            labText[3].text = GameData.skillData[int.Parse(heroObject.normalSkill)].level + "级";
            labText[4].text = GameData.skillData[int.Parse(heroObject.normalSkill)].name;
            labText[5].text = GameData.skillData[int.Parse(heroObject.rageSkill)].level + "级";
            labText[6].text = GameData.skillData[int.Parse(heroObject.rageSkill)].name;
            // The icon comes from the base hero's model entry, not from heroObject itself.
            HeroObject baseHero = GameData.GetHeroData(heroObject.baseId);
            sprite.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(baseHero.modeId).iconName);
            if (background != null)
            {
                // Quality 1 to 7 each map to their own frame; any other value leaves the current
                // spriteName unchanged.
                switch (heroObject.qual)
                {
                    case 1:
                        background.spriteName = "NewUI_v001_B";
                        break;
                    case 2:
                        background.spriteName = "NewUI_v001_l";
                        break;
                    case 3:
                        background.spriteName = "NewUI_v001_n";
                        break;
                    case 4:
                        background.spriteName = "NewUI_v001_z";
                        break;
                    case 5:
                        background.spriteName = "NewUI_v001_c";
                        break;
                    case 6:
                        background.spriteName = "NewUI_v001_h";
                        break;
                    case 7:
                        background.spriteName = "NewUI_v001_hs";
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
