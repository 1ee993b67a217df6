/*
 * Fills one opponent entry in a duel list from a RolesItem: name and level, six lineup slots, and
 * the fighting-power digits as sprites. heroList is a comma list of pairs, an id followed by a
 * value for leveImg. Each id is looked up first in robot data and then in hero data. seDel must be
 * set before Show for the per-slot star and quality number to be updated.
 */
using UnityEngine;

public class DuelItem : MonoBehaviour
{
    public UISprite[] zdl;
    public UILabel[] labText;
    public UITexture texture;
    public UITexture[] heroIcon;
    public UISprite[] typeBg;
    public LevelImgManager[] leveImg;
    public UILabel[] heroName;
    public GameObject[] type;
    public UISprite[] attType;
    public UISprite[] xkType;
    public UISprite[] xinxin;
    public UILabel[] xinNum;
    private bool del;
    public string heroId;

    public bool seDel
    {
        set
        {
            del = value;
        }
    }

    public void Show(RolesItem role)
    {
        labText[0].text = role.name;
        labText[1].text = "Lv." + role.lv;
        // At least 12 entries are needed, one pair for each of six slots; for example,
        // "101,3,0,0,..." gives slot 0 id 101 with value 3 and leaves slot 1 empty (id 0).
        string[] heroArray = role.heroList.Split(',');
        for (int i = 0; i < 6; i++)
        {
            int heroIdTemp = int.Parse(heroArray[i * 2]);
            RobotObject robot = null;
            HeroObject hero = null;
            // Robot keys are strings and are checked first, while hero keys are ints; if neither
            // matches, both stay null.
            if (GameData.robotData.ContainsKey(heroArray[i * 2]))
            {
                robot = GameData.robotData[heroArray[i * 2]];
            }
            else if (GameData.heroData2.ContainsKey(heroIdTemp))
            {
                hero = GameData.heroData2[heroIdTemp];
            }
            // An id of 0 marks an empty slot: its level image is deactivated, though show is still
            // called, and the slot's widgets are hidden.
            if (heroIdTemp == 0)
                leveImg[i].active = false;
            leveImg[i].show(int.Parse(heroArray[i * 2 + 1]));
            heroName[i].gameObject.SetActive(heroIdTemp > 0);
            heroIcon[i].gameObject.SetActive(heroIdTemp > 0);
            xkType[i].gameObject.SetActive(heroIdTemp > 0);
            attType[i].gameObject.SetActive(heroIdTemp > 0);
            type[i].gameObject.SetActive(heroIdTemp > 0);
            typeBg[i].gameObject.SetActive(heroIdTemp > 0);
            // The star widgets are touched only when del is set; otherwise they keep their
            // previous state.
            if (del)
            {
                xinxin[i].gameObject.SetActive(heroIdTemp > 0);
                xinNum[i].gameObject.SetActive(heroIdTemp > 0);
            }

            if (heroIdTemp > 0)
            {
                // An exception while filling a slot is caught and logged, so the other slots are
                // still processed.
                try
                {
                    string[] str = hero != null ? HeroObject.GetAttTypeAndType(hero) : HeroObject.GetAttTypeAndType(new HeroObject()
                    {
                        type = int.Parse(robot.type),
                        attType = int.Parse(robot.attType)
                    });
                    xkType[i].spriteName = str[0];
                    attType[i].spriteName = str[1];
                    heroName[i].text = hero != null ? hero.name : robot.name;
                    heroIcon[i].aynascMainTexture = IconManager.getHeadIcon
                        (ClientResData.getClientRes(hero != null ? hero.modeId : robot.resId).iconName);
                    // Quality 1 to 7 picks the background frame; any other value keeps the
                    // previous sprite.
                    switch (GameData.heroData2[heroIdTemp].qual)
                    {
                        case 1: typeBg[i].spriteName = "NewUI_v001_rw_bs"; break;
                        case 2: typeBg[i].spriteName = "NewUI_v001_rw_ns"; break;
                        case 3: typeBg[i].spriteName = "NewUI_v001_rw_ls"; break;
                        case 4: typeBg[i].spriteName = "NewUI_v001_rw_zs"; break;
                        case 5: typeBg[i].spriteName = "NewUI_v001_rw_cs"; break;
                        case 6: typeBg[i].spriteName = "NewUI_v001_rw_hs"; break;
                        case 7: typeBg[i].spriteName = "NewUI_v001_rw_Hs1"; break;
                    }
                    if (del)
                    {
                        xinNum[i].text = GameData.heroData2[heroIdTemp].qual.ToString();
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
            else
            {
                heroName[i].text = string.Empty;
            }
        }
        // GetNumber splits fighting power into sprite names, and the zdl sprites beyond the digit
        // count are hidden.
        string[] fightArray = GameData.GetNumber(role.fighting);
        for (int i = 0; i < zdl.Length; i++)
        {
            zdl[i].gameObject.SetActive(i < fightArray.Length);
            if (i < fightArray.Length)
            {
                zdl[i].spriteName = fightArray[i];
            }
        }
        // Stores the role id so the entry can be identified after Show.
        heroId = role.id;
    }
}
