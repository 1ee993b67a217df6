/*
 * Keeps the player's hero soul list sorted and lays it out as pages of cards. HeroSoulItem works
 * out which hero each soul entry stands for, whether the player owns it, and a Sort rank from its
 * count. HeroSoulManager refreshes and sorts GameData.role.heroSoulList on enable, fills the grid
 * with HunPoItem cards, and sends recruit and breakthrough requests. Server replies reach
 * UpDataPanel through LoadDataBase.profilerPanel, which OnEnable points at this manager, and codes
 * 300024 and 300026 rerun the whole refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroSoulItem : EEJsonObjectInterface, System.IComparable
{
    /// <summary>
    /// 英雄组id,可从allheroinfogroup表查到
    /// </summary>
    public int id;
    /// <summary>
    /// 拥有魂魄数量
    /// </summary>
    public int num;
    /// <summary>
    /// 魂魄代表的的道具id
    /// </summary>
    public string itemId;
    /// <summary>
    /// 魂魄代表的物品id,可从item表查到
    /// </summary>
    public int heroId;

    public int Sort;

    public int qual;

    public HeroObject hero;

    public bool isHave;
    /// <summary>
    /// 比较使用
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        HeroSoulItem temp = obj as HeroSoulItem;
        if (temp.Sort != this.Sort)
        {
            return temp.Sort.CompareTo(this.Sort);
        }
        else
        {
            if (temp.qual != qual)
            {
                return temp.qual.CompareTo(qual);
            }
            else
                return temp.num.CompareTo(num);
        }
    }

    /// <summary>
    /// Must be rerun whenever owned heroes or num change. The hero is the first owned hero whose
    /// groupid equals id; with none owned, it is the template hero named by the goods entry's
    /// rechargeHero.
    /// </summary>
    public void SetData()
    {
        List<HeroObject> heros = new List<HeroObject>(GameData.heros).FindAll(x=>x.groupid == id);
        isHave = heros.Count > 0;
        if (heros.Count == 0)
        {
            hero = GameData.heroData2[GameData.allGoods[itemId].rechargeHero];
        }
        else
        {
            hero = heros[0];
        }

        //如果有这个英雄
        if (isHave)
        {
            // Sort ranks: 5 for unowned with enough souls to recruit, 4 for owned with enough to
            // break through, 3 for unowned short of souls, 2 for owned short of souls. Example:
            // owned, num 30, breakthroughNeedItem 20 gives 4, ahead of any unowned entry ranked 3.
            Sort = num >= GameData.heroData2[hero.baseId].breakthroughNeedItem ? 4 : 2;
        }
        else
        {
            Sort = num >= GameData.allGoods[itemId].getHeroNeedNum ? 5 : 3;
        }

        qual = hero.qual;
    }

    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("num", out num);
        json.getValue("itemId", out itemId);
        json.getValue("heroId", out heroId);
        json.getValue("Sort", out Sort);
        json.getValue("qual", out qual);

        json.getValue("id", out id);

        // The Sort and qual just read are overwritten here by SetData, so parsing needs heros,
        // heroData2 and allGoods already loaded.
        SetData();
        return true;
    }

    /// <summary>
    /// 获得数组
    /// </summary>
    /// <param name="json"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static HeroSoulItem[] GetArray(EEJson json, string key)
    {
        EEJson _json = null;
        json.getValue(key, out _json);
        return GetArray(_json);
    }
    /// <summary>
    /// 获得数组
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public static HeroSoulItem[] GetArray(EEJson json)
    {
        if (json == null)
            return new HeroSoulItem[0];
        HeroSoulItem[] objs = new HeroSoulItem[json.Count()];
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = new HeroSoulItem();
            objs[i].fromJson(json.getAt(i));
        }
        return objs;
    }
}

/// <summary>
/// 英雄魂魄管理器
/// </summary>
public class HeroSoulManager : ManagerBase
{
    //显示页数
    public UILabel labTxt;

    public HunPoItem[] hunPoitems;

    //0.pageGrid 1.HeroItem
    public GameObject[] panel;

    //0.向左翻页 1.前页   2.向右翻页 3.后页
    public GameObject[] btn;

    private int count;

    public static HeroObject PreviewHero;

    public int maxPages;

    /// <summary>
    /// 1-based current page; UpDataPanel clamps it to maxPages, which makes it 0 when the list is
    /// empty.
    /// </summary>
    public int index = 1;

    public int currCount = 4;
    // Use this for initialization
	void Start () {
	}

    #region 更新
    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    public override void UpDataPanel()
    {
        base.UpDataPanel();
    }

    /// <summary>
    /// 用于外部 调用，逻辑处理
    /// </summary>
    /// <param name="data">封装的信息</param>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 300024: //兑换英雄
            case 300026: //突破
                // Ceiling division: 9 souls at 4 per page gives 2 plus a remainder, so maxPages is
                // 3, and an index of 4 is pulled back to 3.
                maxPages = GameData.role.heroSoulList.Count / currCount;
                if (GameData.role.heroSoulList.Count % currCount > 0) maxPages++;
                if (index > maxPages) index = maxPages;
                // Recruiting or breaking through changes ownership and counts, so OnEnable
                // recomputes and re-sorts before rebuilding.
                OnEnable();
                break;
        }
    }

    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void OnEnable()
    {
        // 赋予 回调逻辑 处理类
        LoadDataBase.profilerPanel = this;

        for (int i = 0; i < GameData.role.heroSoulList.Count; i++)
        {
            // SetData runs first because the sort reads the Sort and qual it computes.
            GameData.role.heroSoulList[i].SetData();
        }
        GameData.role.heroSoulList.Sort();

        ReloadSoulItem();
    }

    /// <summary>
    /// 刷新魂魄道具信息
    /// </summary>
    public void ReloadSoulItem()
    {
        count = 0;
        maxPages = GameData.role.heroSoulList.Count / currCount;
        if (GameData.role.heroSoulList.Count % currCount > 0)
            maxPages++;

        labTxt.text = string.Format("{0}/{1}", GameData.role.heroSoulList.Count > 0 ? index : 0, maxPages);
        // Buttons work in pairs: 0 and 1 swap at the first page, 2 and 3 at the last; with
        // maxPages 0, button 3 shows.
        btn[0].SetActive(index > 1);
        btn[1].SetActive(index == 1);
        btn[2].SetActive(index < maxPages);
        btn[3].SetActive(index >= maxPages);

        int grid = panel[0].transform.GetChildCount();
        // 清除掉所有子对象
        for (int i = 0; i < grid; i++)
        {
            // Unity defers Destroy to the end of the frame, so the old cards still sit under the
            // grid while the new ones are added.
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }

        // Pads to whole pages, with at least one page: 9 souls give (9/4+1)*4 = 12 cells, 8 give
        // 8, 3 give 4; cells past the list become empty type 1 cards.
        grid = GameData.role.heroSoulList.Count > currCount ? (GameData.role.heroSoulList.Count % currCount == 0 ? GameData.role.heroSoulList.Count : (GameData.role.heroSoulList.Count / currCount + 1) * currCount) : currCount;
        for (int i = 0; i < grid; i++)
        {
            GameObject t = Instantiate(panel[1]) as GameObject; t.transform.parent = panel[0].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = Vector3.zero;
            HunPoItem item = t.GetComponent<HunPoItem>();
            if (i < GameData.role.heroSoulList.Count)
            {
                bool isHave = false;
                // Ownership picks the card: type 3 with breakthroughNeedItem as target for owned
                // heroes, type 2 with getHeroNeedNum for unowned ones.
                HeroObject hero = GetHeroObj(GameData.role.heroSoulList[i], out isHave);
                //有这个英雄
                if (isHave)
                {
                    //可以突破
                    item.show(3, hero, GameData.role.heroSoulList[i].num, GameData.heroData2[hero.baseId].breakthroughNeedItem);
                }
                else
                {
                    //可以招募
                    item.show(2, hero, GameData.role.heroSoulList[i].num, GameData.allGoods[GameData.role.heroSoulList[i].itemId].getHeroNeedNum);
                }
                // The card keeps its entry and this manager so its buttons can call GetHero and
                // the paging code.
                item.heroSoulItem = GameData.role.heroSoulList[i];
            }
            else
            {
                item.show(1, null, 0, 0);
                item.heroSoulItem = null;
            }
            item.manager = this;
            t.SetActive(true);
        }
        //由于adjustpivot的时候，处理的是position而不是localpotision，所以需要在线程中调用grid的重置函数
        Invoke("SortPanel", 0.1f);
    }

    /// <summary>
    /// 封装的调用grid-component 的排序方法
    /// </summary>
    public void SortPanel()
    {
        panel[0].GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 显示招募英雄
    /// </summary>
    /// <param name="item"></param>
    public void GetHero(HeroSoulItem item)
    {
        // Changes no local state; the list refreshes only when UpDataPanel receives code 300024 or
        // 300026.
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 300023);
        json.setValue("heroGroupId", item.id);
        LoadDataBase.loadDataBase.SendData(new ExchangeHeroInfo(json));
    }

    /// <summary>
    /// 显示突破英雄
    /// </summary>
    /// <param name="item"></param>
    public void UpHero(HeroSoulItem item)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 300025);
        json.setValue("heroGroupId", item.id);
        LoadDataBase.loadDataBase.SendData(new SoulTuPoInfo(json));
    }

    /// <summary>
    /// Same lookup as HeroSoulItem.SetData, reporting ownership through isHave.
    /// </summary>
    public HeroObject GetHeroObj(HeroSoulItem item,out bool isHave)
    {
        List<HeroObject> heros = new List<HeroObject>(GameData.heros).FindAll(x => x.groupid == item.id);
        isHave = heros.Count > 0;
        if (heros.Count == 0)
        {
            return GameData.heroData2[GameData.allGoods[item.itemId].rechargeHero];
        }
        return heros[0];
    }

    private int CompareTo(HeroObject x,HeroObject y)
    {
        return x.qual.CompareTo(y.qual);
    }
}
