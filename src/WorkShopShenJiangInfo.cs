/*
 * Lists the goods that can evolve, shows the chosen one's current and next-quality stats and the
 * materials it needs, and sends the evolve request. CreateGoodsItem rebuilds the grid from
 * GameData.SSGoods and GameData.BBGoods, and each goods whose isSelect flag is set is clicked as
 * soon as its item is created. SortGoods runs 0.05 s later to reposition the grid and, if nothing
 * was selected, selects the first child. Selection goes through ClickItem, which fills the detail
 * labels via SelectGoods and then sets CurrGoods, whose setter moves the item-level isSelect mark.
 * The server reply arrives in UpDataPanel, which marks the goods to reselect and calls show to
 * rebuild everything.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkShopShenJiangInfo : ManagerBase
{
    public UITexture[] icon;
    public UILabel2[] labText;
    public UITexture icon1;
    public UITexture icon2;
    public UITexture icon3;
    public UISprite[] goodsQual;
    public GameObject[] goodsItem;
    public UITexture currTexture;
    public UISprite currBackground;
    public UILabel2 hasNum;
    public UILabel2 needNum;
    public UILabel2[] shuxing;
    public GameObject[] panel;
    private GoodsItem currGoods;
    /// <summary>
    /// The list copy constructor copies the references when the component is created, so heroes
    /// added to GameData.heros later are not found by CompareTo or SelectGoods.
    /// </summary>
    private List<HeroObject> heroList = new List<HeroObject>((IEnumerable<HeroObject>)GameData.heros);

    public GoodsItem CurrGoods
    {
        get
        {
            return this.currGoods;
        }
        set
        {
            // Unmarks the previous item before storing the new one, so the mark moves rather than
            // accumulates.
            if ((Object)this.currGoods != (Object)null)
                this.currGoods.isSelect = false;
            this.currGoods = value;
            // The frame around the current icon is visible only while something is selected;
            // assigning null hides it and returns before any goods field is read.
            this.currBackground.transform.parent.gameObject.SetActive((Object)this.currGoods != (Object)null);
            if ((Object)this.currGoods == (Object)null)
                return;
            this.currGoods.isSelect = true;
            this.currTexture.aynascMainTexture = IconManager.getEquipIcon(this.currGoods.goods.iconName);
            this.currBackground.spriteName = Goods.GetQualImgName(this.currGoods.goods.qual);
            // Slot 3 holds the item level; slots 0 to 2 are filled by SelectGoods with material
            // counts.
            this.labText[3].text = this.currGoods.goods.itemLevel.ToString();
        }
    }

    private void Start()
    {
        // Clears every leftover goods flag, because CreateGoodsItem clicks any goods still flagged
        // and would otherwise reselect an old choice.
        for (int index = 0; index < GameData.SSGoods.Count; ++index)
            GameData.SSGoods[index].isSelect = false;
        for (int index = 0; index < GameData.BBGoods.Count; ++index)
            GameData.BBGoods[index].isSelect = false;
        this.show();
    }
    private void Update()
    {
    }
    public void show()
    {
        this.CreateGoodsItem();
        this.hasNum.text = GameData.role.qhs.ToString();
    }

    public void onJinHua()
    {
        if ((Object)this.CurrGoods == (Object)null || this.CurrGoods.goods == null)
            return;
        LoadDataBase.profilerPanel = this;
        EEJson eeJson = EEJsonCreator.createJson();
        eeJson.setValue("c", 404007);
        eeJson.setValue("itemId", this.CurrGoods.goods.id);
        // The goods travels inside the message so the reply handled in UpDataPanel can tell which
        // item was evolved.
        LoadDataBase.loadDataBase.SendData((DataBase)new UpGoodsQualInfo(eeJson, this.CurrGoods.goods));
    }

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // Only replies with C equal to 404008 are handled here; all others stop after the base
        // handling.
        if (data.C != 404008)
            return;
        // If the evolved goods is the one on display, its flag is set so the rebuild clicks it
        // again; on success the flag goes to nextGoods instead, so the upgraded item is selected.
        if ((Object)this.CurrGoods != (Object)null && this.CurrGoods.goods.id.Equals(((UpGoodsQualInfo)data).goods.id))
            ((UpGoodsQualInfo)data).goods.isSelect = true;
        // Written to the field, not the property, so the setter's UI work is skipped; CurrGoods
        // stays null until a rebuilt item is clicked, which lets SortGoods fall back to the first
        // child.
        this.currGoods = (GoodsItem)null;
        if (data.IsResultTrue())
            ((UpGoodsQualInfo)data).nextGoods.isSelect = true;
        this.show();
    }

    public void CreateGoodsItem()
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed during
        // this loop and the old children are still in place until then.
        for (int index = 0; index < this.panel[0].transform.childCount; ++index)
            Object.Destroy((Object)this.panel[0].transform.GetChild(index).gameObject);
        // From BBGoods only itemType 1 with subType below 4 qualifies; SSGoods only needs
        // canEvolution 1.
        List<Goods> all1 = GameData.BBGoods.FindAll((System.Predicate<Goods>)(x =>
        {
            if (x.itemType == 1 && x.subType < 4)
                return x.canEvolution == 1;
            return false;
        }));
        List<Goods> all2 = GameData.SSGoods.FindAll((System.Predicate<Goods>)(x => x.canEvolution == 1));
        all2.Sort(new System.Comparison<Goods>(this.CompareTo));
        all1.Sort(new System.Comparison<Goods>(this.CompareTo));
        // SSGoods entries come first and BBGoods numbering continues after them; with 3 and 2
        // entries, the BBGoods items get indices 3 and 4.
        for (int index = 0; index < all2.Count; ++index)
            this.CreateGoodsItem(all2[index], index);
        for (int index = 0; index < all1.Count; ++index)
            this.CreateGoodsItem(all1[index], index + all2.Count);
        this.Invoke("SortGoods", 0.05f);
    }

    public void SortGoods()
    {
        this.panel[0].GetComponent<UIGrid>().RepositionByAll();
        Debug.Log((object)this.CurrGoods);
        // Nothing more to do if a flagged goods was already clicked during creation.
        if (!((Object)this.CurrGoods == (Object)null))
            return;
        if (this.panel[0].transform.childCount > 0)
        {
            this.ClickItem((object)this.panel[0].transform.GetChild(0).gameObject.GetComponent<GoodsItem>());
        }
        else
        {
            // With an empty grid, the detail, evolve and shortage panels are hidden and the cost
            // shows "0".
            this.panel[2].SetActive(false);
            this.panel[3].SetActive(false);
            this.panel[4].SetActive(false);
            this.needNum.text = "0";
        }
    }

    public void CreateGoodsItem(Goods goods, int num)
    {
        // Clones the template panel[1] under the grid panel[0] and resets its local position and
        // scale.
        GameObject gameObject1 = (GameObject)Object.Instantiate((Object)this.panel[1]);
        gameObject1.transform.parent = this.panel[0].transform;
        gameObject1.transform.localPosition = Vector3.zero;
        gameObject1.transform.localScale = Vector3.one;
        gameObject1.transform.name = ToolManager.NumToString(num, 3);
        gameObject1.SetActive(true);
        GoodsItem goodsItem = gameObject1.GetComponent<GoodsItem>();
        goodsItem.manager = (ManagerBase)this;
        goodsItem.Show(goods);
        // Only flagged goods are clicked; if several are flagged, the last one created ends up as
        // CurrGoods.
        if (!goods.isSelect)
            return;
        this.ClickItem((object)goodsItem);
    }

    public int CompareTo(Goods goods1, Goods goods2)
    {
        // When goods1 has no hero, the order is by subType ascending. Otherwise both heroes are
        // looked up and a higher hero position sorts first, e.g. positions 5 and 2 put the
        // position-5 goods ahead; equal positions fall back to subType.
        if (goods1.heroId == null || !(goods1.heroId != string.Empty))
            return goods1.subType.CompareTo(goods2.subType);
        HeroObject heroObject1 = this.heroList.Find((System.Predicate<HeroObject>)(x => x.id.Equals(goods1.heroId)));
        HeroObject heroObject2 = this.heroList.Find((System.Predicate<HeroObject>)(x => x.id.Equals(goods2.heroId)));
        if (heroObject1.position != heroObject2.position)
            return heroObject2.position.CompareTo(heroObject1.position);
        return goods1.subType.CompareTo(goods2.subType);
    }

    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        GoodsItem goodsItem = obj as GoodsItem;
        // The detail panel is shown only for an item that carries goods. SelectGoods fills the
        // labels before CurrGoods is set.
        this.panel[2].SetActive((Object)goodsItem != (Object)null && goodsItem.goods != null);
        if ((Object)goodsItem != (Object)null && goodsItem.goods != null)
        {
            this.SelectGoods(goodsItem.goods);
            this.CurrGoods = goodsItem;
        }
        else
        {
            this.panel[3].SetActive(false);
            this.panel[4].SetActive(false);
        }
    }

    public void SelectGoods(Goods goods)
    {
        Debug.Log((object)goods.qual);
        float[] zbFontColor = HeroObject.GetZBFontColor(goods.qual);
        Debug.Log((object)zbFontColor[0]);
        Debug.Log((object)zbFontColor[1]);
        Debug.Log((object)zbFontColor[2]);
        this.shuxing[0].text = goods.name;
        // The colour table holds 0–255 components; dividing by 255 gives Unity's 0–1 range, e.g.
        // 255,128,0 becomes 1, about 0.502, 0.
        this.shuxing[0].color = new Color(zbFontColor[0] / (float)byte.MaxValue, zbFontColor[1] / (float)byte.MaxValue, zbFontColor[2] / (float)byte.MaxValue);
        if (goods.heroId != null && goods.heroId != string.Empty)
        {
            HeroObject heroObject = this.heroList.Find((System.Predicate<HeroObject>)(x => x.id.Equals(goods.heroId)));
            this.shuxing[1].text = string.Format("（当前装备：{0}）", (object)heroObject.name);
        }
        else
            this.shuxing[1].text = string.Empty;
        this.shuxing[2].text = ToolManager.GetQualStr(goods.qual);
        this.shuxing[2].color = new Color(zbFontColor[0] / (float)byte.MaxValue, zbFontColor[1] / (float)byte.MaxValue, zbFontColor[2] / (float)byte.MaxValue);
        // Slots 3 and 7 both show the level, before and after evolving.
        this.shuxing[3].text = this.shuxing[7].text = goods.itemLevel.ToString();
        Goods nextQuelGoods = ToolManager.GetNextQuelGoods(goods);
        // subType 1, 2 and 3 show att, def and hp in slot 4/5/8 as label, current value and
        // next-quality value; any other subType leaves those slots unchanged.
        switch (goods.subType)
        {
            case 1:
                this.shuxing[4].text = "攻      击：";
                this.shuxing[5].text = goods.att.ToString();
                this.shuxing[8].text = nextQuelGoods.att.ToString();
                break;
            case 2:
                this.shuxing[4].text = "防      御：";
                this.shuxing[5].text = goods.def.ToString();
                this.shuxing[8].text = nextQuelGoods.def.ToString();
                break;
            case 3:
                this.shuxing[4].text = "血      量：";
                this.shuxing[5].text = goods.hp.ToString();
                this.shuxing[8].text = nextQuelGoods.hp.ToString();
                break;
        }
        // The next quality's name and colour come from qual + 1.
        float[] qualColor = HeroObject.GetZBFontColor(goods.qual + 1);
        this.shuxing[6].text = ToolManager.GetQualStr(goods.qual + 1);
        this.shuxing[6].color = new Color(qualColor[0] / (float)byte.MaxValue, qualColor[1] / (float)byte.MaxValue, qualColor[2] / (float)byte.MaxValue);
        this.shuxing[9].text = goods.readme2;
        this.needNum.text = nextQuelGoods.evolutionStone;
        // evolutionItem holds id,count pairs, and exactly three pairs are read, e.g. "a,2,b,1,c,5"
        // means two of a, one of b and five of c.
        string[] strArray = goods.evolutionItem.Split(',');
        Debug.Log((object)goods.evolutionItem);
        bool flag = true;
        for (int index = 0; index < 3; ++index)
        {
            int goodsCount = ToolManager.GetGoodsCount(strArray[index * 2]);
            int num = int.Parse(strArray[index * 2 + 1]);
            if (goodsCount < num)
                flag = false;
            // The arguments are swapped in the format, so the label reads owned/needed, e.g.
            // owning 1 of 2 shows "1/2".
            this.labText[index].text = string.Format("{1}/{0}", (object)num, (object)goodsCount);
            int qual = GameData.allGoods[strArray[index * 2]].qual;
            this.goodsItem[index].gameObject.GetComponent<GoodsItem>().Show(GameData.allGoods[strArray[index * 2]]);
        }
        // Panel 3 is shown only when every material is covered; otherwise panel 4 is shown.
        this.panel[3].SetActive(flag);
        this.panel[4].SetActive(!flag);
    }
}
