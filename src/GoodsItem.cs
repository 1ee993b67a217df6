/*
 * Slide-pack slot that displays one Goods entry. ShowSlidePackItem and OnEnable call Show, which
 * copies the icon name, readme texts and sort from GameData.allGoods[baseId] into the goods
 * object, then sets the child objects, label, icon and quality frame. A null goods shows an empty
 * frame, and isLock shows a locked one. OnPress with OnDrag turns a release with little horizontal
 * drag into manager.ClickItem.
 */
using System;
using UnityEngine;

public class GoodsItem : SlidePackItemBase, ITipsBase
{
    public UISprite[] sprite;
    public UILabel[] labText;
    /// <summary>
    /// By index: [1] is the selection mark, [2] is shown with goods, [3] and [4] follow isShowNum,
    /// and [5] is shown only for an empty slot. [6] is shown only by ShowLock and only when the
    /// array has seven entries.
    /// </summary>
    public GameObject[] GoodsObj;
    public Goods goods;
    public bool isLevel = false;
    public bool isShowNum = false;
    public bool isShowBg = false;

    /// <summary>
    /// The setter shows the mark even without goods, while the getter returns false when goods is
    /// null.
    /// </summary>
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
            GoodsObj[1].SetActive(value);
            if (goods != null)
            {
                goods.isSelect = value;
            }
        }
    }


    /// <summary>
    /// 0:装备 1：物品
    /// </summary>
    public int goodsType = 0;
    public UITexture mIcon;
    public ManagerBase manager;
    public bool isLock;
    public bool isShowSelect = true;

    public override void ShowSlidePackItem(object item)
    {
        base.ShowSlidePackItem(item);
        goods = item as Goods;
        Show(goods);
    }
    public void ShowLock() 
    {
        if (GoodsObj[0])
        {
            GoodsObj[0].SetActive(false);
        }
        if (GoodsObj[1])
        {
            GoodsObj[1].SetActive(false);
        }
        if (GoodsObj[2])
        {
            GoodsObj[2].SetActive(false);
        }
        if (GoodsObj[3])
        {
            GoodsObj[3].SetActive(false);
        }
        if (GoodsObj[4])
        {
            GoodsObj[4].SetActive(false);
        }
        if (GoodsObj.Length == 7)
        {
            GoodsObj[6].SetActive(true);
        }

        if (sprite.Length > 0 && sprite[0] != null)
        {
            sprite[0].spriteName = Goods.GetBackgroundName(goodsType);
        }
        
    }
    public void Show(Goods goods)
    {
        this.goods = goods;
        mIcon.gameObject.SetActive(!(goods == null));
        if (goods != null)
        {
            // The catalogue entry supplies the display fields and must not be null, since its
            // members are read right away.
            Goods g = getGoods(goods.baseId);
            goods.iconName = g.iconName;
            goods.readme1 = g.readme1;
            goods.readme2 = g.readme2;
            goods.sort = g.sort;
            if (GoodsObj[1] != null)
            {
                // The selection mark is shown only when isShowSelect allows it.
                GoodsObj[1].SetActive(isShowSelect ? goods.isSelect : false);
            }
            if (GoodsObj[2])
            {
                GoodsObj[2].SetActive(true);
            }
            if (GoodsObj[3])
            {
                GoodsObj[3].SetActive(isShowNum);
            }
            if (GoodsObj[4])
            {
                GoodsObj[4].SetActive(isShowNum);
            }
            if (GoodsObj.Length == 7)
            {
                GoodsObj[6].SetActive(false);
            }
            try
            {
                // itemType 1 puts itemLevel in the label, and anything else puts num. Failures
                // here are only logged, so the quality frame below is still set.
                isLevel = goods.itemType == 1 ? true : false;
                if (labText[0] != null)
                {
                    labText[0].text = isLevel ? string.Format("{0}", goods.itemLevel) : goods.num.ToString();
                }
                mIcon.gameObject.SetActive(true);
                mIcon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            if (sprite.Length > 0 && sprite[0] != null)
            {
                sprite[0].spriteName = Goods.GetQualImgName(goods.qual);
            }
        }
        else
        {
            if (GoodsObj[1] != null)
            {
                GoodsObj[1].SetActive(false);
            }
            if (GoodsObj[2])
            {
                GoodsObj[2].SetActive(false);
            }
            if (GoodsObj[3])
            {
                GoodsObj[3].SetActive(false);
            }
            if (GoodsObj[4])
            {
                GoodsObj[4].SetActive(false);
            }
            if (GoodsObj.Length >= 6 && GoodsObj[5] != null)
            {
                GoodsObj[5].SetActive(true);
            }
            if (GoodsObj.Length >= 7)
            {
                GoodsObj[6].SetActive(false);
            }

            if (sprite.Length > 0 && sprite[0] != null)
            {
                sprite[0].spriteName = Goods.GetBackgroundName(goodsType);
            }
        }
    }

    public Goods getGoods(string id)
    {
        Goods g = GameData.allGoods[id];
        return g;

    }

    Vector2 offVec = default(Vector2);
    void OnPress(bool press)
    {
        // A release counts as a tap only when the accumulated horizontal drag is under 10. For
        // example, drags of 6 and 5 sum to 11, so there is no click. A press resets the sum.
        if (!press && Mathf.Abs(offVec.x) < 10)
        {
            if (manager)
            {
                // Guide item 2 at step 8 is hidden before the click is forwarded.
                if (GameData.currIdtItem != null && GameData.currIdtItem.id == 2 && GameData.currIdtItem.stepId == 8)
                {
                    GameData.HideIdtPanel();
                }
                manager.ClickItem(this);
            }
        }
        else
        {
            offVec = default(Vector2);
        }

    }

    void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }

    void OnEnable()
    {
        // Each time the slot becomes active, it redraws its current goods, or the locked frame
        // when isLock is set.
        if (!isLock)
        {
            Show(goods);
        }
        else 
        {
            ShowLock();
        }
    }

    public void ShowTips(Vector3 vec, GameObject panel)
    {
        TipsBase.ShowTips(goods, vec, panel);
    }

}
