/*
 * Shows one hero card with a front, a back and an empty face, and animates it. setHero fills the
 * name, level, head icon, star row, quality frame and type icons, falling back to the hero's base
 * data when a value is not set. playAnimate records the action and starts the flip animation;
 * onAnimateMid, which that animation is expected to call partway through, swaps the visible face.
 * For the bag action it then calls moveToBag after 1.5 seconds. moveToBag flies a clone of the
 * card to a fixed point while shrinking it, and onFinishMoveToBag hides the clone when the tween
 * ends.
 */
using UnityEngine;

public class HeroSlot : MonoBehaviour
{
    public enum SlotActionType
    {
        _Move_to_Center_,
        _Turn_to_Front_,
        _Turn_to_Back_,
        _Move_to_Bag_,
    }

    public bool mIsSelected = false;

    public MonoBehaviour mCallObject;
    public string mCallFunctionStr;

    public GameObject mFront;
    public GameObject mBack;
    public GameObject mEmpty;

    public UISprite sprite;

    public UITexture mHeadIcon;
    public UISprite mAddStar;
    public UISprite[] mStars;
    public UILabel mName;
    public UILabel mLevel;

    public GameObject typeObj;
    public UISprite xkType;
    public UISprite xkAttType;

    /// <summary>
    /// Set by playAnimate and read by onAnimateMid and onAnimateEnd to decide what the animation's
    /// midpoint and end do.
    /// </summary>
    SlotActionType mActionType;
    HeroObject mData;
    public GameObject mCopy;

    Vector3 mCurPos = new Vector3();
    /// <summary>
    /// Local position the flying copy ends at in moveToBag, in the parent's space.
    /// </summary>
    Vector3 mDestPos = new Vector3(652.84f, 12.4f, 0f);

    //设置英雄（标签）
    public void setHero(HeroObject hero)
    {
        mData = hero;

        mName.text = hero.name;
        mLevel.text = hero.level.ToString();

        // A null model id falls back to the model of the base hero entry looked up by baseId, so
        // that entry must exist in GameData.heroData2.
        if (hero.modeId == null)
        {
            ClientResData res = ClientResData.getClientRes(GameData.heroData2[hero.baseId].modeId);
            mHeadIcon.aynascMainTexture = IconManager.getHeadIcon(res.iconName);
        }
        else
        {
            ClientResData res = ClientResData.getClientRes(hero.modeId);
            mHeadIcon.aynascMainTexture = IconManager.getHeadIcon(res.iconName);
        }
        // Quality above 5 always fills all five stars and adds an extra badge; quality 7 and above
        // uses one badge sprite and quality 6 the other. Otherwise the quality is the star count,
        // so quality 3 lights the first three stars and leaves the rest as empty frames.
        int star = 5;

        if (hero.qual > 6)
        {
            mAddStar.enabled = true;
            mAddStar.spriteName = "NewUI_v001_NewUI_v001_ShowHero_Shen";
        }
        else if (hero.qual > 5)
        {
            mAddStar.enabled = true;
            mAddStar.spriteName = "NewUI_v001_NewUI_v001_ShowHero_Zhen";
        }
        else
        {
            star = hero.qual;
            mAddStar.enabled = false;
        }

        for (int i = 0; i < mStars.Length; i++)
        {
            if (i < star)
            {
                mStars[i].spriteName = "NewUI_v001_XiaoXingXing";
            }
            else
            {
                mStars[i].spriteName = "NewUI_v001_XiaoXingXingDiBan";
            }
        }

        if (sprite != null)
        {
            // The frame sprite is chosen by quality 1 to 7; any other quality leaves the previous
            // frame sprite unchanged.
            switch (hero.qual)
            {
                case 1:
                    sprite.spriteName = "NewUI_v001_RWT_B";
                break;
                case 2:
                sprite.spriteName = "NewUI_v001_RWT_N";
                break;
                case 3:
                    sprite.spriteName = "NewUI_v001_RWT_L";
                    break;
                case 4:
                    sprite.spriteName = "NewUI_v001_RWT_Z";
                    break;
                case 5:
                    sprite.spriteName = "NewUI_v001_RWT_C";
                    break;
                case 6:
                    sprite.spriteName = "NewUI_v001_RWT_hs";
                    break;
                case 7:
                    sprite.spriteName = "NewUI_v001_RWT_H";
                    break;
                default:
                    break;
            }
        }

        if (typeObj != null && xkType != null && xkAttType != null)
        {
            string[] strs = new string[2];
            // The hero's own type and attack type are used only when both are positive; otherwise
            // both come from the base hero entry. The returned array holds the type sprite at
            // index 0 and the attack-type sprite at index 1.
            if ((int)hero.type > 0 && (int)hero.attType > 0)
            {
                strs = HeroObject.GetAttTypeAndType(hero);
            }
            else
            {
                strs = HeroObject.GetAttTypeAndType(GameData.heroData2[hero.baseId]);
            }
            xkType.spriteName = strs[0];
            xkAttType.spriteName = strs[1];
        }
    }

