/*
 * Drives one card of the soul grid and the swipe paging over it. show sets the card from a type
 * code (1 empty, 2 recruit, 3 breakthrough) and fills in name, class text, icon, skill names, soul
 * counts and stars from the hero. getZhaoMu and getTuPo pass the stored entry or hero on to the
 * manager or the breakthrough panel. OnPress turns a horizontal drag into a page step that moves
 * the manager's grid and page label.
 */
using UnityEngine;

/// <summary>
/// 魂魄脚本
/// </summary>
public class HunPoItem : MonoBehaviour
{
    //0.HeroNull 1.HeroInfos;
    public GameObject[] cardState;

    public UILabel[] heroItem;

    public UISprite[] xinxin;

    public DuelRewardGoodsItem HeroIcon;

    public HeroSoulItem heroSoulItem;

    public HeroSoulManager manager;

    private HeroObject hero;

    /// <summary>
    /// Soul count and target from the last show call, handed to the breakthrough panel by getTuPo.
    /// </summary>
    private int currNum;
    private int toNum;
    private Vector2 offVec;

	// Use this for initialization
	void Start () {
	}

    #region 更新
    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    public void show(int type,HeroObject hero,int hasNum, int needNum)
    {
        this.hero = hero;
        currNum = hasNum;
        toNum = needNum;
        // cardState slots: 0 empty slot, 1 hero info, 2 recruit ready, 3 breakthrough ready, 4
        // breakthrough-only parts. The ready slots need hasNum >= needNum, so 12 of 10 on a type 2
        // card turns on slot 2 only.
        cardState[0].SetActive(type == 1);
        cardState[1].SetActive(type != 1);
        cardState[2].SetActive(type == 2 && hasNum >= needNum);
        cardState[3].SetActive(type == 3 && hasNum >= needNum);

        cardState[4].SetActive(type == 3);
        // Empty cards pass a null hero, so text, icon and stars are left as they were on the
        // hidden info part.
        if (hero != null)
        {
            heroItem[0].text = hero.name;
            heroItem[1].text = heroType(hero);
            HeroIcon.hero = hero;
            HeroIcon.showHeroType(hero);
            // Level text appears only on type 3: level 40 with specialLv 2 reads 40+2, and with
            // specialLv 0 reads 40.
            HeroIcon.Show(ClientResData.getClientRes(hero.modeId).iconName, string.Empty, string.Empty, type==3?string.Format("{0}{1}",hero.level, hero.specialLv > 0 ? "+" + hero.specialLv : string.Empty):string.Empty);
            if (hero.normalSkill != null && hero.normalSkill != string.Empty)
            {
                // Skill fields hold numeric ids as strings into skillData; the color channels come
                // back as 0-255 and are divided by 255 for Color.
                float[] attType = HeroObject.GetSkillFontColor(GameData.skillData[int.Parse(hero.normalSkill)].qual);
                heroItem[2].color = new Color(attType[0] / 255, attType[1] / 255, attType[2] / 255, 1);
                heroItem[2].effectStyle = UILabel.Effect.Outline;
                heroItem[2].text = GameData.skillData[int.Parse(hero.normalSkill)].name;
            }
            if (hero.rageSkill != null && hero.rageSkill != string.Empty)
            {
                float[] attType = HeroObject.GetSkillFontColor(GameData.skillData[int.Parse(hero.rageSkill)].qual);
                heroItem[3].color = new Color(attType[0] / 255, attType[1] / 255, attType[2] / 255, 1);
                heroItem[3].effectStyle = UILabel.Effect.Outline;
                heroItem[3].text = GameData.skillData[int.Parse(hero.rageSkill)].name;
            }
            heroItem[4].text = string.Format("已拥有魂魄 {0}", hasNum);
            if (type == 2)
                heroItem[5].text = string.Format("魂魄达到{0}可招募", needNum);
            if (type == 3)
                heroItem[5].text = string.Format("魂魄达到{0}可突破", needNum);

            // Green once the count reaches the target, red below it.
            if (hasNum >= needNum)
            {
                heroItem[5].color = Color.green;
            }
            else
            {
                heroItem[5].color = Color.red;
            }

            //星级
            for (int i = 0; i < 5; i++)
            {
                // The first five stars follow qual up to 5; qual 6 and 7 also show sprites 5 and 6
                // with a different sprite name on 5, and any other qual hides both.
                xinxin[i].gameObject.SetActive(i < hero.qual);
            }
            if (hero.qual == 6)
            {
                xinxin[5].gameObject.SetActive(true);
                xinxin[6].gameObject.SetActive(true);
                xinxin[5].spriteName = "NewUI_v001_rw_Z";
            }
            else if (hero.qual == 7)
            {
                xinxin[5].gameObject.SetActive(true);
                xinxin[6].gameObject.SetActive(true);
                xinxin[5].spriteName = "NewUI_v001_RW_shen";
            }
            else
            {
                xinxin[5].gameObject.SetActive(false);
                xinxin[6].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds style/role text: type 1 with attType 2 gives 内功/攻击型; a value outside 1-3 leaves that
    /// half empty, since a null string concatenates as empty.
    /// </summary>
    public static string heroType(HeroObject hero)
    {
        string[] temp = new string[2];
        switch (hero.type)
        {
            case 1://攻击型
                temp[0] = "攻击型";
                break;
            case 2://防御型
                temp[0] = "防御型";
                break;
            case 3://辅助型
                temp[0] = "辅助型";
                break;
        }
        switch (hero.attType)
        {
            case 1://物理
                temp[1] = "外功";
                break;
            case 2://气
                temp[1] = "内功";
                break;
            case 3://线功
                temp[1] = "奇门";
                break;
        }
        string school = temp[1] + "/" + temp[0];
        return school;
    }
    public void getZhaoMu()
    {
        manager.GetHero(heroSoulItem);
    }
    
    public void getTuPo()
    {
        // The panel is opened and filled from this card before preview request 300027 goes out
        // with the hero's id.
        TuPoItemInfo.ShowTuPoItemInfo();
        TuPoItemInfo tpi = TuPoItemInfo.tuPoItemInfo.GetComponent<TuPoItemInfo>();
        tpi.currHero = hero;
        tpi.currLevel = hero.specialLv;
        tpi.currNum = currNum;
        tpi.toNum = toNum;
        tpi.mBase = manager;

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c",300027);
        json.setValue("heroId",hero.id);
        LoadDataBase.loadDataBase.SendData(new SoulPreviewInfo(json));
    }

    #region 拖动英雄详细信息
    private void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }

    private void OnPress(bool press)
    {
        if (press)
        {
            // A press resets the total. On release, more than 10 to the right goes back a page,
            // more than 10 to the left goes forward, and smaller drags do nothing.
            offVec = Vector2.zero;
        }
        else
        {
            if (offVec.x > 10)
            {
                Up();
            }
            else if (offVec.x < -10)
            {
                Down();
            }
        }
    }

    public void Up()
    {
        if (manager.index > 1)
        {
            manager.index--;
            // Target x = (index-1)*4*-313-470: page 2 gives -1252-470 = -1722, page 1 gives -470.
            manager.panel[0].GetComponent<UIDraggablePanel>().springToPos(new Vector3((manager.index - 1) * 4 * -313 - 470, -20));
            manager.labTxt.text = string.Format("{0}/{1}", GameData.role.heroSoulList.Count > 0 ? manager.index : 0, manager.maxPages);
        }
    }

    public void Down()
    {
        // Stops at maxPages, just as Up stops at page 1.
        if (manager.index < manager.maxPages)
        {
            manager.index++;
            manager.panel[0].GetComponent<UIDraggablePanel>().springToPos(new Vector3((manager.index - 1) * 4 * -313 - 470, -20));
            manager.labTxt.text = string.Format("{0}/{1}", GameData.role.heroSoulList.Count > 0 ? manager.index : 0, manager.maxPages);
        }
    }
    #endregion

}
