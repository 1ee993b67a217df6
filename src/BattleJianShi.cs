/*
 * Shows a duel result: show lets the base class set the stars and then, for BattleResultDuelData
 * only, fills the ranking-points labels, activates the one panel matching battleType and sets the
 * result flag. Type 2 also draws the win-streak digits and builds reward lists by cloning
 * templates: currency rows from ybPanel[1] under ybPanel[0], and hero and item cards from mItemObj
 * under itemPanel, each grid repositioned once its rows are in. The two button handlers open a
 * prefab UI three layers above this panel's layer.
 */
using UnityEngine;

public class BattleJianShi : BattleBase 
{
    /// <summary>
    /// panel is indexed by battleType; ybPanel[0] is the grid parent of currency rows and
    /// ybPanel[1] the row template cloned into it.
    /// </summary>
    public GameObject[] panel;
    public GameObject[] ybPanel;
    /// <summary>
    /// Grid parent for the hero and item cards cloned from the mItemObj template.
    /// </summary>
    public GameObject itemPanel;
    public GameObject mItemObj;
    public UILabel2 winJf;

    public UILabel2 winLsJf;
    public UILabel2 winLsyL;
    public UILabel2 winLsNum;
    public UITexture winLsWPIcon;
    public UILabel2 winLsName;
    public UILabel2 winLsType;
    /// <summary>
    /// Two digit sprites for the streak count, index 0 for tens and index 1 for units, each sprite
    /// named by its digit.
    /// </summary>
    public UISprite[] winLsNumImg;

    /// <summary>
    /// Shows the role's maxWinTimes from GameData, not a value from the result data.
    /// </summary>
    public UILabel2 lostNum;
    public UISprite mFlagSprite;

