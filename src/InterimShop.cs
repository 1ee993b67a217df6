/*
 * Small shop panel for a MsgItem's list of Store entries. Show clears the goods grid, creates one
 * InterimShopItem per store, selects the first and, for two item ids, starts a repeating timer
 * that keeps a countdown label current. Selecting an item shows its price and description.
 * UseGoods and Shopping send requests with this panel set as LoadDataBase.currMsgPanel, and
 * CallUseGoods and CallShopping apply replies to GameData's bag and role values and raise update
 * flags on other UIs. isSend is true while a purchase is pending, which makes OnDisable only
 * deactivate the panel; UpDataPanel and CallShopping destroy it later if it is inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class InterimShop : ManagerBase
{
    /// <summary>
    /// Caption pattern whose {0} receives a resource name in Show.
    /// </summary>
    const string nextLab = "下一点{0}恢复：";
    const string useLab = "使用后{0}恢复";
    public UILabel[] labText;
    public UILabel2 labText2;
    public UISprite sprite;
    public GameObject[] panel;




    /// <summary>
    /// Static handle to the shown shop object, set at the end of Show and cleared on disable.
    /// </summary>
    public static GameObject interimShop;
    private InterimShopItem currInterimShopItem;
    private bool isSend = false;

    private static Dictionary<string, int> ls;

    void Start()
    {
    }
    void Update()
    {
    }
    public void Close()
    {
        if (GameData.InterimHandler != null)
        {
            GameData.InterimHandler(null, null);
        }
        // The global message panel is hidden only when it is this object.
        if (GameData.currMsgPanel.Equals(this.gameObject))
        {
            GameData.HideMsgPanel();
        }
    }
    void OnDisable()
    {
        interimShop = null;
        // While a purchase is pending, the object is only deactivated, so it still exists when the
        // reply is processed.
        if (!isSend)
        {
            Destroy(this.gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clicks on items without goods change no selection. The price shown is the first positive of
    /// gold price, discounted gold, point price and discounted point. Gold prices use sprite Gold_1
    /// and point prices YuanBao_1; if none is positive, the previous price text stays.
    /// </summary>
    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        InterimShopItem iitem = obj as InterimShopItem;
        if (iitem != null && iitem.goods != null)
        {
            if (currInterimShopItem != null && currInterimShopItem.goods != null)
            {
                // Deselects the previous item so only one carries isSelect.
                currInterimShopItem.isSelect = false;
            }
            currInterimShopItem = iitem;
            currInterimShopItem.isSelect = true;
            if (currInterimShopItem.store.exp_price_subgold > 0)
            {
                labText[1].text = currInterimShopItem.store.exp_price_subgold.ToString();
                sprite.spriteName = "Gold_1";
            }
            else if (currInterimShopItem.store.exp_discountPrice_subgold > 0)
            {
                labText[1].text = currInterimShopItem.store.exp_discountPrice_subgold.ToString();
                sprite.spriteName = "Gold_1";
            }
            else if (currInterimShopItem.store.exp_price_subpoint > 0)
            {
                labText[1].text = currInterimShopItem.store.exp_price_subpoint.ToString();
                sprite.spriteName = "YuanBao_1";
            }
            else if (currInterimShopItem.store.exp_discountPrice_subpoint > 0)
            {
                labText[1].text = currInterimShopItem.store.exp_discountPrice_subpoint.ToString();
                sprite.spriteName = "YuanBao_1";
            }
            if (iitem.goods.readme1 != null)
            {
                labText[6].text = iitem.goods.readme1;
                labText2.text = iitem.goods.readme1.Trim();
            }
            else
                Debug.LogError(string.Format("temp.goods.readme1 is null? goods  baseId:{0}", iitem.goods.baseId));
        }
        // The use panel appears only for owned goods (num above 0) whose store entry has use 1; an
        // ignored click hides it.
        panel[2].SetActive(iitem != null && iitem.goods != null && iitem.goods.num > 0 && iitem.store.use == 1);
    }
    public void Show(MsgItem item)
    {
        List<object> allItems = new List<object>();
        // Resets isSelect on every bag entry before the new tiles are built.
        for (int i = 0; i < GameData.BBGoods.Count; i++)
        {
            GameData.BBGoods[i].isSelect = false;
        }
        for (int i = 0; i < item.stores.Count; i++)
        {
            allItems.Add(item.stores[i]);
        }
        for (int i = 0; i < panel[0].transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so old tiles are gone by the time
            // SortGoodsPanel runs 0.1 s later.
            Destroy(panel[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < allItems.Count; i++)
        {
            GameObject temp = Instantiate(panel[1]) as GameObject;
            temp.transform.parent = panel[0].transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.name = "goods" + ToolManager.NumToString(i);
            InterimShopItem shopItem = temp.GetComponent<InterimShopItem>();

            shopItem.ShowSlidePackItem(allItems[i]);
            if (i == 0)
            {
                // Selecting the first tile right away fills the price and description labels.
                ClickItem(shopItem);
            }
            temp.SetActive(true);
        }
        // CancelInvoke with no arguments cancels any timer from an earlier Show before the sort is
        // scheduled.
        CancelInvoke();
        Invoke("SortGoodsPanel", 0.1f);
        // Ids 100201 and 100202 show the countdown caption and refresh labText[4] every 0.01 s
        // from role.lasttl or role.lastjl; other ids hide those labels. The CancelInvoke above
        // also stops a countdown from an earlier Show.
        switch (item.id)
        {
            case "100201":
                labText[0].gameObject.SetActive(true);
                labText[4].gameObject.SetActive(true);
                labText[6].gameObject.SetActive(false);
                labText[0].text = string.Format(nextLab, "体力");
                InvokeRepeating("SetTLTimeSpan", 0.01f, 0.01f);
                break;
            case "100202":
                labText[0].gameObject.SetActive(true);
                labText[4].gameObject.SetActive(true);
                labText[6].gameObject.SetActive(false);
                labText[0].text = string.Format(nextLab, "精力");
                InvokeRepeating("SetJLTimeSpan", 0.01f, 0.01f);
                break;
            default:
                labText[0].gameObject.SetActive(false);
                labText[4].gameObject.SetActive(false);
                labText[6].gameObject.SetActive(false);
                break;
        }
        labText[3].text = item.value;

        interimShop = this.gameObject;
    }
    public void SortGoodsPanel()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }
    public void SetJLTimeSpan()
    {
        // lastjl is read as seconds: 3725 becomes 1:02:05 before GameData.GetTimeSpanString
        // formats it.
        labText[4].text = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, GameData.role.lastjl));
    }
    public void SetTLTimeSpan()
    {
        labText[4].text = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, GameData.role.lasttl));
    }
    public void UseGoods()
    {
        // Requires a selected tile whose goods are owned; otherwise nothing is sent.
        if (currInterimShopItem == null || currInterimShopItem.goods == null || currInterimShopItem.goods.num == 0)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 400003);
        json.setValue("itemId", currInterimShopItem.goods.id);
        json.setValue("heroId", 0);
        LoadDataBase.currMsgPanel = this;
        // The request carries the goods id and heroId 0, and the Goods object is also handed to
        // UseGoodsInfo.
        LoadDataBase.loadDataBase.SendData(new UseGoodsInfo(json,currInterimShopItem.goods));
    }

    /// <summary>
    /// On rs 1, role values are refreshed and the matching bag entry loses one (3 becomes 2, and an
    /// entry at 1 is removed). The tile is then rebuilt from its store so its count matches the
    /// bag. Update flags are raised for any rs.
    /// </summary>
    public void CallUseGoods(EEJson json)
    {
        int rs = json.getInt("rs");
        if (rs == 1)
        {
            SetRoleData(json);
            Goods temp = null;
            for (int i = 0; i < GameData.BBGoods.Count; i++)
            {
                // If several bag entries share the baseId, the last one found is the one changed.
                if (GameData.BBGoods[i].baseId.Equals(currInterimShopItem.goods.baseId))
                {
                    temp = GameData.BBGoods[i];
                }
            }
            if (temp.num > 1)
            {
                temp.num--;
            }
            else
            {
                GameData.BBGoods.Remove(temp);
            }
            currInterimShopItem.ShowSlidePackItem(currInterimShopItem.store);
            ClickItem(currInterimShopItem);
        }
        GuanKaUIInfo.needUpdateUI = true;
        MainUI.needUpdateUI = true;
        MainUI.updateData = true;
        HeroWantedSystem.needUpdateUI = true;
    }

    //更新人物属性
    void SetRoleData(EEJson json)
    {
        // Each key is applied only when present in the reply; a reply containing just gold updates
        // role.gd and nothing else.
        int id;
        if (json.getValue("stone", out id))
        {
            GameData.role.qhs = id;
        }

        int gold;
        if (json.getValue("gold", out gold))
        {
            GameData.role.gd = gold;
        }
        int practice;
        if (json.getValue("practice", out practice))
        {
            GameData.role.xw = practice;
        }
        int slaveBox;
        if (json.getValue("slaveBox", out slaveBox))
        {
            GameData.role.wjsx = slaveBox;
        }
        int bagBox;
        if (json.getValue("bagBox", out bagBox))
        {
            GameData.role.bbsx = bagBox;
        }
        int stl;
        if (json.getValue("sp", out stl))
        {
            GameData.role.tl = stl;
        }
        int energy;
        if (json.getValue("energy", out energy))
        {
            GameData.role.jl = energy;
        }
        int morale;
        if (json.getValue("morale", out morale))
        {
            GameData.role.mo = morale;
        }
    }
    public void Shopping()
    {
        if (currInterimShopItem == null || currInterimShopItem.goods == null)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 403001);
        json.setValue("goodsId", currInterimShopItem.store.id.ToString());
        // Set before sending, so a disable while waiting only hides the panel; CallShopping clears
        // it.
        isSend = true;
        LoadDataBase.currMsgPanel = this;
        LoadDataBase.loadDataBase.SendData(new ShoppingInfo(json));
    }
    public override void UpDataPanel()
    {
        base.UpDataPanel();
        if (!this.gameObject.activeSelf)
        {
            // Destroy is deferred, so the rest of this method still runs this frame.
            Destroy(this.gameObject);
        }
        if (LoadDataBase.currMsgPanel != null && LoadDataBase.currMsgPanel.Equals(this))
        {
            LoadDataBase.currMsgPanel = null;
        }
        currInterimShopItem.ShowSlidePackItem(currInterimShopItem.store);
        ClickItem(currInterimShopItem);
    }
    public void CallShopping(EEJson json)
    {
        isSend = false;
        // On rs 1, the store's positive gold and point prices are subtracted from role.gd and
        // role.yb, then the reply's item, heros and boxs parts are merged into GameData.
        int rs = json.getInt("rs");
        if (rs == 1)
        {

            if (currInterimShopItem.store.exp_discountPrice_subgold > 0)
            {
                GameData.role.gd -= currInterimShopItem.store.exp_discountPrice_subgold;
            }
            if (currInterimShopItem.store.exp_price_subgold > 0)
            {
                GameData.role.gd -= currInterimShopItem.store.exp_price_subgold;
            }
            if (currInterimShopItem.store.exp_discountPrice_subpoint > 0)
            {
                GameData.role.yb -= currInterimShopItem.store.exp_discountPrice_subpoint;
            }
            if (currInterimShopItem.store.exp_price_subpoint > 0)
            {
                GameData.role.yb -= currInterimShopItem.store.exp_price_subpoint;
            }
            GameData.SetHeroSoul(json);
            EEJson item;
            if (json.getValue("item", out item))
            {
                Goods newItem = new Goods();
                newItem.fromJson(item);
                if (newItem != null)
                {
                    bool isGetGoods = false;
                    for (int i = 0; i < GameData.BBGoods.Count; i++)
                    {
                        // An existing bag entry with the same id takes the reply's num as its new
                        // total; otherwise the item is added after GetDate.
                        if (newItem.id.Equals(GameData.BBGoods[i].id))
                        {
                            isGetGoods = true;
                            GameData.BBGoods[i].num = newItem.num;
                        }
                    }
                    if (!isGetGoods)
                    {
                        newItem.GetDate();
                        GameData.BBGoods.Add(newItem);
                    }
                    currInterimShopItem.ShowSlidePackItem(currInterimShopItem.store);
                    currInterimShopItem.isSelect = true;
                }
            }
            EEJson heros;
            if (json.getValue("heros", out heros))
            {
                HeroObject newHeros = new HeroObject();
                newHeros.fromJson(heros);
                GameData.AddHero(newHeros);
            }
            EEJson boxs;
            if (json.getValue("boxs", out boxs))
            {
                BoxCO[] boxcos = BoxCO.GetArray(boxs);
                foreach (BoxCO item1 in boxcos)
                {
                    BoxCO.AddBoxCOContent(item1);
                }
            }
        }
        // Runs for any rs, so role values present in the reply replace the local subtraction
        // above.
        SetRoleData(json);

        // A panel hidden during the wait is destroyed once the reply is handled.
        if (!this.gameObject.activeSelf)
        {
            Destroy(this.gameObject);
        }

        GuanKaUIInfo.needUpdateUI = true;
        MainUI.needUpdateUI = true;
        MainUI.updateData = true;
        HeroWantedSystem.needUpdateUI = true;
    }
}
