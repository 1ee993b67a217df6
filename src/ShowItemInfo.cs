/*
 * Fills an equipment detail panel from a Goods: icon, name, descriptions, type name and the four
 * stats. Unless the item is subType 4 or location 3, it also sets a quality sprite and growth
 * values for one stat. That stat is the first of hp, attack or defence that is positive. The
 * values come from the catalogue base value and the strengthData row for the item's subType and
 * qual.
 */
using UnityEngine;

public class ShowItemInfo : MonoBehaviour
{
    public UITexture icon;
    public UILabel2 mName;
    public UILabel2 mAtk;
    public UILabel2 mDef;
    public UILabel2 mHp;
    public UILabel2 mSpeed;
    public UISprite mQuality;
    public UILabel2 mBegin;
    public UILabel2 mEnd;
    public UILabel2 mInfo;
    public UILabel2 mInfo2;
    public UILabel2 mType;

    public UILabel2 mBeginText;
    public UILabel2 mEndText;
    public UISprite geziBG;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showEquip(Goods good)
    {
        if (good != null)
        {
            icon.aynascMainTexture = IconManager.getEquipIcon(good.iconName);
            mName.text = good.name;
            mInfo.text = good.readme1;
            mType.text = GameData.sortNameData[good.sort];
            mInfo2.text = good.readme2;
            mAtk.text = good.att.ToString();
            mDef.text = good.def.ToString();
            mHp.text = good.hp.ToString();
            mSpeed.text = good.speed.ToString();
            // These widgets are hidden here, and the else branch does not re-enable them.
            if (good.subType == 4 || good.location == 3)
            {
                mQuality.enabled = false;
                mBegin.enabled = false;
                mEnd.enabled = false;
                mBeginText.enabled = false;
                mEndText.enabled = false;
            }
            else
            {
                mQuality.spriteName = ToolManager.GetQualName(good.growType);

                if (!string.IsNullOrEmpty(good.growProp))
                {
                    // Priority is hp, then att, then def: an item with hp 50 and att 10 shows hp
                    // growth only. With empty growProp or no positive stat, the begin and end
                    // labels keep their earlier text.
                    if (good.hp > 0)
                    {
                        // mBegin uses the base stat of the catalogue entry for baseId; mEnd uses
                        // the strengthData entry for subType and qual.
                        mBegin.text = ToolManager.GetGrowthNum(good.growProp, GameData.allGoods[good.baseId].hp);
                        mEnd.text = ToolManager.GetGrowthCoefficient(good.growProp, GameData.strengthData[good.subType][good.qual].hp);
                    }
                    else if (good.att > 0)
                    {
                        mBegin.text = ToolManager.GetGrowthNum(good.growProp, GameData.allGoods[good.baseId].att);
                        mEnd.text = ToolManager.GetGrowthCoefficient(good.growProp, GameData.strengthData[good.subType][good.qual].att);
                    }
                    else if (good.def > 0)
                    {
                        mBegin.text = ToolManager.GetGrowthNum(good.growProp, GameData.allGoods[good.baseId].def);
                        mEnd.text = ToolManager.GetGrowthCoefficient(good.growProp, GameData.strengthData[good.subType][good.qual].def);
                    }
                }
            }

            // Only itemType 1 changes the cell background; other types keep the current sprite.
            if(good.itemType == 1)
            {
                geziBG.spriteName = Goods.GetQualImgName(good.qual);
            }
        }
        else
        {
        }
    }

    void close()
    {
        Destroy(gameObject);
    }
}
