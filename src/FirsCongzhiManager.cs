/*
 * Shows a message panel whose text comes from a MsgItem format string plus a ';'-separated list of
 * 'text|colour' pairs. Show renders it as one coloured label. SetText renders it as one cloned
 * label per character, which SortTxt lays out and ClearTxt removes. Shopping sends a purchase for
 * the item's marketId after registering this panel as LoadDataBase.currMsgPanel, and UpDataPanel
 * hides the manager object and clears that registration if it still points here. Pay opens the pay
 * UI, and ShowRewardPanel fills payPanel[2] with reward tiles from a RewardSystemInfo. Closing
 * goes through GameData.HideMsgPanel, and any deactivation clears GameData.MsgPanel and destroys
 * the object.
 */
using System;
using UnityEngine;

public class FirsCongzhiManager : ManagerBase
{

    public UILabel2 labText;
    public GameObject[] payPanel;
    public GameObject panel;
    public GameObject manager;
    /// <summary>
    /// Set by Show and read by Shopping for the goods id it sends.
    /// </summary>
    private MsgItem msgItem;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(MsgItem msg, string mv)
    {
        msgItem = msg;
        // Only the first pay panel is toggled here; it is visible only for pay-type messages.
        payPanel[0].SetActive(msg.Type == MsgType.pay);

        try
        {
            // Each entry such as 'word|2' becomes '[colour]word'; colour number 0 falls back to
            // msg.ColorTempString, so 'word|0' becomes '[' + ColorTempString + ']word'.
            string[] mvs = mv.Split(';');
            for(int i=0;i< mvs.Length;i++)
            {
                // Empty entries, such as the one after a trailing ';', stay empty strings, so
                // entry i still fills placeholder {i}.
                if(mvs[i].Length>0)
                {
                    string[] dx = mvs[i].Split('|');
                    mvs[i] = string.Format("[{0}]{1}", (int.Parse(dx[1]) == 0 ? msg.ColorTempString : MsgPanelManager.GetColorString(int.Parse(dx[1])))
                        , dx[0]);
                    Debug.Log(mvs[i]);
                }
            }

            // The rebuilt pieces are the format arguments, so piece i replaces {i} in msg.value;
            // the four spaces indent the text.
            labText.text = "    " + string.Format(msg.value, mvs);
        }

        catch(Exception e) {
            // An entry without '|', a non-numeric colour or a placeholder beyond the pieces
            // throws; it is only logged, and the label keeps its earlier text.
            Debug.Log(e.Message);
        }
    }
    public void Shopping()
    {
        EEJson json = EEJsonCreator.createJson();
        // The command field c and the stored marketId are the whole request body.
        json.setValue("c", 403001);
        json.setValue("goodsId", msgItem.marketId);
        // Registering before sending is what lets UpDataPanel recognise this panel afterwards.
        LoadDataBase.currMsgPanel = this;
        LoadDataBase.loadDataBase.SendData(new ShoppingInfo(json));
        if (GameData.shoppingHandler != null)
        {
            // Listeners are called with null sender and args before the panel closes.
            GameData.shoppingHandler(null, null);
        }
        Close();
    }
    public override void UpDataPanel()
    {
        base.UpDataPanel();
        manager.SetActive(false);
        // The global registration is cleared only if it still refers to this panel, so a panel
        // that registered later keeps its entry.
        if (LoadDataBase.currMsgPanel != null && LoadDataBase.currMsgPanel.Equals(this))
        {
            LoadDataBase.currMsgPanel = null;
        }
    }
    public void GetUILabel(string txt, Color color, int count)
    {
        // Clones labText under the grid panel; the 'txt' name prefix is what ClearTxt later uses
        // to find and destroy these clones.
        UILabel label = Instantiate(labText) as UILabel;
        label.gameObject.transform.parent = panel.transform;
        label.name = "txt" + MsgPanelManager.GetCount(count, 3);
        label.gameObject.transform.localScale = Vector3.one;
        label.color = color;
        label.text = txt;
        label.gameObject.SetActive(true);
    }
    /// <summary>
    /// Emits one label per character: for each pair, the literal text before placeholder {i} in the
    /// default colour, then the pair's word in its colour; finally, whatever text remains. count
    /// starts at 2, leaving 0 and 1 for the two empty labels added when mv is non-empty.
    /// </summary>
    public void SetText(MsgItem msg, string mv)
    {
        string txt = msg.value;
        int count = 2;
        if (mv.Length > 0)
        {
            int i = 0;
            GetUILabel(string.Empty, new Color(0.2f, 0.1f, 0.0f, 1f), 0);
            GetUILabel(string.Empty, new Color(0.2f, 0.1f, 0.0f, 1f), 1);
            string[] missJsons = mv.Split(';');
            foreach (string msgStr in missJsons)
            {
                string[] mvs = msgStr.Split('|');
                // Example: txt 'Get {0} now {1}' with two pairs: first indexTo 4, temp 'Get ', txt
                // becomes ' now {1}'; then temp ' now ', txt becomes empty, so the final loop adds
                // nothing.
                int indexTo = txt.IndexOf("{" + i + "}");
                if (indexTo < 0)
                {
                    // Extra pairs beyond the placeholders in the text are dropped with this error
                    // log.
                    Debug.LogError("参数过多，没有地方可以填了！");
                    break;
                }
                string temp = txt.Substring(0, indexTo);
                // The removed prefix ends with the placeholder just found, so the text left starts
                // right after it and the next search finds {i+1} first.
                txt = txt.Replace(temp + "{" + i + "}", string.Empty);
                i++;
                for (int j = 0; j < temp.Length; j++)
                {
                    GetUILabel(temp.Substring(j, 1), new Color(0.2f, 0.1f, 0.0f, 1f), count);
                    count++;
                }
                for (int j = 0; j < mvs[0].Length; j++)
                {

                    // Colour number 0 means the message's ColorTemp; any other number is looked up
                    // through MsgPanelManager.GetColor.
                    if (int.Parse(mvs[1]) == 0)
                    {
                        GetUILabel(mvs[0].Substring(j, 1), msg.ColorTemp, count);
                    }
                    else
                    {
                        GetUILabel(mvs[0].Substring(j, 1), MsgPanelManager.GetColor(int.Parse(mvs[1])), count);
                    }
                    count++;
                }
            }
        }
        for (int j = 0; j < txt.Length; j++)
        {
            GetUILabel(txt.Substring(j, 1), new Color(0.2f, 0.1f, 0.0f, 1f), count);
            count++;
        }
        // Invoke calls SortTxt by its name, so renaming that method silently stops the regrid.
        Invoke("SortTxt", 0.1f);
    }
    public void SortTxt()
    {
        panel.GetComponent<UIGrid>().repositionNow = true;
    }
    public void ClearTxt()
    {
        labText.text = string.Empty;
        // GetComponentsInChildren includes the panel's own transform, hence the self check; only
        // clones named with the 'txt' prefix are destroyed.
        Transform[] all = panel.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < all.Length; i++)
        {
            if (!all[i].Equals(panel.transform) && all[i].gameObject.name.StartsWith("txt"))
            {
                Destroy(all[i].gameObject);
            }
        }
        GameData.CloesLoad();
        panel.GetComponent<UIGrid>().repositionNow = true;
    }
    public void Pay()
    {
        ToolManager.CloseAllMsgPanel();
        // StoreMang.toPanel is assigned before OpenPrefabUI creates the pay prefab.
        StoreMang.toPanel = 3;
        ToolManager.CloseNoUnifiedPrefabUI();
        UILayerRoot temp = EEUIRoot.getLayer(UILayer.Other);
        ToolManager.OpenPrefabUI(BtnType.pay, temp.transform);
        if (GameData.shoppingHandler != null)
        {
            GameData.shoppingHandler(null, null);
        }
        Close();
    }
    public void ShowPay()
    {
        // The array is copied into a List only to use Find, which returns the first entry of type
        // 2, or the type's default when none matches.
        ShowRewardPanel(new System.Collections.Generic.List<RewardSystemInfo>(GameData.rewardSystemInfos).Find(x => x.type == 2));
    }
    /// <summary>
    /// Adds tiles under payPanel[2]: one each for positive point and gold amounts, then one per
    /// 'goodsKey,amount' pair in giveitem and one per triple in givehero. count numbers the tiles
    /// in creation order through ToolManager.NumToString.
    /// </summary>
    public void ShowRewardPanel(RewardSystemInfo info)
    {
        int count = 0;
        if (info.exp_reward_givepoint > 0)
        {
            GameObject temp = Instantiate(payPanel[4]) as GameObject;
            temp.transform.parent = payPanel[2].transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.name = ToolManager.NumToString(count);
            DuelRewardGoodsItem item = temp.GetComponent<DuelRewardGoodsItem>();
            item.count = string.Format("可获得 {0} 点元宝", info.exp_reward_givepoint);
            item.Show("point", "Icon"
                , "元宝"
                , info.exp_reward_givepoint.ToString());
            temp.SetActive(true);
            count++;
        }
        if (info.exp_reward_givegold > 0)
        {
            GameObject temp = Instantiate(payPanel[4]) as GameObject;
            temp.transform.parent = payPanel[2].transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.name = ToolManager.NumToString(count);
            DuelRewardGoodsItem item = temp.GetComponent<DuelRewardGoodsItem>();
            item.count = string.Format("可获得 {0} 点银两", info.exp_reward_givegold);
            item.Show("gold", "Icon"
                , "金钱"
                , info.exp_reward_givegold.ToString());
            temp.SetActive(true);
            count++;
        }
        // Whitespace-only strings count as empty and add no tiles.
        if (info.exp_reward_giveitem.Trim().Length > 0)
        {
            string[] goods = info.exp_reward_giveitem.Split(',');
            // Integer division pairs the fields: 'A,5,B,2' gives 4 fields and 2 tiles, and an odd
            // trailing field adds none.
            for (int i = 0; i < goods.Length / 2; i++)
            {
                GameObject temp = Instantiate(payPanel[4]) as GameObject;
                temp.transform.parent = payPanel[2].transform;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;
                temp.name = ToolManager.NumToString(count);
                DuelRewardGoodsItem item = temp.GetComponent<DuelRewardGoodsItem>();
                Goods g = GameData.allGoods[goods[2 * i]];
                item.goods = g;
                item.Show(g.iconName, string.Empty, g.name, goods[2 * i + 1]);
                temp.SetActive(true);
                count++;
            }
        }
        if (info.exp_reward_givehero.Trim().Length > 0)
        {
            string[] goods = info.exp_reward_givehero.Split(',');
            for (int i = 0; i < goods.Length / 3; i++)
            {
                GameObject temp = Instantiate(payPanel[3]) as GameObject;
                temp.transform.parent = payPanel[2].transform;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;
                temp.name = ToolManager.NumToString(count);
                DuelRewardGoodsItem item = temp.GetComponent<DuelRewardGoodsItem>();
                // Hero keys are parsed to int for heroData2, while item keys index allGoods as
                // strings.
                HeroObject g = GameData.heroData2[int.Parse(goods[3 * i])];
                item.showHeroType(g);
                item.Show(ClientResData.getClientRes(g.modeId).iconName, string.Empty, g.name, goods[3 * i + 1]);
                temp.SetActive(true);
                count++;
            }
        }
    }
    public void Close()
    {
        GameData.HideMsgPanel();
    }
    /// <summary>
    /// Any deactivation clears GameData.MsgPanel and destroys this object, so a hidden panel is
    /// never reused.
    /// </summary>
    void OnDisable()
    {
        GameData.MsgPanel = null;
        Destroy(this.gameObject);
    }
}
