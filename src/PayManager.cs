/*
 * Runs the recharge screen: a pay list built from GameData.payInfos, a first-recharge page, and
 * VIP-tier pages taken from GameData.rewardSystemInfos. OnEnable collects the type-1 records,
 * sorted by target tier, into vipAndFirstPay and opens the page that fits the role. Paging
 * buttons, swipes and title buttons all move currPage and call ShowVIPPanel, which sets
 * currRewardSystem and rebuilds the reward list through ShowRewardPanel. GetReward sends a claim
 * for currRewardSystem, and CallGetReward writes a successful reply into GameData and switches the
 * widgets to the claimed state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayManager : SwitchPage
{
    /// <summary>
    /// Index by index: 0 and 1 swap between the first-recharge view and the VIP view, 2 and 3 are
    /// the pay list parent and its item template, 4 is the reward list parent, 5 and 6 are the hero
    /// and goods item templates, and 7 and 8 are the VIP button grid and its template. Indices 9 to
    /// 16 are the state widgets toggled below.
    /// </summary>
    public GameObject[] panel;
    public UILabel2[] labTxt;
    public UISprite[] vipSprite;
    public UISlider slider;

    public List<RewardSystemInfo> vipAndFirstPay;
    public RewardSystemInfo currRewardSystem;

    public GameObject[] VipBtns;
    public GameObject[] pageBtn;

    /// <summary>
    /// 0 means the first-recharge page. ShowVIPPanel otherwise sets it to the shown record's target
    /// tier, and paging reads tier n from vipAndFirstPay[n-1].
    /// </summary>
    private int currPage;


    // Use this for initialization
    void Start()
    {
        ShowPayPanel();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 下翻
    /// </summary>
    public void DownPage()
    {
        // Example: with 5 records and currPage 2, this moves to 3 and shows vipAndFirstPay[2]. At
        // currPage 5 it does nothing.
        if (currPage == vipAndFirstPay.Count)
        {
            return;
        }
        currPage++;
        ShowVIPPanel(vipAndFirstPay[currPage - 1]);
    }
    /// <summary>
    /// 上翻
    /// </summary>
    public void UpPage()
    {
        // Stepping down from page 1 reaches page 0, which shows the first-recharge record instead
        // of a list entry.
        if (currPage == 0)
        {
            return;
        }
        currPage--;
        if (currPage == 0)
        {
            ShowVIPPanel(null);
        }
        else
        {
            ShowVIPPanel(vipAndFirstPay[currPage - 1]);
        }
    }

    /// <summary>
    /// 显示vip面板
    /// </summary>
    public void ShowVIPPanel(RewardSystemInfo info)
    {
        currRewardSystem = info;
        panel[0].SetActive(info == null);
        panel[1].SetActive(info != null);
        // A null info selects the first-recharge page. The type-2 record is looked up in
        // rewardSystemInfos and becomes the claim target.
        if (info == null)
        {
            currPage = 0;
            currRewardSystem = new List<RewardSystemInfo>(GameData.rewardSystemInfos).Find(x => x.type == 2);//首冲
            ShowRewardPanel(new List<RewardSystemInfo>(GameData.rewardSystemInfos).Find(x => x.type == 2));

            panel[9].SetActive(true);
            // Shown when the role has recharged and this record's id is not among role.sysRws; a
            // null sysRws counts as not present.
            panel[14].SetActive(GameData.role.pointAdd > 0 && (GameData.role.sysRws == null || !new List<string>(GameData.role.sysRws).Contains(currRewardSystem.id)));
            return;
        }

        // This widget and both labels are visible only while the target tier is at or above the
        // role's current tier.
        panel[16].SetActive(info.exp_autoReward_givevip >= GameData.role.vip);
        labTxt[0].gameObject.SetActive(info.exp_autoReward_givevip >= GameData.role.vip);
        labTxt[1].gameObject.SetActive(info.exp_autoReward_givevip >= GameData.role.vip);

        // The role's tier is drawn as two digit sprites. Example: vip 12 gives sVip1 and sVip2,
        // while vip 7 hides the tens sprite and shows sVip7.
        vipSprite[2].gameObject.SetActive(GameData.role.vip >= 10);
        vipSprite[2].spriteName = string.Format("sVip{0}", GameData.role.vip / 10);
        vipSprite[3].gameObject.SetActive(true);
        vipSprite[3].spriteName = string.Format("sVip{0}", GameData.role.vip % 10);
        // The target tier's tens digit is shown or hidden by the target tier, not by the
        // role's own tier.
        vipSprite[0].gameObject.SetActive(info.exp_autoReward_givevip >= 10);
        vipSprite[0].spriteName = string.Format("sVip{0}", info.exp_autoReward_givevip / 10);
        vipSprite[1].gameObject.SetActive(true);
        vipSprite[1].spriteName = string.Format("sVip{0}", info.exp_autoReward_givevip % 10);
        // Points still missing for the tier, floored at zero. Example: 500 required and 320 held
        // shows "180元宝"; 600 held shows "0元宝".
        labTxt[0].text = (info.exp_cond_checkvippoint - GameData.role.vipPoint > 0) ? (info.exp_cond_checkvippoint - GameData.role.vipPoint).ToString() + "元宝" : "0元宝";
        labTxt[2].text = GameData.VipInfos[info.exp_autoReward_givevip].notes;
        // The float cast avoids integer division. Example: 320/500 gives 0.64, and the value is 1
        // once the requirement is met.
        slider.sliderValue = (info.exp_cond_checkvippoint > GameData.role.vipPoint) ? GameData.role.vipPoint / (float)info.exp_cond_checkvippoint : 1f;
        if (panel[13] != null)
        {
            // Moves the marker along the bar, from x = -192 at 0 up to 160 at 1. Example: 0.64
            // gives about 33.3.
            panel[13].transform.localPosition = new Vector3(352f * slider.sliderValue - 192f, 0, 0);
        }

        ShowRewardPanel(info);

        currPage = info.exp_autoReward_givevip;

        // && binds tighter than ||, so panel 11 means "has rewards and (already claimed or tier
        // not reached)". Panel 10 is its opposite for an unclaimed reward when the tier is
        // reached.
        panel[9].SetActive(info.IsReward());
        panel[10].SetActive(GameData.role.vip >= info.exp_autoReward_givevip && info.IsReward() && (GameData.role.sysRws == null || !new List<string>(GameData.role.sysRws).Contains(info.id)));
        panel[11].SetActive(info.IsReward() && (GameData.role.sysRws != null && new List<string>(GameData.role.sysRws).Contains(info.id) || GameData.role.vip < info.exp_autoReward_givevip));
    }

    /// <summary>
    /// 显示vip按钮
    /// </summary>
    public void ShowVIPBtn()
    {
        // Builds one button more than there are records, for the first-recharge page. The buttons
        // are named "0" to Count, matching currPage values.
        VipBtns = new GameObject[vipAndFirstPay.Count + 1];
        for (int i = 0; i <= vipAndFirstPay.Count; i++)
        {
            GameObject go = Instantiate(panel[8]) as GameObject;
            go.transform.parent = panel[7].transform;
            go.transform.localScale = Vector3.one;
            go.name = i.ToString();
            go.SetActive(true);
            VipBtns[i] = go;
            go.GetComponent<NavBtn>().Selected(false);
        }
        panel[7].GetComponent<UIGrid>().RepositionByAll();
    }


    /// <summary>
    /// 获取的VIP奖励
    /// </summary>
    /// <returns></returns>
    public RewardSystemInfo GetCurrVIPReward()
    {
        RewardSystemInfo rs = null;
        for (int i = 0; i < vipAndFirstPay.Count; i++)
        {
            if (vipAndFirstPay[i].exp_reward_givepoint < GameData.role.pointAdd)
            {
                if (rs == null)
                {
                    rs = vipAndFirstPay[i];
                }
                else if (rs.exp_reward_givepoint < vipAndFirstPay[i].exp_reward_givepoint)
                {
                    rs = vipAndFirstPay[i];
                }
            }
        }
        return rs;
    }

    public void ShowPayPanel()
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        // during this loop.
        for (int i = 0; i < panel[2].transform.childCount; i++)
        {
            Destroy(panel[2].transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < GameData.payInfos.Length; i++)
        {
            GameObject go = Instantiate(panel[3]) as GameObject;
            go.transform.parent = panel[2].transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3();
            go.GetComponent<PayItem>().Show(GameData.payInfos[i]);
            // Removing the copy's own UIPanel lets the item be drawn by the enclosing NGUI panel.
            UIPanel p = go.GetComponent<UIPanel>();
            if (p != null) { Destroy(p); }
        }
        // The layout waits 0.1 s so that the old children destroyed above are gone before the grid
        // repositions.
        Invoke("ResetPanel", 0.1f);
    }

    public void ResetPanel()
    {
        panel[2].GetComponent<UIGrid>().RepositionByAll();
    }

    /// <summary>
    /// 显示奖励面板
    /// </summary>
    /// <param name="info"></param>
    public void ShowRewardPanel(RewardSystemInfo info)
    {
        // Items are added in a fixed order: points, gold, goods, then heroes. typeCount names each
        // one in that order, and disEnd is cleared on whichever item is last, because no later
        // block will add another. Example: a record with only points and gold clears disEnd on the
        // gold item. The item and hero strings are trimmed, so they must not be null.
        for (int i = 0; i < panel[4].transform.childCount; i++)
        {
            Destroy(panel[4].transform.GetChild(i).gameObject);
        }

        int typeCount = 0;

        if (info.exp_reward_givepoint > 0)
        {
            GameObject item = Instantiate(panel[6]) as GameObject;
            item.transform.parent = panel[4].transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3();
            item.name = ToolManager.NumToString(typeCount, 2);
            item.AddComponent<UIDragPanelContents>();//创建拖动
            DuelRewardGoodsItem drgi = item.GetComponent<DuelRewardGoodsItem>();//添加组件
            drgi.count = string.Format("可获得 {0} 点元宝", info.exp_reward_givepoint);//显示
            drgi.Show("point", "Icon", "元宝", info.exp_reward_givepoint.ToString());
            item.SetActive(true);
            typeCount++;
            if (info.exp_reward_givegold <= 0 && info.exp_reward_giveitem.Trim().Length <= 0 && info.exp_reward_givehero.Trim().Length <= 0)
            {
                drgi.disEnd = false;
            }
            UIPanel p = item.GetComponent<UIPanel>();
            if (p != null) { Destroy(p); }
        }


        if (info.exp_reward_givegold > 0)
        {
            GameObject item = Instantiate(panel[6]) as GameObject;
            item.transform.parent = panel[4].transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3();
            item.name = ToolManager.NumToString(typeCount, 2);
            item.AddComponent<UIDragPanelContents>();
            DuelRewardGoodsItem drgi = item.GetComponent<DuelRewardGoodsItem>();
            drgi.count = string.Format("可获得 {0} 点银两", info.exp_reward_givegold);
            drgi.Show("gold", "Icon", "金钱", info.exp_reward_givegold.ToString());
            item.SetActive(true);
            typeCount++;
            if (info.exp_reward_giveitem.Trim().Length <= 0 && info.exp_reward_givehero.Trim().Length <= 0)
            {
                drgi.disEnd = false;
            }
            UIPanel p = item.GetComponent<UIPanel>();
            if (p != null) { Destroy(p); }
        }


        if (info.exp_reward_giveitem.Trim().Length > 0)
        {

            // Goods come in id,count pairs. Example: "g1,2,g7,5" gives two items, and an odd
            // trailing entry is ignored by the integer division.
            string[] giveitems = info.exp_reward_giveitem.Split(',');
            for (int i = 0; i < giveitems.Length / 2; i++)
            {
                GameObject item = Instantiate(panel[6]) as GameObject;
                item.transform.parent = panel[4].transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3();
                item.name = ToolManager.NumToString(typeCount, 2);
                item.AddComponent<UIDragPanelContents>();
                DuelRewardGoodsItem drgi = item.GetComponent<DuelRewardGoodsItem>();

                Goods goods = GameData.allGoods[giveitems[i * 2]];
                drgi.goods = goods;
                drgi.Show(goods.iconName, string.Empty, goods.name, giveitems[i * 2 + 1]);

                item.SetActive(true);
                typeCount++;
                if (i == giveitems.Length / 2 - 1 && info.exp_reward_givehero.Trim().Length <= 0)
                {
                    drgi.disEnd = false;
                }
                UIPanel p = item.GetComponent<UIPanel>();
                if (p != null) { Destroy(p); }
            }

        }
        if (info.exp_reward_givehero.Trim().Length > 0)
        {

            // Heroes come in triples. The first value is parsed as the hero id and the second is
            // shown as the amount; the third is not read here. Example: "12,1,0,15,2,0" gives two
            // heroes.
            string[] givehero = info.exp_reward_givehero.Split(',');
            for (int i = 0; i < givehero.Length / 3; i++)
            {
                GameObject item = Instantiate(panel[5]) as GameObject;
                item.transform.parent = panel[4].transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3();
                item.name = ToolManager.NumToString(typeCount, 2);
                item.AddComponent<UIDragPanelContents>();
                DuelRewardGoodsItem drgi = item.GetComponent<DuelRewardGoodsItem>();

                HeroObject def = GameData.heroData2[int.Parse(givehero[i * 3])];
                drgi.showHeroType(def);
                drgi.Show(ClientResData.getClientRes(def.modeId).iconName, string.Empty, def.name, givehero[i * 3 + 1]);

                item.SetActive(true);
                typeCount++;
                if (i == givehero.Length / 3 - 1)
                {
                    drgi.disEnd = false;
                }
                UIPanel p = item.GetComponent<UIPanel>();
                if (p != null) { Destroy(p); }
            }

        }

        // Delayed for the same reason as ResetPanel: the cleared reward items must be gone first.
        Invoke("ResetRewardPanel", 0.1f);
    }

    public void ResetRewardPanel()
    {
        panel[4].GetComponent<UIGrid>().RepositionByAll();
    }

    /// <summary>
    /// 获取首冲或vip奖励
    /// </summary>
    public void GetReward()
    {
        EEJson json = EEJsonCreator.createJson();
        // c : "900001", // 领取
        json.setValue("c", 900001);
        json.setValue("id", currRewardSystem.id);
        LoadDataBase.loadDataBase.SendData(new GetGiftInfo(json, currRewardSystem.id));
    }



    /// <summary>
    /// Applies the same claimed state as a successful CallGetReward: the claim widgets are hidden
    /// and panel 11 is shown.
    /// </summary>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        panel[10].SetActive(false);
        panel[12].SetActive(false);
        panel[11].SetActive(true);
    }

    public void OnEnable()
    {
        // Registers this screen as the panel that LoadDataBase updates.
        LoadDataBase.profilerPanel = this;
        vipAndFirstPay = new List<RewardSystemInfo>(new List<RewardSystemInfo>(GameData.rewardSystemInfos).FindAll(x => x.type == 1));
        Debug.Log(vipAndFirstPay);
        // Sort uses RewardSystemInfo.CompareTo, which orders records by target tier.
        vipAndFirstPay.Sort();
        if (GameData.role.pointAdd > 0 && vipAndFirstPay != null)
        {
            Debug.Log(vipAndFirstPay.Count);
            Debug.Log(GameData.role.vip);

            // The role's tier is used as a list index. Example: vip 0 opens the first record, and
            // a vip at or beyond Count opens the last.
            if (GameData.role.vip < vipAndFirstPay.Count)
            {
                ShowVIPPanel(vipAndFirstPay[GameData.role.vip]);
            }
            else
            {
                ShowVIPPanel(vipAndFirstPay[vipAndFirstPay.Count - 1]);
            }
        }
        else
        {
            ShowVIPPanel(null);
        }
    }

    /// <summary>
    /// rs 1 means success; any other value leaves everything unchanged. Gold, points, vip and
    /// vipPoint replace the stored values rather than adding to them.
    /// </summary>
    public void CallGetReward(EEJson json)
    {
        int result = json.getInt("rs");
        if (result == 1) //成功
        {
            int gold = 0;
            if (json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }
            int point = 0;
            if (json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }

            EEJson tmpjson = null;
            if (json.getValue("items", out tmpjson))
            {
                Goods[] goods = Goods.GetArray(tmpjson);
                for (int i = 0; i < goods.Length; i++)
                {
                    // For goods already owned, only the first match gets the returned num written
                    // over it. Goods not yet owned are appended to BBGoods.
                    List<Goods> tmpGoods = GameData.BBGoods.FindAll(x => x.id.Equals(goods[i].id));
                    if (tmpGoods.Count > 0)
                    {
                        tmpGoods[0].num = goods[i].num;
                    }
                    else
                    {
                        GameData.BBGoods.Add(goods[i]);
                    }
                }
            }
            if (json.getValue("heros", out tmpjson))
            {
                HeroObject[] heros = HeroObject.GetArray(tmpjson);
                // Returned heroes are appended to a copy of the array, and the copy then replaces
                // GameData.heros.
                List<HeroObject> lHero = new List<HeroObject>(GameData.heros);
                lHero.AddRange(heros);
                GameData.heros = lHero.ToArray();
            }
            int vip;
            if (json.getValue("vip", out vip))
            {
                GameData.role.vip = vip;
                MainUI.updateData = true;
            }
            int vipPoint;
            if (json.getValue("vipPoint", out vipPoint))
            {
                GameData.role.vipPoint = vipPoint;
                MainUI.updateData = true;
            }
            GameData.SetHeroSoul(json);
            panel[10].SetActive(false);
            panel[12].SetActive(false);
            panel[11].SetActive(true);
        }
    }

    /// <summary>
    /// 购买元宝
    /// </summary>
    public void Pay()
    {

    }

    /// <summary>
    /// Sums the drag movement since the last press began.
    /// </summary>
    Vector2 offVec;

    void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }

    void OnPress(bool press)
    {
        if (press)
        {
            offVec = new Vector2();
        }
        else
        {
            // A release after more than 10 horizontal units counts as a swipe: rightward pages up
            // and leftward pages down. The title highlight then goes to 1 for any VIP page and to
            // 0 for the first-recharge page.
            if (Mathf.Abs(offVec.x) > 10f)
            {
                if (offVec.x > 0)
                {
                    UpPage();
                }
                else
                {
                    DownPage();
                }
                mManager.switchToButton(currPage > 0 ? 1 : 0);
            }
        }
    }

    public override void onTitleButton(int index)
    {
        base.onTitleButton(index);
        if (index == 0)
        {
            currPage = 0;
            ShowVIPPanel(null);
        }
        else
        {
            // ShowVIPPanel then overwrites currPage with the tier of the record picked from the
            // role's vip, so the page shown follows the role, not the index.
            currPage = index;
            if (GameData.role.vip < vipAndFirstPay.Count)
            {
                ShowVIPPanel(vipAndFirstPay[GameData.role.vip]);
            }
            else
            {
                ShowVIPPanel(vipAndFirstPay[vipAndFirstPay.Count - 1]);
            }
        }
    }
}
