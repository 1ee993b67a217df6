/*
 * Fills one gift entry from a RewardSystemInfo. setData picks the title, progress text and button
 * sprites by info.type. It then shows the buy button, mButtonH or the mask according to the state
 * that InitGift.giftTypes holds for the gift id. Awake and Start collect child labels for grey,
 * and onBuy sends a request for the stored gift's id.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class PresentItem : MonoBehaviour
{
    /// <summary>
    /// Set by setData; onBuy reads its id, so setData must run first.
    /// </summary>
    private RewardSystemInfo mInfo = null;

    public UISprite mTitleImg;
    public UILabel2 mName;
    public UILabel2 mLimitText;
    public UILabel2 mProcessText;

    public UILabel2[] mItemName;
    public GameObject mButtnBuy;
    public GameObject mButtonH;

    public UISprite mButtonMask;
    public UISprite mButtonImg;
    public UISprite mbg;     //精灵背景框 使用蓝色 还是 灰色 的

    public GameObject mMoneyObj;
    public UILabel2 mMoneyText;

    /// <summary>
    /// Child components gathered in Awake and again in Start.
    /// </summary>
    private UILabel2[] mLabels;
    private UISprite[] mSprites;

    void Awake()
    {
        mSprites = GetComponentsInChildren<UISprite>();
        mLabels = GetComponentsInChildren<UILabel2>();
    }

    // Use this for initialization
    void Start()
    {
        // Collected again so that children added after Awake are included.
        mSprites = GetComponentsInChildren<UISprite>();
        mLabels = GetComponentsInChildren<UILabel2>();
    }

    public void setData(RewardSystemInfo info)
    {
        // An id with no giftTypes entry leaves the item untouched and mInfo unchanged.
        if (!InitGift.giftTypes.ContainsKey(info.id))
        {
            return;
        }
        mInfo = info;

        // Types 3 and 5 show progress against the role level, e.g. level 12 with a requirement of
        // 20 shows "进度:12/20"; type 8 and every other type disable the progress label.
        switch(info.type)
        {
            case 3:
                {
                    mTitleImg.spriteName = "NewUI_v001_lb_dj";
                    if(GameData.role.lv >= info.exp_cond_checkrolelevel)
                    {
                        mProcessText.text = "进度: 可领取";
                    }else
                    {
                        mProcessText.text = "进度:"+ GameData.role.lv +"/"+ info.exp_cond_checkrolelevel;
                    }

                    mButtonImg.spriteName = "NewUI_v001_lb_lq";
                    mButtonMask.spriteName = "NewUI_v001_lb_ygm";
                    mButtonMask.MakePixelPerfect();
                }
                break;
            case 5:
                {
                    mTitleImg.spriteName = "NewUI_v001_lb_xg";
                    if (GameData.role.lv >= info.exp_cond_checkrolelevel)
                    {
                        mProcessText.text = "进度: 可购买";
                    }
                    else
                    {
                        mProcessText.text = "进度:" + GameData.role.lv + "/" + info.exp_cond_checkrolelevel;
                    }
                    mButtonImg.spriteName = "NewUI_v001_lb_gm";
                    mButtonMask.spriteName = "NewUI_v001_lb_ygm1";
                    mButtonMask.MakePixelPerfect();
                }break;
            case 8:
                {
                    mTitleImg.spriteName = "NewUI_v001_lb_dl";
                    mButtonImg.spriteName = "NewUI_v001_lb_lq";
                    mButtonMask.spriteName = "NewUI_v001_lb_ygm1";
                    mProcessText.enabled = false;
                    mButtonMask.MakePixelPerfect();
                } 
                break;
            default:
                {
                    mTitleImg.spriteName = "NewUI_v001_lb_xs";
                    mButtonImg.spriteName = "NewUI_v001_lb_lq";
                    mButtonMask.spriteName = "NewUI_v001_lb_ygm1";
                    mProcessText.enabled = false;
                    mButtonMask.MakePixelPerfect();
                }break;
        }


        mName.text = info.name;
        mLimitText.text = info.cond1;

        // The money object is only switched on here, when the cost is positive; it is never
        // switched off.
        if (info.exp_cond_subpoint > 0)
        {
            mMoneyObj.SetActive(true);
            mMoneyText.text = info.exp_cond_subpoint.ToString();
        }
        // State 0 shows mButtonH, 1 shows mButtnBuy, and 2 shows the mask with the other
        // background; any other value leaves these objects as they were.
        if (InitGift.giftTypes[info.id] == 0)
		{
            mbg.spriteName = "NewUI_v001_lb_db1";
			mButtnBuy.SetActive(false);
			mButtonH.SetActive(true);
            mButtonMask.gameObject.SetActive(false);
		}
        else if (InitGift.giftTypes[info.id] == 1)
		{
             mbg.spriteName = "NewUI_v001_lb_db1";
			mButtnBuy.SetActive(true);
			mButtonH.SetActive(false);

            mButtonMask.gameObject.SetActive(false);
		}
		if (InitGift.giftTypes[info.id] == 2)
		{
            mbg.spriteName = "NewUI_v001_lb_db2";
            mButtonMask.spriteName = "NewUI_v001_lb_ygm";
			mButtnBuy.SetActive(false);
			mButtonH.SetActive(false);
            mButtonMask.gameObject.SetActive(true);
		}

		// Comma-separated entries fill the item labels in order, and labels beyond the entries are
		// disabled, e.g. "A,B" with three labels disables the third.
		string[] str = info.titlePath.Split(',');
		for (int i = 0; i < mItemName.Length; i++)
		{
            if (i < str.Length)
			{
                mItemName[i].text = str[i];
			}
			else
			{
                mItemName[i].enabled = false;
            }
		}

        mButtonMask.MakePixelPerfect();
    }

    /// <summary>
    /// 所有精灵字 变灰
    /// </summary>
    public void grey()
    {
        // Only mLabels change, and mSprites keep their colours; 60/255 is about 0.235 on each
        // channel.
        foreach(var label in mLabels)
        {
            float colorR = (float)(60.0) / 255.0f;
            label.color = new Color(colorR, colorR, colorR);

        }
    }

    /// <summary>
    /// Sends message code 900001 with the gift id through LoadDataBase; mInfo must already be set
    /// by setData.
    /// </summary>
    private void onBuy()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 900001);
        json.setValue("id", mInfo.id);
        LoadDataBase.loadDataBase.SendData(new GetGiftInfo(json, mInfo.id));
    }
}
