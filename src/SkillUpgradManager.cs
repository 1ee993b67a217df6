/*
 * Skill upgrade screen: the player picks a fight-ready hero, then one of its two skills, then
 * moves skill books from the bag list into upgrade slots. UpSkill sends the hero, skill and book
 * ids with command 300029. The own slot takes only the book named by the skill's
 * specicalSkillBook, and the other slots take ordinary books. The shown success rate is the sum of
 * slot Num values, capped at 100. A slot keeps a link to its bag row so the count can be given
 * back, and a 300030 reply refreshes the bag rows, skill buttons and prestige.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class SkillUpgradManager : ManagerBase
{
    public UITexture currSkillIcon;
    public UILabel2[] labText;
    public SkillBtnInfo[] skillBtnInfo;
    public SkillUpgradBookInfo ownSkillUpgradBookInfo;
    public SkillUpgradBookInfo[] otherSkillUpgradBookInfo;
    public GameObject[] bookPanel;

    public GameObject[] heroPanel;
    public UISprite[] UpSkillBtn;
    public GameObject[] cwBut;
    public List<Goods> books;

    private SkillBtnInfo _currSkillBtnInfo;
    /// <summary>
    /// Setting this clears IsSelect on the previous button and sets it on the new one, so at most
    /// one skill button shows as selected; null just clears.
    /// </summary>
    public SkillBtnInfo currSkillBtnInfo
    {
        get { return _currSkillBtnInfo; }
        set
        {
            if (_currSkillBtnInfo != null)
            {
                _currSkillBtnInfo.IsSelect = false;
            }
            _currSkillBtnInfo = value;
            if (_currSkillBtnInfo != null)
            {
                _currSkillBtnInfo.IsSelect = true;
            }
        }
    }

    private SkillUpgradHeroInfo _currSkillUpgradHeroInfo;
    public SkillUpgradHeroInfo currSkillUpgradHeroInfo
    {
        get { return _currSkillUpgradHeroInfo; }
        set
        {
            if (_currSkillUpgradHeroInfo != null)
            {
                _currSkillUpgradHeroInfo.IsSelect = false;
            }
            _currSkillUpgradHeroInfo = value;
            if (_currSkillUpgradHeroInfo != null)
            {
                _currSkillUpgradHeroInfo.IsSelect = true;
            }
        }
    }


    // Use this for initialization
    void Start()
    {
        // Child components get their manager before CreatHeroInfo, which selects the first hero
        // and so fills the skill buttons.
        for (int i = 0; i < skillBtnInfo.Length; i++)
        {
            skillBtnInfo[i].manager = this;
        }

        ownSkillUpgradBookInfo.manager = this;
        for (int i = 0; i < otherSkillUpgradBookInfo.Length; i++)
        {
            otherSkillUpgradBookInfo[i].manager = this;
        }

        CreatHeroInfo();
        CreatBookInfo();
        // cwBut[0] is shown when any slot holds a book and cwBut[1] when none does.
        cwBut[0].SetActive(GetItemIds() != string.Empty);
        cwBut[1].SetActive(GetItemIds() == string.Empty);
        labText[1].text = GameData.role.xw.ToString();//威望
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clicks from rows arrive here and are routed by component type; a click on the already
    /// selected skill is ignored.
    /// </summary>
    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        if (obj is SkillUpgradHeroInfo)
        {
            ClickHero(obj as SkillUpgradHeroInfo);
        }
        else if (obj is SkillUpgradBookInfo)
        {
            ClickBook(obj as SkillUpgradBookInfo);
        }
        else if (obj is SkillBtnInfo)
        {
            if (!obj.Equals(currSkillBtnInfo))
            {
                ClickSkill(obj as SkillBtnInfo);
            }
        }
        else
        {
            Debug.Log(obj);
        }
    }

    //点击英雄
    public void ClickHero(SkillUpgradHeroInfo skillUpgradHeroInfo)
    {
        if (skillUpgradHeroInfo.hero != null)
        {
            currSkillUpgradHeroInfo = skillUpgradHeroInfo;
            // Button 0 always shows the normal skill and button 1 the rage skill; selecting button
            // 0 also clears the book slots.
            skillBtnInfo[0].Show(GameData.skillData[int.Parse(skillUpgradHeroInfo.hero.normalSkill)],skillUpgradHeroInfo.hero);
            skillBtnInfo[1].Show(GameData.skillData[int.Parse(skillUpgradHeroInfo.hero.rageSkill)],skillUpgradHeroInfo.hero);
            ClickSkill(skillBtnInfo[0]);
        }
        else
        {
            Debug.Log("英雄不见了？");
        }
    }

    //点击道具书籍
    public void ClickBook(SkillUpgradBookInfo skillUpgradBookInfo)
    {
        if (skillUpgradBookInfo != null)
        {
            // A bag book is moved into a slot; a book already in a slot is sent back to the bag by
            // ResetBook.
            if (skillUpgradBookInfo.isBBGoods)
            {
                // Level 12 is the cap, checked here and in ClickSkill and SortBookItem.
                if (currSkillBtnInfo.skill.level < 12)
                {
                    SkillUpgradBookInfo tempSkillUpgradBookInfo = null;
                    if (skillUpgradBookInfo.goods.sort == 3101) //指定书
                    {
                        // The own slot accepts a sort 3101 book only when it is empty and the
                        // book's baseId equals the selected skill's specicalSkillBook.
                        if (ownSkillUpgradBookInfo.goods == null && skillUpgradBookInfo.goods.baseId.Equals(currSkillBtnInfo.skill.specicalSkillBook))
                        {
                            tempSkillUpgradBookInfo = ownSkillUpgradBookInfo;
                        }
                    }
                    else if (skillUpgradBookInfo.goods.sort == 3100) //普通书
                    {
                        // Ordinary books take the first empty slot; with all slots full, none is
                        // chosen.
                        for (int i = 0; i < otherSkillUpgradBookInfo.Length; i++)
                        {
                            if (otherSkillUpgradBookInfo[i].goods == null)
                            {
                                tempSkillUpgradBookInfo = otherSkillUpgradBookInfo[i];
                                break;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(string.Format("sort不正确：{0}", skillUpgradBookInfo.goods.sort));
                    }

                    if (tempSkillUpgradBookInfo != null)
                    {
                        // One copy leaves the bag count, and the slot keeps a link to the bag row,
                        // which ResetBook uses to give it back.
                        skillUpgradBookInfo.goods.num--;
                        tempSkillUpgradBookInfo.Show(skillUpgradBookInfo.goods, skillUpgradBookInfo, false);
                    }
                    else
                    {
                        Debug.Log("相应位置已经有书了");
                    }
                }
                else
                {
                    Debug.Log("已经达到最高等级！");
                }
            }
            else
            {
                ResetBook(skillUpgradBookInfo);
            }
        }
        else
        {
            Debug.Log("技能格子没了？");
        }

        // SortBookItem runs now and again after 0.05 seconds; both runs also refresh the success
        // rate label.
        Invoke("SortBookItem", 0.05f);
        SortBookItem();
        cwBut[0].SetActive(GetItemIds() != string.Empty);
        cwBut[1].SetActive(GetItemIds() == string.Empty);
    }

    //点击技能
    public void ClickSkill(SkillBtnInfo skillBtnInfo)
    {
        if (skillBtnInfo.skill != null)
        {
            currSkillBtnInfo = skillBtnInfo;
            // Changing skill empties all slots and returns their books, so no slot keeps a book
            // checked against the previous skill.
            ClearBooks();
            currSkillIcon.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[skillBtnInfo.skill.id].iconName);
            if (currSkillBtnInfo.skill.level < 12)
            {
                labText[0].text = "成功率：0%";
            }
            else
            {
                labText[0].text = "最高等级";
            }

            labText[2].text = skillBtnInfo.skill.NeedPrestige.ToString();
        }
        else
        {
            Debug.Log("技能不见了？");
        }
    }

    //清空书
    public void ClearBooks()
    {
        ResetBook(ownSkillUpgradBookInfo);
        cwBut[0].SetActive(false);
        cwBut[1].SetActive(true);

        for (int i = 0; i < otherSkillUpgradBookInfo.Length; i++)
        {
            ResetBook(otherSkillUpgradBookInfo[i]);
        }

        SortBookItem();

    }

    public void ResetBook(SkillUpgradBookInfo info)
    {
        // Only a slot with a book and a link to its bag row is reset: the bag row's count goes up
        // by one, the row is reactivated and redrawn, and the slot is emptied.
        if (info.goods != null && info.bbSkillUpgradBookInfo != null)
        {
            info.bbSkillUpgradBookInfo.goods.num++;
            info.bbSkillUpgradBookInfo.gameObject.SetActive(true);
            info.bbSkillUpgradBookInfo.Show(info.bbSkillUpgradBookInfo.goods, null, true);
            info.Show(null, null, false);
        }

        Invoke("SortBookItem", 0.05f);
    }

    //创建书集合
    public void CreatBookInfo()
    {
        // Only bag goods with sort 3100 or 3101 are listed, ordered by ascending quality through
        // CompareTo.
        books = GameData.BBGoods.FindAll(x => x.sort == 3100 || x.sort == 3101);
        for (int i = 0; i < bookPanel[0].transform.childCount; i++)
        {
            Destroy(bookPanel[0].transform.GetChild(i).gameObject);
        }

        books.Sort(CompareTo);
        for (int i = 0; i < books.Count; i++)
        {

            GameObject gameObject = Instantiate(bookPanel[1]) as GameObject;
            gameObject.transform.parent = bookPanel[0].transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            SkillUpgradBookInfo skillUpgradBookInfo = gameObject.GetComponent<SkillUpgradBookInfo>();
            skillUpgradBookInfo.manager = this;
            // isSelect is reset on each book before its row is shown.
            books[i].isSelect = false;
            skillUpgradBookInfo.Show(books[i], null, true);
            gameObject.SetActive(true);




        }

       
        // Destroy is deferred to the end of the frame, so the grid is laid out a moment later
        // without the old rows.
        Invoke("SortBookItem", 0.05f);
    }

    public int CompareTo(Goods goods, Goods goods1)
    {
        // Returns a negative, zero or positive value as goods' qual is below, equal to or above
        // goods1's, giving an ascending sort.
        return goods.qual.CompareTo(goods1.qual);
    }

    //创建英雄信息
    public void CreatHeroInfo()
    {
        // Only heroes with canFight equal to 1 are listed, in HeroObject's default order; the
        // first one is selected while the rows are built.
        List<HeroObject> list = new List<HeroObject>(GameData.heros).FindAll(x => x.canFight == 1);
        list.Sort();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject gameObject = Instantiate(heroPanel[1]) as GameObject;
            gameObject.transform.parent = heroPanel[0].transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            SkillUpgradHeroInfo skillUpgradHeroInfo = gameObject.GetComponent<SkillUpgradHeroInfo>();
            skillUpgradHeroInfo.manager = this;
            skillUpgradHeroInfo.Show(list[i]);
            if (i == 0)
            {
                ClickHero(skillUpgradHeroInfo);
            }
            gameObject.SetActive(true);
        }

        heroPanel[0].GetComponent<UIGrid>().RepositionByAll();
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // For command 300030, bag rows whose count reached zero are destroyed, the others are
        // redrawn, and the current hero's skill buttons and selected skill are refreshed.
        if (data.C == 300030)
        {
            for (int i = 0; i < bookPanel[0].transform.childCount; i++)
            {
                SkillUpgradBookInfo skillUpgradBookInfo = bookPanel[0].transform.GetChild(i).gameObject.GetComponent<SkillUpgradBookInfo>();
                if (skillUpgradBookInfo.goods.num == 0)
                {
                    Destroy(bookPanel[0].transform.GetChild(i).gameObject);
                }
                else
                {
                    skillUpgradBookInfo.Show(skillUpgradBookInfo.goods, null, true);
                }
            }
            Invoke("SortBookItem", 0.05f);
            skillBtnInfo[0].Show(GameData.skillData[int.Parse(currSkillUpgradHeroInfo.hero.normalSkill)], currSkillUpgradHeroInfo.hero);
            skillBtnInfo[1].Show(GameData.skillData[int.Parse(currSkillUpgradHeroInfo.hero.rageSkill)], currSkillUpgradHeroInfo.hero);
            ClickSkill(currSkillBtnInfo);
        }
        // Prestige is refreshed on every reply, whatever its command.
        labText[1].text = GameData.role.xw.ToString();//威望
    }

    public void SortBookItem()
    {
        bookPanel[0].GetComponent<UIGrid>().Reposition();
        int num = 0;
        // Slot Num values 30, 40 and 50 sum to 120, which is shown as 100%.
        for (int i = 0; i < otherSkillUpgradBookInfo.Length; i++)
        {
            num += otherSkillUpgradBookInfo[i].Num;
        }
        num += ownSkillUpgradBookInfo.Num;
        if (num > 100)
        {
            num = 100;
        }
        // Reads currSkillBtnInfo, so a skill must already be selected before this runs.
        if (currSkillBtnInfo.skill.level < 12)
        {
            labText[0].text = string.Format("成功率：{0}%", num);
        }
        else
        {
            labText[0].text = "最高等级";
        }
    }

    public void UpSkill()
    {
        LoadDataBase.profilerPanel = this;
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 300029);
        eeJson.setValue("heroId", currSkillUpgradHeroInfo.hero.id);
        eeJson.setValue("skillId", currSkillBtnInfo.skill.id);
        // itemIds is read before ClearBooks empties the slots and returns the placed books' counts
        // to their bag rows; reversing the order would send an empty list.
        eeJson.setValue("itemIds", GetItemIds());
        LoadDataBase.loadDataBase.SendData(new UpSkillInfo(eeJson));
        //清空书
        ClearBooks();
    }

    //获取道具配置
    string GetItemIds()
    {
        // Joins the own-slot and other-slot goods ids with commas, so own 5 and one other 7 give
        // "5,7"; no books give an empty string, which callers use to toggle cwBut.
        string itemIds = string.Empty;

        if (ownSkillUpgradBookInfo != null && ownSkillUpgradBookInfo.goods != null)
        {
            itemIds += ownSkillUpgradBookInfo.goods.id + ",";
        }
        for (int i = 0; i < otherSkillUpgradBookInfo.Length; i++)
        {
            if (otherSkillUpgradBookInfo[i] != null && otherSkillUpgradBookInfo[i].goods != null)
            {
                itemIds += otherSkillUpgradBookInfo[i].goods.id + ",";
            }
        }
        if (itemIds != string.Empty)
        {
            // Drops the trailing comma left by the loop.
            itemIds = itemIds.Substring(0, itemIds.Length - 1);
        }
        return itemIds;
    }
}
