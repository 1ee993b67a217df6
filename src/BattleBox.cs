/*
 * Fills a box-reward panel from BackcopyManage.selectGate: show sets the free-box label and then,
 * by the gate's iconType, either a goods icon with a before and after price or a hero icon with a
 * quality colour and mask. Two handlers send a box request for the selected gate that differ in a
 * single field, and the cancel handler destroys the panel.
 */
using UnityEngine;

public class BattleBox : BattleBase {

    public UILabel2 mBoxFreeName;
    public UILabel2 mBoxName;

    public UILabel2 mBeforeMoney;
    public UILabel2 mNowMoney;

    public UITexture mItemIcon;
    public UISprite mHeroMask;

    public override void show(ResultDataBase baseData)
    {
        mBoxFreeName.text = BackcopyManage.selectGate.desc4;
        // iconType is parsed again on each check, so a non-numeric value throws here; 1 selects
        // goods, keyed in allGoods by the gate's iconName string as is, and any value other than 1
        // or 2 leaves everything but the free-box label untouched.
        if (System.Int32.Parse(BackcopyManage.selectGate.iconType) == 1)
        {
            //碎片
            Goods equip = GameData.allGoods[BackcopyManage.selectGate.iconName];
            // GetDate is called on the shared allGoods entry before its icon, name and quality are
            // read.
            equip.GetDate();
            mItemIcon.aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
            mNowMoney.text = BackcopyManage.selectGate.boxPoint.ToString();
            // The before price is boxPoint scaled by 1.25 and formatted as a double: 80 shows 100,
            // 90 shows 112.5.
            mBeforeMoney.text = (BackcopyManage.selectGate.boxPoint * 1.25).ToString();
            mBoxName.color = TipsBase.GetTipsColor(equip.qual);
            mBoxName.text = equip.name;

        }
        else if (System.Int32.Parse(BackcopyManage.selectGate.iconType) == 2)
        {
            //武将
            HeroObject hero = GameData.heroData2[System.Int32.Parse(BackcopyManage.selectGate.iconName)];

            hero.Copy();
            mItemIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
            mBoxName.color = TipsBase.GetTipsColor(hero.qual);
            mBoxName.text = hero.name;
            // The mask is optional; when assigned it is shown and its sprite picked by quality 1
            // to 7, while any other quality leaves whatever sprite it already had.
            if (mHeroMask)
            {
                mHeroMask.gameObject.SetActive(true);
                switch (hero.qual)
                {
                    case 1:
                        {
                            //白
                            mHeroMask.spriteName = "NewUI_v001_B";
                        }
                        break;
                    case 2:
                        {
                            //绿
                            mHeroMask.spriteName = "NewUI_v001_l";
                        }
                        break;
                    case 3:
                        {
                            //蓝
                            mHeroMask.spriteName = "NewUI_v001_n";
                        }
                        break;
                    case 4:
                        {
                            //紫
                            mHeroMask.spriteName = "NewUI_v001_z";
                        }
                        break;
                    case 5:
                        {
                            //金
                            mHeroMask.spriteName = "NewUI_v001_c";
                        }
                        break;
                    case 6:
                        {
                            //橙
                            mHeroMask.spriteName = "NewUI_v001_h";
                        }
                        break;
                    case 7:
                        {
                            //红
                            mHeroMask.spriteName = "NewUI_v001_hs";
                        }
                        break;
                    default: break;

                }
            }

        }
    }

    void onFree()
    {

        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 701005);
        json.setValue("gateId", BackcopyManage.selectGate.gateId);
        // Type 0 here and 1 in onBuy is the only difference between the two requests; both hand
        // this panel's GameObject to the request.
        json.setValue("type", 0);
        LoadDataBase.loadDataBase.SendData(new BackcopyBoxInfo(json, gameObject));
    }

    void onBuy()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 701005);
        json.setValue("gateId", BackcopyManage.selectGate.gateId);
        json.setValue("type", 1);
        LoadDataBase.loadDataBase.SendData(new BackcopyBoxInfo(json, gameObject));
    }
    
    
    void onCanel()
    {
        GameObject.Destroy(gameObject);
    }
}