    public override void show(ResultDataBase data)
    {
        // Stars are set from data.score before the cast, so they update even when the data is not
        // duel data.
        base.show(data);
        BattleResultDuelData winLoseData = data as BattleResultDuelData;
        // Any other result type stops here and leaves all duel labels as they were.
        if (winLoseData == null)
        {
            return;
        }

        // The same points text goes to both the streak-panel label and the win label; integral 15
        // gives the text ending in +15.
        string strJf = string.Format("排行榜积分+{0}", winLoseData.integral);
        winLsJf.text = strJf;
        winJf.text = strJf;
        lostNum.text = GameData.role.maxWinTimes.ToString();
        // Only the panel whose index equals battleType is active; a battleType outside the array
        // leaves every panel hidden.
        for (int i = 0; i < panel.Length; i++)
        {
            panel[i].SetActive((i == winLoseData.battleType));
        }
        switch (winLoseData.battleType)
        {
            // Type 0 uses one flag sprite and types 1 and 2 share the other; MakePixelPerfect
            // resizes the sprite to its new image.
            case 0:
                {
                    mFlagSprite.spriteName = "NewUI_v001_battalMainUI_SB";
                    mFlagSprite.MakePixelPerfect();
                }
                break;
            case 1:
                {
                    mFlagSprite.spriteName = "NewUI_v001_battalMainUI_SL";
                    mFlagSprite.MakePixelPerfect();

                }
                break;
            case 2:
                {
                    mFlagSprite.spriteName = "NewUI_v001_battalMainUI_SL";
                    mFlagSprite.MakePixelPerfect();

                    // The tens digit shows only from 10 up: winCount 23 shows 2 and 3, while
                    // winCount 7 hides the tens sprite and shows 7.
                    winLsNumImg[0].gameObject.SetActive((winLoseData.winCount >= 10));
                    if (winLoseData.winCount >= 10)
                    {
                        // Integer division yields the tens digit, whose text is also the sprite
                        // name.
                        winLsNumImg[0].spriteName = string.Format("{0}", winLoseData.winCount / 10);
                    }
                    // The units digit is always set; remainder by 10 yields it, so 23 gives 3.
                    winLsNumImg[1].spriteName = string.Format("{0}", winLoseData.winCount % 10);
                    // The summary text repeats the full winCount as a number.
                    winLsNum.text = string.Format("（本次参赛结束了，你总共获得{0}次连胜）", winLoseData.winCount);

                    // Each currency reward above zero gets one cloned row with its icon sprite and
                    // amount; zero or negative amounts add no row.
                    if (winLoseData.frInfo.exp_reward_givegold > 0)
                    {
                        // The clone is parented under ybPanel[0] with zero local position and unit
                        // scale, so the grid rather than the template decides where it sits.
                        GameObject ybAsateObj = Instantiate(ybPanel[1]) as GameObject;

                        // The row's child named exp holds the icon and money_text the amount;
                        // every currency row uses the same child names.
                        ybAsateObj.transform.FindChild("exp").GetComponent<UISprite>().spriteName = "Gold_1";
                        ybAsateObj.transform.FindChild("money_text").GetComponent<UILabel2>().text = winLoseData.frInfo.exp_reward_givegold.ToString();
                        ybAsateObj.transform.parent = ybPanel[0].transform;
                        ybAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        ybAsateObj.transform.localScale = Vector3.one;
                        ybAsateObj.SetActive(true);
                    }
                    // Same row pattern as above, with a different icon sprite for each currency
                    // field.
                    if (winLoseData.frInfo.exp_reward_givepoint > 0)
                    {
                        GameObject ybAsateObj = Instantiate(ybPanel[1]) as GameObject;
                        ybAsateObj.transform.FindChild("exp").GetComponent<UISprite>().spriteName = "YuanBao_1";
                        ybAsateObj.transform.FindChild("money_text").GetComponent<UILabel2>().text = winLoseData.frInfo.exp_reward_givepoint.ToString();
                        ybAsateObj.transform.parent = ybPanel[0].transform;
                        ybAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        ybAsateObj.transform.localScale = Vector3.one;
                        ybAsateObj.SetActive(true);
                    }
                    if (winLoseData.frInfo.exp_reward_givestone > 0)
                    {
                        GameObject ybAsateObj = Instantiate(ybPanel[1]) as GameObject;
                        ybAsateObj.transform.FindChild("exp").GetComponent<UISprite>().spriteName = "Stone_1";
                        ybAsateObj.transform.FindChild("money_text").GetComponent<UILabel2>().text = winLoseData.frInfo.exp_reward_givestone.ToString();
                        ybAsateObj.transform.parent = ybPanel[0].transform;
                        ybAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        ybAsateObj.transform.localScale = Vector3.one;
                        ybAsateObj.SetActive(true);
                    }

                    if (winLoseData.frInfo.exp_reward_givepractice > 0)
                    {
                        GameObject ybAsateObj = Instantiate(ybPanel[1]) as GameObject;
                        ybAsateObj.transform.FindChild("exp").GetComponent<UISprite>().spriteName = "XiuLian_1";
                        ybAsateObj.transform.FindChild("money_text").GetComponent<UILabel2>().text = winLoseData.frInfo.exp_reward_givepractice.ToString();
                        ybAsateObj.transform.parent = ybPanel[0].transform;
                        ybAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        ybAsateObj.transform.localScale = Vector3.one;
                        ybAsateObj.SetActive(true);
                    }


                    // Repositioned once, after all four currency checks, so the rows added above
                    // are laid out together.
                    ybPanel[0].GetComponent<UIGrid>().RepositionByAll();

                    // exp_reward_givehero is an id into heroData2 and exp_reward_givehero_num its
                    // count, shown as name x count, so a count of 3 appends x3.
                    if (winLoseData.frInfo.exp_reward_givehero > 0)
                    {
                        HeroObject hero = GameData.heroData2[winLoseData.frInfo.exp_reward_givehero];
                        // The card comes from the mItemObj template, whose children heroMask,
                        // item, itemName, itemType and itemBg are found by name.
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        // Hero cards show the quality mask from GetHeroBackground and hide the
                        // type label and item background that goods cards use.
                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(true);
                        iAsateObj.transform.FindChild("heroMask").GetComponent<UISprite>().spriteName = ToolManager.GetHeroBackground(hero.qual);
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", hero.name, winLoseData.frInfo.exp_reward_givehero_num);
                        iAsateObj.transform.FindChild("itemType").gameObject.SetActive(false);
                        iAsateObj.transform.FindChild("itemBg").gameObject.SetActive(false);

                        // attType 1 to 3 picks the label text while the label stays inactive from
                        // above; other values leave its text unchanged.
                        switch (hero.attType)
                        {
                            case 1:
                                {
                                    //外攻
                                    iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:外功";
                                }
                                break;
                            case 2:
                                {
                                    //内攻
                                    iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:内功";
                                }
                                break;
                            case 3:
                                {
                                    //奇攻
                                    iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:奇门";
                                }
                                break;

                        }

                        // Parented under itemPanel like the goods cards; the grid places it when
                        // repositioned at the end.
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }
                    // Five item slots follow the same pattern: a positive id becomes a string key
                    // for allGoods, the goods' sort indexes sortNameData for the type label, its
                    // quality picks the background sprite, and the paired _num field gives the
                    // shown count.
                    if (winLoseData.frInfo.exp_reward_giveitem1 > 0)
                    {
                        Goods equip = GameData.allGoods[winLoseData.frInfo.exp_reward_giveitem1.ToString()];
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        // Goods cards hide the hero mask and show the type label and quality
                        // background instead.
                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(false);
                        // Icons load through IconManager, as equipment icons for goods and as head
                        // icons from the client resource for heroes.
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", equip.name, winLoseData.frInfo.exp_reward_giveitem_num1);
                        iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[equip.sort];
                        iAsateObj.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(equip.qual);
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }
                    // Slots are checked independently, so slot 2 can appear while slot 1 is empty.
                    if (winLoseData.frInfo.exp_reward_giveitem2 > 0)
                    {
                        Goods equip = GameData.allGoods[winLoseData.frInfo.exp_reward_giveitem2.ToString()];
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(false);
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", equip.name, winLoseData.frInfo.exp_reward_giveitem_num2);
                        iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[equip.sort];
                        iAsateObj.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(equip.qual);
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }
                    if (winLoseData.frInfo.exp_reward_giveitem3 > 0)
                    {

                        Goods equip = GameData.allGoods[winLoseData.frInfo.exp_reward_giveitem3.ToString()];
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(false);
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", equip.name, winLoseData.frInfo.exp_reward_giveitem_num3);
                        iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[equip.sort];
                        iAsateObj.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(equip.qual);
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }
                    if (winLoseData.frInfo.exp_reward_giveitem4 > 0)
                    {
                        Goods equip = GameData.allGoods[winLoseData.frInfo.exp_reward_giveitem4.ToString()];
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(false);
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", equip.name, winLoseData.frInfo.exp_reward_giveitem_num4);
                        iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[equip.sort];
                        iAsateObj.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(equip.qual);
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }
                    if (winLoseData.frInfo.exp_reward_giveitem5 > 0)
                    {
                        Goods equip = GameData.allGoods[winLoseData.frInfo.exp_reward_giveitem5.ToString()];
                        GameObject iAsateObj = Instantiate(mItemObj) as GameObject;

                        iAsateObj.transform.FindChild("heroMask").gameObject.SetActive(false);
                        iAsateObj.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(equip.iconName);
                        iAsateObj.transform.FindChild("itemName").GetComponent<UILabel2>().text = string.Format("{0}x{1}", equip.name, winLoseData.frInfo.exp_reward_giveitem_num5);
                        iAsateObj.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[equip.sort];
                        iAsateObj.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(equip.qual);
                        iAsateObj.transform.parent = itemPanel.transform;
                        iAsateObj.transform.localPosition = new Vector3(0, 0, 0);
                        iAsateObj.transform.localScale = Vector3.one;
                        iAsateObj.SetActive(true);
                    }

                    // Laid out once, after the hero card and all five item slots have been added.
                    itemPanel.GetComponent<UIGrid>().RepositionByAll();


                }
                break;

        }
    }

    /// <summary>
    /// Finds the UI layer this panel sits in and opens the CG prefab UI on the layer three indexes
    /// higher; if either layer is missing nothing opens.
    /// </summary>
    public void onButton1()
    {
        UILayerRoot layer = EEUIRoot.getUILayer(gameObject);
        UILayerRoot toLayer = null; 
        if(layer != null)
        {
            // A panel on layer 5 opens the new UI under layer 8.
            toLayer = EEUIRoot.getLayer(layer.layerIndex+3);
            if(toLayer != null)
            {
                ToolManager.OpenPrefabUI(BtnType.CG, toLayer.transform);
            }
        }
    }

    /// <summary>
    /// Same layer lookup as onButton1, opening the strengthen prefab UI instead.
    /// </summary>
    public void onButton2()
    {
        UILayerRoot layer = EEUIRoot.getUILayer(gameObject);
        UILayerRoot toLayer = null; 
        if(layer != null)
        {
            toLayer = EEUIRoot.getLayer(layer.layerIndex+3);
            if(toLayer != null)
            {
                ToolManager.OpenPrefabUI(BtnType.strengthen, toLayer.transform);
            }
        }
    }

}
