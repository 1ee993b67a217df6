/*
 * Shows shop stores as selectable grid items and sends purchase requests. ShopManager builds one
 * ShopItem per store for the chosen tab and gives each item a selection callback. It remembers the
 * last clicked store in mSelectStore, which onBuy and Shopping use. Each ShopItem lays out its
 * name, icon, quality background, one or two prices and a VIP badge from a Store record. Currency
 * and bag labels refresh on the Update after the static needUpdate flag is raised, either at Start
 * or when a max-purchase message completes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class ShopItem : MonoBehaviour, ITipsBase {
    public UITexture mIcon;
    public UILabel2 mName;
    public GameObject[] priceObj;
    public UISprite[] currency;
    public UILabel2[] priceNum;
    public UILabel2 mItemNum;
    public GameObject mVip;
    public UISprite[] mVipLv;
    public GameObject mSelectObj;
    public UISprite mItemBg;
    public delegate void onSelectFunc(ShopItem item);
    public onSelectFunc mOnSelCall;
    public Store mData;
    private Goods tipsGoods;
    /// <summary>
    /// Expects priceObj, currency and priceNum to have at least two slots, and mVipLv to have at
    /// least two sprites.
    /// </summary>
    public void setData(Store item) {
        mData = item;
        mName.text = item.name;
        mItemNum.text = item.goodsNum.ToString();
        mIcon.aynascMainTexture = IconManager.getEquipIcon(item.itemName);
        // A goods id missing from GameData.allGoods is only logged, and tipsGoods and the
        // background sprite then keep their earlier values.
        if (GameData.allGoods.ContainsKey(item.goods)) {
            tipsGoods = GameData.allGoods[item.goods];
            mItemBg.spriteName = Goods.GetQualImgName(GameData.allGoods[item.goods].qual);
        }
        else {
            Debug.Log(item.goods);
        }

        priceObj[1].SetActive(true);

        // With discount 1, both price rows show, with slot 0 on top and slot 1 moved 35 units
        // down. Otherwise only slot 1 shows, at the origin.
        priceObj[0].SetActive(item.discount == 1);

        if (item.discount == 1) {
            priceObj[0].gameObject.transform.localPosition = new Vector3(0, 0, 0);
            priceObj[1].gameObject.transform.localPosition = new Vector3(0, -35, 0);
        }
        else {
            priceObj[1].gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }

        // With discount == 1, slot 1 holds the normal price and slot 0 the discounted one;
        // otherwise slot 1 holds the normal price alone.
        if (item.discount == 1) {
            // 没活动价格
            if (item.exp_price_subgold > 0) {
                // Gold is checked before points, so a store with both prices above zero shows only
                // the gold amount. A store with neither leaves the slot's previous sprite and
                // text.
                currency[1].spriteName = "Gold_0";
                priceNum[1].text = item.exp_price_subgold.ToString();
            }
            else if (item.exp_price_subpoint > 0) {
                currency[1].spriteName = "YuanBao_1";
                priceNum[1].text = item.exp_price_subpoint.ToString();
            }

            // 有活动价格
            if (item.exp_discountPrice_subgold > 0) {
                currency[0].spriteName = "Gold_0";
                priceNum[0].text = item.exp_discountPrice_subgold.ToString();
            }
            else if (item.exp_discountPrice_subpoint > 0) {
                currency[0].spriteName = "YuanBao_1";
                priceNum[0].text = item.exp_discountPrice_subpoint.ToString();
            }
        }
        else {
            if (item.exp_price_subgold > 0) {
                currency[1].spriteName = "Gold_0";
                priceNum[1].text = item.exp_price_subgold.ToString();
            }
            else if (item.exp_price_subpoint > 0) {
                currency[1].spriteName = "YuanBao_1";
                priceNum[1].text = item.exp_price_subpoint.ToString();
            }
        }

        if (item.vipType > 0) {
            // A vipType with no entry in VipTypeToVip leaves the badge as it was, and a level of 0
            // hides it.
            if (GameData.VipTypeToVip.ContainsKey(item.vipType)) {
                int lv = GameData.VipTypeToVip[item.vipType];
                mVip.SetActive(lv > 0);
                mVipLv[1].gameObject.SetActive(lv >= 10);

                // Levels of 10 or more use two digit sprites: 12 gives "sVip1" and "sVip2". A
                // level of 7 gives "sVip7" and hides the second sprite.
                if (lv >= 10) {
                    mVipLv[0].spriteName = "sVip" + (lv / 10).ToString();
                    mVipLv[1].spriteName = "sVip" + (lv % 10).ToString();
                }
                else {
                    mVipLv[0].spriteName = "sVip" + lv.ToString();
                }
            }
        }
        else {
            mVip.SetActive(false);
        }
    }

    /// <summary>
    /// Reports the click to the owner's callback, which ShopManager sets to onSelectShopItem.
    /// </summary>
    public void OnClick() {
        if (mOnSelCall != null) {
            mOnSelCall(this);
        }
    }

    public void select() {
        mSelectObj.SetActive(true);
    }

    public void unSelect() {
        mSelectObj.SetActive(false);
    }

    public void ShowTips(Vector3 vec, GameObject panel) {
    }
}


public class ShopManager : SwitchPage {

    private List<ShopItem> mShopItems = new List<ShopItem>();

    public UILabel2 mGold;
    public UILabel2 mPoint;
    public UILabel2 mBagNum;
    public UILabel2 mStone;
    public UILabel2 mRoleBagNum;
    public UIGrid mGrid;
    public GameObject mItemObj;

    /// <summary>
    /// One cached store list per tab, filled on the first visit and rebuilt only while empty. Every
    /// tab fills it with getStore(-1), so all tabs list the same stores.
    /// </summary>
    private List<Store>[] mShowStores = new List<Store>[5];

    private Store mSelectStore;
    public static int sPageIndex = 0;

    /// <summary>
    /// Empties the item list and destroys the grid's children, detaching them so the grid holds
    /// none afterwards.
    /// </summary>
    void OnDestroy() {
        mShopItems.Clear();
        Debug.Log(" 删除之前的");
        for (int i = 0; i < mGrid.transform.GetChildCount(); i++) {
            Transform trans = mGrid.transform.GetChild(i);
            if (trans) {
                GameObject.Destroy(trans.gameObject);
                Debug.Log(" 删除之前的");
            }
        }
        mGrid.transform.DetachChildren();
    }

    /// <summary>
    /// Static, so any code can ask for the currency and bag labels to refresh on the next Update.
    /// </summary>
    public static bool needUpdate = false;
    void Start() {
        needUpdate = true;
    }

    void Update() {
        if (needUpdate) {
            mGold.text = GameData.role.gd.ToString();
            mPoint.text = GameData.role.yb.ToString();
            mStone.text = GameData.role.qhs.ToString();
            // Bag labels read as used/limit: 37 goods with a limit of 60 shows "37/60".
            mBagNum.text = string.Format("{0}/{1}", GameData.BBGoods.Count, GameData.role.bbsx);
            mRoleBagNum.text = string.Format("{0}/{1}", GameData.heros.Length, GameData.role.wjsx);
            needUpdate = false;
        }
    }



    public override void onTitleButton(int index) {
        sPageIndex = index;
        showItems();
    }

   

    private void showItems() {
        // The old ShopItem references are cleared first so that selection only walks the items of
        // the tab being built.
        mShopItems.Clear();
        for (int i = 0; i < mGrid.transform.GetChildCount(); i++) {
            Transform trans = mGrid.transform.GetChild(i);
            if (trans) {
                GameObject.Destroy(trans.gameObject);
            }
        }
        // Destroy is deferred to the end of the frame, so detaching keeps the old children out of
        // Reposition.
        mGrid.transform.DetachChildren();
        if (sPageIndex < mShowStores.Length) {
            if (mShowStores[sPageIndex] == null || mShowStores[sPageIndex].Count <= 0) {
                switch (sPageIndex) {
                    // 游戏礼包
                    case 0: {
                            mShowStores[sPageIndex] = getStore(-1);
                        }
                        break;
                    // 点金礼包
                    case 1:
                        mShowStores[sPageIndex] = getStore(-1);
                        break;
                    // 限购礼包
                    case 2:
                        mShowStores[sPageIndex] = getStore(-1);
                        break;
                    //商国礼包
                    case 3:
                        mShowStores[sPageIndex] = getStore(-1);
                        break; 
                    //特色礼包
                    case 4:
                        mShowStores[sPageIndex] = getStore(-1);
                        break;
                }
            }
        }
        foreach (Store data in mShowStores[sPageIndex]) {
            GameObject obj = GameObject.Instantiate(mItemObj) as GameObject;
            obj.transform.parent = mGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3();
            ShopItem item = obj.GetComponent<ShopItem>();
            item.setData(data);
            // Each item reports its clicks back here, so only one item shows as selected.
            item.mOnSelCall = onSelectShopItem;
            mShopItems.Add(item);
            UIPanel panel = obj.GetComponent<UIPanel>();
            if (panel != null) {
                GameObject.Destroy(panel);
            }
        }

        mGrid.Reposition();
        mGrid.repositionNow = true;
        // Dragging is enabled only when the tab has more than six stores: seven stores scroll, and
        // six stay fixed.
        mGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().enabled = mShowStores[sPageIndex].Count > 6;
    }

   

    /// <summary>
    /// An id of -1 returns every store with show == 1, and any other id also requires subType to
    /// match. The result is a new list in storesList order.
    /// </summary>
    public List<Store> getStore(int id) {
        List<Store> rs = new List<Store>();
        if (id == -1) {
            foreach (Store data in GameData.storesList) {
                if (data.show == 1) rs.Add(data);
            }
        }
        else {
            foreach (Store data in GameData.storesList) {
                if (data.subType == id && data.show == 1) rs.Add(data);
            }
        }
        return rs;
    }


    /// <summary>
    /// Deselects every item and then marks the clicked one, keeping a single highlighted item and
    /// its store in mSelectStore.
    /// </summary>
    private void onSelectShopItem(ShopItem item) {
        foreach (ShopItem it in mShopItems) {
            it.unSelect();
        }
        item.select();
        mSelectStore = item.mData;
    }

    public void onBuy() {
        // Nothing is bought until an item has been clicked.
        if (mSelectStore == null) return;


        // A point price, checked regular first and then discounted, goes through GamePayNoteSystem
        // with Shopping passed as the callback. Stores priced only in gold are bought at once.
        if (mSelectStore.exp_price_subpoint > 0) {
            GamePayNoteSystem.getInstance().open(Shopping, mSelectStore.name, mSelectStore.exp_price_subpoint.ToString());
        }
        else if (mSelectStore.exp_discountPrice_subpoint > 0) {
            GamePayNoteSystem.getInstance().open(Shopping, mSelectStore.name, mSelectStore.exp_discountPrice_subpoint.ToString());
        }
        else {
            Shopping(null, null);
        }
    }

    public void Shopping(object sender, EventArgs e) {
        EEJson json = EEJsonCreator.createJson();
        // The request carries the selected store id as a string.
        json.setValue("c", 403001);
        json.setValue("goodsId", mSelectStore.id.ToString());
        if (mSelectStore.buyLimit > 0) {
            // Appends "id,limit" to the role's string: store 5 with a limit of 3 adds "5,3".
            GameData.role.buyLimits += string.Format("{0},{1}", mSelectStore.id, mSelectStore.buyLimit);
        }
        LoadDataBase.loadDataBase.SendData(new ShoppingInfo(json));
    }

    public void buyMaxBoxs() {
        // Shows the message with the point price of store 211025 formatted as "price|0" (a price
        // of 50 gives "50|0"), then subscribes onBuyMax.
        GameData.ShowMsgPanel(GameData.MsgData["100205"], string.Format("{0}|0", GameData.storeDicList[211025].exp_price_subpoint));
        GameData.shoppingHandler += onBuyMax;
    }
    public void buyMaxHeros() {
        GameData.ShowMsgPanel(GameData.MsgData["100206"], string.Format("{0}|0", GameData.storeDicList[211024].exp_price_subpoint));
        GameData.shoppingHandler += onBuyMax;
    }
    public void onBuyMax(object sender, EventArgs e) {
        // Unsubscribes itself so that each buyMax call triggers one refresh, then raises
        // needUpdate to redraw the currency and bag labels.
        GameData.shoppingHandler -= onBuyMax;
        needUpdate = true;
    }
}
