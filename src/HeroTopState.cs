/*
 * Shows the state bar above a hero in battle: name, health slider, attack-type icon, anger gauge
 * and a row of buff icons. Buffs are kept as a list of unique type codes; addBuff, removeBuff and
 * hasBuff change only that list, and updateBuffs must be called to redraw the icons, while
 * clearBuffs hides them at once. The anger gauge flashes in Update while it holds exactly 100.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroTopState : MonoBehaviour
{
    public UISprite[] mBuffsUI;
    public UILabel2 mNameUI;
    public UISlider mHpUI;
    public UISprite mAttType;

    public int mAngerPower = 0;
    public UISlider mAngerPowerUI;
    public UISprite mAngerPowerSprite;
    /// <summary>
    /// Unique buff type codes in the order they were added; the order decides which icon slot each
    /// buff uses.
    /// </summary>
    List<int> mBuffs = new List<int>();

    //设置显示buff信息，这个知识根据type显示相关的buff图片
    void SetBuff(int type, UISprite buff)
    {
        // Types not listed hide the icon slot, so an unknown buff code takes a slot but shows
        // nothing.
        switch (type)
        {
            case (int)SkillValueType.HERO_STATE_HIT://提示buff 流血
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Xue";
                break;
            case (int)SkillValueType.HERO_STATE_POSION://提示buff 中毒
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Du";
                break;
            case (int)SkillValueType.HERO_STATE_GUN://提示buff 晕眩
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Gong";
                break;
            case (int)SkillValueType.HERO_STATE_ARMOR://提示buff 降甲防
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Fang";
                break;
            case (int)SkillValueType.HERO_STATE_SHANGLING://提示buff僵直
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Hun";
                break;
            case (int)SkillValueType.HERO_STATE_XUANFENG://提示buff 眩晕
                buff.gameObject.SetActive(true);
                buff.spriteName = "NewUI_v001_battalMainUI_Buff-Feng";
                break;
			case (int)SkillValueType.HERO_STATE_GUN2://提示buff 晕眩
			buff.gameObject.SetActive(true);
				buff.spriteName = "NewUI_v001_battalMainUI_Buff-Gong2";
			break;
			case (int)SkillValueType.HERO_STATE_ARMOR2://提示buff 降甲防
			buff.gameObject.SetActive(true);
				buff.spriteName = "NewUI_v001_battalMainUI_Buff-Fang2";
			break;
            default://其他的都隐藏
                buff.gameObject.SetActive(false);
                break;
        }
    }

    //设置攻防显示
    public void setAttType(int type)
    {
        // A negative type hides the icon; type 0 to 3 picks a sprite, and a type above 3 shows the
        // icon with whatever sprite it had before.
        mAttType.gameObject.SetActive(type >= 0);
        switch (type)
        {
            case -1:
                break;
            case 0:
                mAttType.spriteName = "shuxing4";
                break;
            case 1:
                mAttType.spriteName = "NewUI_v001_battalMainUI_Wai";
                break;
            case 2:
                mAttType.spriteName = "NewUI_v001_battalMainUI_Nei";
                break;
			case 3:
                mAttType.spriteName = "NewUI_v001_battalMainUI_Qi";
                break;
            default:
                break;
        }
    }

    //设置怒气盒,根据va的大小设置显示sliderValue的大小和mAngerPowerSprite的颜色
    public void SetAngrePower(int va)
    {
        mAngerPower = va;
        // Maps 0 to 100 onto the slider's 0 to 1 range, so 50 gives 0.5.
        float value = va / 100.0f;
        mAngerPowerUI.sliderValue = value;
        // Below 100 the colour is reset to white, undoing the flash from Update; exactly 100 is
        // left to Update.
        if (va < 100)
        {
            mAngerPowerSprite.color = Color.white;
        }
    }
    void Update()
    {
        if (mAngerPower == 100 && mAngerPowerUI)
        {
            // Alternates every two frames, white on frames 0 and 1 of each group of four and grey
            // on frames 2 and 3.
            if (Time.frameCount % 4 < 2)
            {
                mAngerPowerSprite.color = Color.white;
            }
            else
            {
                mAngerPowerSprite.color = Color.grey;
            }
        }
    }

    public void addBuff(int type)
    {
        // Skips duplicates so each buff code appears once and fills one slot.
        if (!hasBuff(type))
        {
            mBuffs.Add(type);
        }
    }
    public bool hasBuff(int type)
    {
        for (int i = 0; i < mBuffs.Count; i++)
        {
            if (type == mBuffs[i])
            {
                return true;
            }
        }
        return false;
    }
    public void removeBuff(int type)
    {
        for (int i = 0; i < mBuffs.Count; i++)
        {
            if (type == mBuffs[i])
            {
                // Stops after the first match; the list holds no duplicates, so that is the only
                // one.
                mBuffs.RemoveAt(i);
                break;
            }
        }
    }
    public void clearBuffs()
    {
        for (int i = 0; i < mBuffsUI.Length; i++)
        {
            mBuffsUI[i].gameObject.SetActive(false);
        }
        mBuffs.Clear();
    }

    public void updateBuffs()
    {
        // Slot i shows the i-th buff; with three slots and five buffs only the first three appear,
        // and unused slots are hidden.
        for (int i = 0; i < mBuffsUI.Length; i++)
        {
            if (i < mBuffs.Count)
            {
                SetBuff(mBuffs[i], mBuffsUI[i]);
            }
            else
            {
                mBuffsUI[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetName(string nameStr)
    {
        mNameUI.text = nameStr;
    }

    public void SetHpPersent(float persent)
    {
        mHpUI.sliderValue = persent;
    }

    public float getHpPersent()
    {
        return mHpUI.sliderValue;
    }

    public void SetNameColor(float[] color)
    {
        // Takes 0 to 255 channel values, so {255, 128, 0} becomes (1, about 0.502, 0); the array
        // needs at least three entries.
        mNameUI.color = new Color(color[0] / 255.0f, color[1] / 255.0f, color[2] / 255.0f);
    }
}
