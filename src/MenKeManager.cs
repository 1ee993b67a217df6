/*
 * Tracks and displays MenKe slots. MenKeItemValue holds one hero's cooldown timers and collect
 * counts for gold, stone and prestige; these are kept in a static dictionary keyed by hero id and
 * upserted under MsgRoot.menkeLock. When enabled, MenKeManager sends the slot and ZhuGong queries
 * and fills its text labels. UpDataPanel then lays the static MKItems into three slots plus the
 * player's own card, and ResetPanel runs every frame to switch the collect buttons and countdowns
 * for the selected slot. GetOut, Collect and TiGuan act on the item held in CurrMenKeItem; JieSuo
 * and Shopping choose their store entry by GameData.role.slaveCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The float fields keep fractional seconds, while the int getters truncate toward zero: a
/// GoldTimeFloat of 12.7 reads as GoldTime 12 and 0.4 reads as 0, which ResetPanel and Collect2
/// treat as ready.
/// </summary>
public class MenKeItemValue
{
    private String heroId;
    private float goldTime;
    private float goldCount;
    private float prestigeTime;
    private int prestigeCount;
    private float stoneTime;
    private int stoneCount;
    public String HeroId
    {
        get { return heroId; }
        set { heroId = value; }
    }
    public float GoldTimeFloat
    {
        get { return goldTime; }
        set { goldTime = value; }
    }
    public int GoldTime
    {
        get { return (int)goldTime; }
    }
    public int GoldCount
    {
        get { return (int)goldCount; }
        set { goldCount = value; }
    }
    public float PrestigeTimeFloat
    {
        get { return prestigeTime; }
        set { prestigeTime = value; }
    }
    public int PrestigeTime
    {
        get { return (int)prestigeTime; }
    }
    public int PrestigeCount
    {
        get { return prestigeCount; }
        set { prestigeCount = value; }
    }
    public float StoneTimeFloat
    {
        get { return stoneTime; }
        set { stoneTime = value; }
    }
    public int StoneTime
    {
        get { return (int)stoneTime; }
    }
    public int StoneCount
    {
        get { return stoneCount; }
        set { stoneCount = value; }
    }
}
public class MenKeManager : ManagerBase
{
    //门客界面单列，以便获取收取时的奖励总和
    public static MenKeManager menKeManager;
    /// <summary>
    /// Upserted only through AddMenKeItemValue; UpDataPanel and Collect2 to Collect4 index it
    /// directly by role id, while ResetPanel checks ContainsKey first.
    /// </summary>
    public static Dictionary<string, MenKeItemValue> MenKeItemValues = new Dictionary<string, MenKeItemValue>();
    public MenKeItem[] menkePanel;
    public GameObject[] btnTemp;
    private MenKeItem currMenKeItem;
    public UILabel2[] labTxt;
    /// <summary>
    /// Setting it clears the highlight on the previous item and highlights the new one; setting
    /// null only clears.
    /// </summary>
    public MenKeItem CurrMenKeItem
    {
        get { return currMenKeItem; }
        set
        {
            if (currMenKeItem != null)
            {
                currMenKeItem.IsSelect = false;
            }
            currMenKeItem = value;
            if (currMenKeItem != null)
            {
                currMenKeItem.IsSelect = true;
            }
        }
    }
    //当前界面的门客信息
    public static RolesItem[] MKItems;
    //自己的信息
    public static RolesItem ZhuGongItem;

    /// <summary>
    /// An existing entry for the same HeroId is replaced rather than merged, so the newest value
    /// wins.
    /// </summary>
    public static void AddMenKeItemValue(MenKeItemValue value)
    {
        lock (MsgRoot.menkeLock)
        {
            if (MenKeItemValues.ContainsKey(value.HeroId))
            {
                MenKeItemValues[value.HeroId] = value;
            }
            else
            {
                MenKeItemValues.Add(value.HeroId, value);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        menKeManager = this;
        GameData.CallMsgAnchor(1);
    }

    // Update is called once per frame
    void Update()
    {
        // ResetPanel runs every frame, so countdown labels and button states follow the timers
        // without a separate tick.
        ResetPanel();
    }
    void OnEnable()
    {
        // Points LoadDataBase.profilerPanel at this manager before sending both queries, as
        // FriendManager.SelectPlayer does. ShowTxt fills the labels at once from GameData.role
        // without waiting for replies.
        LoadDataBase.profilerPanel = this;
        GetMenKe();
        GetZhuGong();
        ShowTxt();
    }
    /// <summary>
    /// 查找门客信息
    /// </summary>
    public void GetMenKe()
    {
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 602001);
        jd.setValue("type", 3);
        LoadDataBase.loadDataBase.SendData(new SelectPlayerInfo(jd));
    }
    public override void UpDataPanel()
    {
        base.UpDataPanel();
        //更新门客信息
        for (int i = 0; i < 3; i++)
        {
            RolesItem role = null;
            // Slot i takes the role whose 1-based slaveLoc equals i + 1, and the last match in
            // MKItems wins. Slots show on menkePanel[1] to [3] because menkePanel[0] is the
            // player's own card.
            for (int j = 0; j < MKItems.Length; j++)
            {
                if (MKItems[j].slaveLoc - 1 == i)
                {
                    role = MKItems[j];
                }
            }
            if (role != null)
            {
                RolesItem rolestmp = role;
                // Expects an entry in MenKeItemValues for every placed role id.
                MenKeItemValue at = MenKeItemValues[rolestmp.id];
                menkePanel[i + 1].Show(role, MenKeItemType.menke, string.Empty, string.Empty);
                menkePanel[i + 1].setItem(at.GoldCount, at.StoneCount, at.PrestigeCount);
            }
            else
                if (i < GameData.role.slaveCount)
                {
                    // An open but empty slot is one whose index is below slaveCount: slaveCount 2
                    // leaves slots 0 and 1 open and slot 2 locked.
                    menkePanel[i + 1].Show(null, MenKeItemType.menke, string.Empty, string.Empty);
                }
                else
                {
                    // Locked slots 1 and 2 show unlock conditions with prices from store entries
                    // 211026 and 211027; a locked slot 0 is left as it was.
                    if (i == 1)
                    {
                        menkePanel[i + 1].Show(null, MenKeItemType.none, "1.角色达到40级，且好友\n数量达到30个", string.Format("2.花费{0}元宝直接开锁",
                            GameData.storeDicList[211026].exp_price_subpoint));
                    }
                    if (i == 2)
                    {
                        menkePanel[i + 1].Show(null, MenKeItemType.none, "1.角色达到60级，且好友\n数量达到40个", string.Format("2.花费{0}元宝直接开锁",
                            GameData.storeDicList[211027].exp_price_subpoint));
                    }
                }
        }
        //更新自己的信息
        menkePanel[0].Show(ZhuGongItem, MenKeItemType.me, string.Empty, string.Empty);
        ShowTxt();
        // Running ClickItem again on the current item refreshes the button set and ResetPanel for
        // the rebuilt slots.
        ClickItem(CurrMenKeItem);
    }
    /// <summary>
    /// A null or non-MenKeItem argument leaves the buttons and the selection unchanged and only
    /// runs ResetPanel. btnTemp[0] and [2] need an occupied MenKe slot, [1] a locked slot and [9]
    /// an empty MenKe slot.
    /// </summary>
    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        MenKeItem tmp = obj as MenKeItem;
        if (tmp != null)
        {
            btnTemp[0].SetActive(tmp.type == MenKeItemType.menke && tmp.role != null);
            btnTemp[1].SetActive(tmp.type == MenKeItemType.none);
            btnTemp[2].SetActive(tmp.type == MenKeItemType.menke && tmp.role != null);
            btnTemp[9].SetActive(tmp.type == MenKeItemType.menke && tmp.role == null);
            CurrMenKeItem = tmp;
        }
        ResetPanel();
    }
    /// <summary>
    /// Acts only for an occupied MenKe slot that has a value entry. For each kind a positive
    /// truncated timer hides the collect button (3, 4, 5), shows its alternate (6, 7, 8) and prints
    /// the countdown in labTxt 8, 9 or 10. A zero timer shows the collect button only while the
    /// count is below 3, so StoneCount 3 shows btnTemp[7] with an empty label.
    /// </summary>
    public void ResetPanel()
    {
        if (currMenKeItem != null)
        {
            if (currMenKeItem.type == MenKeItemType.menke && currMenKeItem.role != null)
            {
                if (MenKeItemValues.ContainsKey(currMenKeItem.role.id))
                {
                    MenKeItemValue at = MenKeItemValues[currMenKeItem.role.id];
                    if (at.GoldTime > 0)
                    {
                        btnTemp[3].SetActive(false);
                        btnTemp[6].SetActive(true);
                        labTxt[8].color = Color.white;
                        // new TimeSpan(0, 0, 125) is two minutes five seconds;
                        // GameData.GetTimeSpanString decides how it is printed.
                        labTxt[8].text = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, at.GoldTime));
                    }
                    else
                    {
                        if (at.GoldCount < 3)
                        {
                            btnTemp[3].SetActive(true);
                            btnTemp[6].SetActive(false);
                        }
                        else
                        {
                            btnTemp[3].SetActive(false);
                            btnTemp[6].SetActive(true);
                        }
                        labTxt[8].text = string.Empty;
                    }
                    if (at.StoneTime > 0)
                    {
                        btnTemp[4].SetActive(false);
                        btnTemp[7].SetActive(true);
                        labTxt[9].color = Color.white;
                        labTxt[9].text = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, at.StoneTime));
                    }
                    else
                    {
                        if (at.StoneCount < 3)
                        {
                            btnTemp[4].SetActive(true);
                            btnTemp[7].SetActive(false);
                        }
                        else
                        {
                            btnTemp[4].SetActive(false);
                            btnTemp[7].SetActive(true);
                        }
                        labTxt[9].text = string.Empty;
                    }
                    if (at.PrestigeTime > 0)
                    {
                        btnTemp[5].SetActive(false);
                        btnTemp[8].SetActive(true);
                        labTxt[10].color = Color.white;
                        labTxt[10].text = GameData.GetTimeSpanString(new System.TimeSpan(0, 0, at.PrestigeTime));
                    }
                    else
                    {
                        if (at.PrestigeCount < 3)
                        {
                            btnTemp[5].SetActive(true);
                            btnTemp[8].SetActive(false);
                        }
                        else
                        {
                            btnTemp[5].SetActive(false);
                            btnTemp[8].SetActive(true);
                        }
                        labTxt[10].text = string.Empty;
                    }
                    //设置门客值
                    currMenKeItem.setItem(at.GoldCount, at.StoneCount, at.PrestigeCount);
                }
            }
        }
    }
    /// <summary>
    /// 获取主公信息
    /// </summary>
    public void GetZhuGong()
    {
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 602013);
        jd.setValue("type", 3);
        LoadDataBase.loadDataBase.SendData(new GetZhuGongInfo(jd));
    }
    /// <summary>
    /// 使用元宝开锁
    /// </summary>
    public void JieSuo()
    {
        GameData.HideMsgPanel();
        // With slaveCount 1, slot 1 is the next to open and uses store entry 211026; any other
        // count uses 211027. These match the prices UpDataPanel shows for slots 1 and 2. Shopping
        // is passed as the confirm handler.
        if (GameData.role.slaveCount == 1)
        {
            GamePayNoteSystem.getInstance().open(Shopping, "购买门客位置", GameData.storeDicList[211026].exp_price_subpoint.ToString());
        }
        else
        {
            GamePayNoteSystem.getInstance().open(Shopping, "购买门客位置", GameData.storeDicList[211027].exp_price_subpoint.ToString());
        }
    }
    public void Shopping(object sender, EventArgs e)
    {
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 403001);
        // goodsId uses the same slaveCount test as JieSuo, so the item bought matches the price
        // shown.
        jd.setValue("goodsId", GameData.role.slaveCount == 1 ? "211026" : "211027");
        LoadDataBase.loadDataBase.SendData(new ShoppingInfo(jd));
    }
    /// <summary>
    /// 门客出关
    /// </summary>
    public void GetOut()
    {
        if (currMenKeItem == null)
            return;
        if (currMenKeItem.role == null)
            return;
        EEJson jd = EEJsonCreator.createJson();
        // Uses the same 602011 code as FriendManager.DelFriend, but with type 3 instead of 1.
        jd.setValue("c", 602011);
        jd.setValue("roleId", currMenKeItem.role.id);
        jd.setValue("type", 3);
        ToolManager.CallBackOpenPanel = BtnType.menKe;
        LoadDataBase.loadDataBase.SendData(new OutMenKeInfo(jd));
        // GetMenKe is sent straight after the release request so that the slot list is queried
        // again.
        GetMenKe();
    }
    public void CallGetOut(EEJson json)
    {
        GameData.HideMsgPanel();
        int rs = json.getInt("rs");
        // Only rs 1 lowers GameData.role.sCount, the first number of the labTxt[6] ratio.
        if (rs == 1)
        {
            GameData.role.sCount--;
        }
    }

    /// <summary>
    /// 更新主公相关信息
    /// </summary>
    public void ShowTxt()
    {
        labTxt[0].text = GameData.role.name;
        labTxt[1].text = string.Format("Lv{0}", GameData.role.lv);
        labTxt[2].text = string.Format("{0}/{1}", GameData.role.jl, GameData.role.jlsx);
        labTxt[3].text = ChangeNo(GameData.role.gd);
        labTxt[4].text = ChangeNo(GameData.role.qhs);
        labTxt[5].text = ChangeNo(GameData.role.yb);
        labTxt[6].text = string.Format("{0}/{1}", GameData.role.sCount, GameData.role.slaveCount);
        labTxt[7].text = ChangeNo((int)GameData.GetRoleZDL());
    }
    /// <summary>
    /// Truncates rather than rounds. 123456 has 6 digits, so its last 4 are dropped to give 12万;
    /// 1234567890 has 10 digits, so its last 8 are dropped to give 12亿. Numbers under 5 digits
    /// return unchanged, and a minus sign counts toward the length.
    /// </summary>
    public string ChangeNo(int how)
    {
        String number = how.ToString();
        if (number.Length >= 9)
        {
            number = number.Substring(0, number.Length - 8);
            number += "亿";
        }
        else
            if (number.Length >= 5)
            {
                number = number.Substring(0, number.Length - 4);
                number += "万";
            }
        return number;
    }
    public void Collect2()
    {
        // Collect2, Collect3 and Collect4 call Collect with type 2, 3 or 4 for gold, stone and
        // prestige, and only when that truncated timer is 0.
        if (MenKeItemValues[currMenKeItem.role.id].GoldTime == 0)
        {
            Collect(2);
        }
    }
    public void Collect3()
    {
        if (MenKeItemValues[currMenKeItem.role.id].StoneTime == 0)
        {
            Collect(3);
        }
    }
    public void Collect4()
    {
        if (MenKeItemValues[currMenKeItem.role.id].PrestigeTime == 0)
        {
            Collect(4);
        }
    }
    /// <summary>
    /// 收取门客获取值
    /// </summary>
    public void Collect(int type)
    {
        // Does nothing without a selected, occupied slot; the type is sent as given together with
        // the role id.
        if (currMenKeItem == null)
            return;
        if (currMenKeItem.role == null)
            return;
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 501007);
        jd.setValue("id", currMenKeItem.role.id);
        jd.setValue("type", type);
        LoadDataBase.loadDataBase.SendData(new MenkeCollectInfo(jd));
    }
    /// <summary>
    /// 提馆
    /// </summary>
    public void TiGuan()
    {
        if (currMenKeItem == null)
            return;
        if (currMenKeItem.role == null)
            return;
        EEJson jd = EEJsonCreator.createJson();
        jd.setValue("c", 501003);
        jd.setValue("id", currMenKeItem.role.id);
        ToolManager.CallBackOpenPanel = BtnType.menKe;
        // TiGuanDataInfo receives the role object itself as well as the request.
        LoadDataBase.loadDataBase.SendData(new TiGuanDataInfo(jd, currMenKeItem.role));
    }
    public void OnDestroy()
    {
        // Clears the static reference so that nothing keeps pointing at a destroyed screen.
        menKeManager = null;
    }
}
