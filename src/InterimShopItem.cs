/*
 * One tile in the shop grid, bound to a Store entry. ShowSlidePackItem sums every bag entry whose
 * baseId matches store.goods into a single Goods, or uses a zero-count entry from allGoods when
 * none is owned; Show then fills the count, quality frame and icon. Selection lives on that Goods
 * object's isSelect and drives the highlight sprite[2]. A press release after less than 10 units
 * of horizontal drag counts as a click forwarded to manager.ClickItem.
 */
using UnityEngine;

public class InterimShopItem : SlidePackItemBase
{
    public UILabel[] labText;
    public UISprite[] sprite;
    public UITexture icon;

    public Goods goods;
    public Store store;
    public ManagerBase manager;

    public bool isSelect
    {
        get
        {
            if (goods != null)
            {
                return goods.isSelect;
            }
            return false;
        }
        set
        {
            // The highlight toggles even with no goods, while the getter then reports false.
            sprite[2].gameObject.SetActive(value);
            if (goods != null)
            { goods.isSelect = value; }
        }

    }
    public override void ShowSlidePackItem(object item)
    {
        base.ShowSlidePackItem(item);
        goods = null;
        store = item as Store;
        if (store != null)
        {
            for (int i = 0; i < GameData.BBGoods.Count; i++)
            {
                if (GameData.BBGoods[i].baseId.Equals(store.goods))
                {
                    if (goods == null)
                    {
                        goods = GameData.BBGoods[i].Copy();
                    }
                    else
                    {
                        // Two bag stacks of 5 and 3 with the same baseId give goods.num 8.
                        goods.num += GameData.BBGoods[i].num;
                    }
                }
            }
            if (goods == null)
            {
                goods = GameData.allGoods[store.goods].Copy();
                goods.num = 0;
            }
            goods.GetDate();
        }
        Show();
        // A non-Store item leaves the tile hidden.
        this.gameObject.SetActive(store != null);

    }

    public void Show()
    {
        labText[0].gameObject.SetActive(goods != null);
        icon.gameObject.SetActive(goods != null);
        sprite[1].gameObject.SetActive(goods != null);
        sprite[2].gameObject.SetActive(goods != null && goods.isSelect);
        if (goods != null)
        {
            labText[0].text = goods.num.ToString();
            Debug.Log(string.Format("小商城物品品质:{0},{1}", goods.qual, Goods.GetQualImgName(goods.qual)));
            sprite[0].spriteName = Goods.GetQualImgName(goods.qual);
            icon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
        }
    }

    private Vector2 offVec;

    public void OnPress(bool press)
    {
        // OnDrag adds up the movement; the offset is cleared on press down and after a long-drag
        // release, so each press starts from zero.
        if (!press && Mathf.Abs(offVec.x) < 10)
        {
            manager.ClickItem(this);
        }
        else
        {
            offVec = Vector2.zero;
        }
    }

    void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }
}