    public void playAnimate(SlotActionType type)
    {
        // All three animated actions play the same flip clip; what differs is what onAnimateMid
        // does at its midpoint, based on the type saved below. The centre action plays nothing.
        switch (type)
        {
            case HeroSlot.SlotActionType._Move_to_Center_:
            {
                
            }break;
            case HeroSlot.SlotActionType._Turn_to_Front_:
            {
                gameObject.animation.Play("slotTurnAnimate");
            }break;
            case HeroSlot.SlotActionType._Turn_to_Back_:
            {
                gameObject.animation.Play("slotTurnAnimate");
            }break;
            case HeroSlot.SlotActionType._Move_to_Bag_:
            {
                gameObject.animation.Play("slotTurnAnimate");
            }break;
        }
        mActionType = type;
    }

    public void moveToBag()
    {

        // The original slot immediately shows its empty face while the copy carries the card away.
        mFront.SetActive(false);
        mBack.SetActive(false);
        mEmpty.SetActive(true);
        // The clone is made once and reused on later moves, being repositioned and reset here each
        // time.
        if (mCopy == null)
        {
            mCopy = Instantiate(gameObject) as GameObject;
        }
        mCopy.transform.parent = gameObject.transform.parent;
        mCopy.transform.localPosition = gameObject.transform.localPosition;
        mCopy.transform.localScale = Vector3.one;
        mCopy.transform.localRotation = Quaternion.Euler(Vector3.one);
        mCurPos = gameObject.transform.localPosition;
        
        mCopy.SetActive(true);
        
        // The clone is given the same hero and forced to its front face, since it was cloned from
        // a slot now showing the empty face.
        HeroSlot slot = mCopy.GetComponent<HeroSlot>();
        if (slot != null)
        {
            slot.setHero(mData);
            slot.mFront.SetActive(true);
            slot.mBack.SetActive(false);
            slot.mEmpty.SetActive(false);
        }

        // Reuses an existing tween component when present so repeated moves do not stack tweens on
        // the copy.
        TweenPosition pos = mCopy.GetComponent<TweenPosition>();
        if (pos == null)
        {
            pos = mCopy.AddComponent<TweenPosition>();
        }
        pos.enabled = true;
        pos.duration = 0.8f;
        pos.from = mCurPos;
        pos.to = mDestPos;
        pos.Play(true);
        // Names the method the tween calls on the copy when it finishes, which hides the copy.
        pos.callWhenFinished = "onFinishMoveToBag";

        TweenScale ts = mCopy.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = mCopy.AddComponent<TweenScale>();
        }
        ts.enabled = true;
        ts.duration = 0.8f;
        ts.from = new Vector3(1.0f, 1.0f, 1.0f);
        // Shrinks to a tiny non-zero scale over the same 0.8 seconds as the move, so the card
        // appears to vanish into the destination.
        ts.to = new Vector3(0.0001f, 0.0001f, 0.0001f);
        ts.Play(true);
    }

    public void onAnimateEnd(int type)
    {
        switch (mActionType)
        {
            case HeroSlot.SlotActionType._Move_to_Center_:
                {
                }
                break;
            case HeroSlot.SlotActionType._Turn_to_Front_:
                {
                }
                break;
            case HeroSlot.SlotActionType._Turn_to_Back_:
                {
                }
                break;
            case HeroSlot.SlotActionType._Move_to_Bag_:
                {
                }
                break;
        }
    }

    public void onAnimateMid(int type)
    {
        switch (mActionType)
        {
            case HeroSlot.SlotActionType._Move_to_Center_:
                {
                }
                break;
            case HeroSlot.SlotActionType._Turn_to_Front_:
                {
                    // At the midpoint of the flip the card is edge-on, so swapping faces here
                    // hides the change.
                    mFront.SetActive(true);
                    mBack.SetActive(false);
                    mEmpty.SetActive(false);
                }
                break;
            case HeroSlot.SlotActionType._Turn_to_Back_:
                {
                    mFront.SetActive(false);
                    mBack.SetActive(true);
                    mEmpty.SetActive(false);
                }
                break;
            case HeroSlot.SlotActionType._Move_to_Bag_:
                {
                    mFront.SetActive(true);
                    mBack.SetActive(false);
                    mEmpty.SetActive(false);

                    // After showing the front, waits 1.5 seconds before the card flies to the bag.
                    Invoke("moveToBag", 1.5f);
                }
                break;
        }
    }

    public void onFinishMoveToBag()
    {
        // Hides the copy rather than destroying it, so moveToBag can reuse it next time.
        mCopy.SetActive(false);
        onAnimateEnd((int)SlotActionType._Move_to_Bag_);
    }
}
