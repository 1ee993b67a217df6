/*
 * Shows one gift row and claims it. Show(rsInfo) clears old reward icons, sets the claimed or
 * unclaimed parts from the state that InitGift.giftTypes holds under the row's id, titles the row
 * and rebuilds its reward icons. GetGift sends claim request 900001 only in state 1, and
 * CallGetGift applies a successful reply to GameData and marks the row as state 2.
 */
using UnityEngine;

/// <summary>
/// VIP升级礼包（下载礼包）
/// </summary>

public class UpgradeGiftItem : MonoBehaviour
{

    public UILabel title;
    //0.已领取  1.未领取
    public GameObject[] tempsObj;
    public RewardSystemInfo rsInfo;

    // Use this for initialization
    void Start()
    {
    }

    #region 更新 手机版优化 物体管理
    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    /// <summary>
    /// In giftTypes, 2 means claimed and 1 lights tempsObj[5]. tempsObj[1] takes the inverse of
    /// tempsObj[0] through activeInHierarchy, which also reflects parents, so the row must itself
    /// be active when this runs.
    /// </summary>
    public void Show()
    {
        //0.已领取
        tempsObj[0].SetActive(InitGift.giftTypes[rsInfo.id] == 2);
        //1.未领取
        tempsObj[1].SetActive(!tempsObj[0].activeInHierarchy);
        //2.没有领取成功
        tempsObj[5].SetActive(InitGift.giftTypes.ContainsKey(rsInfo.id) && InitGift.giftTypes[rsInfo.id] == 1);
    }

    public void Show(RewardSystemInfo rsInfo)
    {
        this.rsInfo = rsInfo;
        // The row is activated before Show() below, as its activeInHierarchy check needs; a null
        // rsInfo only hides the row.
        gameObject.SetActive(rsInfo != null);
        if(rsInfo != null)
        {
            for(int i=0;i<tempsObj[2].transform.childCount;i++)
            {
                // Unity removes these at the end of the frame, so they still count as children
                // during this call.
                Destroy(tempsObj[2].transform.GetChild(i).gameObject);
            }
            Show();
            title.text = rsInfo.name;
            ShowRewardPanel(rsInfo);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetGift()
    {
        // Only state 1 sends a claim; state 2 does nothing.
        if (InitGift.giftTypes[rsInfo.id] == 1)
        {
            EEJson json = EEJsonCreator.createJson();
            json.setValue("c", 900001);
            json.setValue("id", rsInfo.id);
            LoadDataBase.loadDataBase.SendData(new GetGiftInfo(json, rsInfo.id));
        }
    }

    /// <summary>
    /// 点击领取奖励回调
    /// </summary>
    /// <param name="json"></param>
    public void CallGetGift(EEJson json)
    {
        int rs = json.getInt("rs");
        // rs 1 is the success case; any other value leaves all data untouched.
        if (rs == 1)
        {
            // gold and point replace the stored totals rather than adding to them.
            if (json.hasKey("gold"))
                GameData.role.gd = json.getInt("gold");

            if (json.hasKey("point"))
                GameData.role.yb = json.getInt("point");

            GuanKaUIInfo.needUpdateUI = true;
            MainUI.needUpdateUI = true;

            if (json.hasKey("items"))
            {
                Goods[] gs = Goods.GetArray(json, "items");
                for (int i = 0; i < gs.Length; ++i)
                {
                    System.Collections.Generic.List<Goods> list = GameData.BBGoods.FindAll(x => x.id.Equals(gs[i].id));
                    // An existing bag entry with the same id has its num replaced by the reply's
                    // count; a new one is set up by GetDate and appended.
                    if (list.Count > 0)
                        list[0].num = gs[i].num;
                    else
                    {
                        gs[i].GetDate();
                        GameData.BBGoods.Add(gs[i]);
                    }
                }
            }

            if (json.hasKey("heros"))
            {
                HeroObject[] hs = HeroObject.GetArray(json, "heros");
                foreach (HeroObject h in hs)
                {
                    h.Copy();
                }
                // GameData.heros is an array, so new heroes are appended by rebuilding it through
                // a list, each one Copy()'d first.
                System.Collections.Generic.List<HeroObject> allHeroList = new System.Collections.Generic.List<HeroObject>(GameData.heros);
                allHeroList.AddRange(hs);
                GameData.heros = allHeroList.ToArray();
            }

            // limit 0 records the id in SysRws and switches the row to its claimed parts here,
            // since the giftTypes change below does not redraw the row.
            if (json.hasKey("limit") && json.getInt("limit") == 0)
            {
                GameData.role.SysRws.Add(rsInfo.id);
                tempsObj[0].SetActive(true);
                tempsObj[1].SetActive(false);
            }
            if (json.hasKey("vip"))
            {
                GameData.role.vip = json.getInt("vip");
            }
            if (json.hasKey("vipPoint"))
            {
                GameData.role.vipPoint = json.getInt("vipPoint");
            }
            MainUI.updateData = true;
            // State 2 makes a later GetGift do nothing and a later Show() draw the row as claimed.
            InitGift.giftTypes[rsInfo.id] = 2;

            GameData.SetHeroSoul(json);
        }
    }

    /// <summary>
    /// 查看奖励
    /// </summary>
    /// <param name="info"></param>
    public void ShowRewardPanel(RewardSystemInfo info)
    {
        // Counts icons in the order added; each icon's name is built from it.
        int index = 0;
        //元宝
        if (info.exp_reward_givepoint > 0)
        {
            GameObject t = Instantiate(tempsObj[3]) as GameObject; t.transform.parent = tempsObj[2].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = new Vector3(0, 0, -1); t.name = ToolManager.NumToString(index, 2);
            GiftItem item = t.GetComponent<GiftItem>();
            item.Show(new Goods() { iconName = "point", name = "元宝", num = info.exp_reward_givepoint });
            t.SetActive(true);
            index++;
        }
        //金币
        if (info.exp_reward_givegold > 0)
        {
            GameObject t = Instantiate(tempsObj[3]) as GameObject; t.transform.parent = tempsObj[2].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = new Vector3(0, 0, -1); t.name = ToolManager.NumToString(index, 2);
            GiftItem item = t.GetComponent<GiftItem>();
            item.Show(new Goods() { iconName = "gold", name = "金钱", num = info.exp_reward_givegold });
            index++;
        }
        
        //vip
        if (info.exp_reward_givevip > 0)
        {
            GameObject t = Instantiate(tempsObj[3]) as GameObject; t.transform.parent = tempsObj[2].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = new Vector3(0, 0, -1); t.name = ToolManager.NumToString(index, 2);
            GiftItem item = t.GetComponent<GiftItem>();
            item.Show(new Goods() { iconName = "NewUI_v001_SC_Vip", name = "VIP", num = info.exp_reward_givevip });
            index++;
        }

        //道具
        if (info.exp_reward_giveitem.Trim().Length > 0)
        {
            //id,num,……	 对应道具id，数量
            string[] temps = info.exp_reward_giveitem.Split(',');
            // Pairs of id,num: "101,5,102,3" gives two items; an odd trailing entry is dropped by
            // the integer division.
            for (int i = 0; i < temps.Length / 2; i++)
            {
                GameObject t = Instantiate(tempsObj[3]) as GameObject; t.transform.parent = tempsObj[2].transform; t.transform.localScale = Vector3.one; t.transform.localPosition = new Vector3(0, 0, -1); t.name = ToolManager.NumToString(index, 2);
                GiftItem item = t.GetComponent<GiftItem>();
                Goods temp = GameData.allGoods[temps[i * 2]];
                temp.num = int.Parse(temps[i * 2 + 1]);
                item.Show(temp);
                index++;
            }
        }

        //武将
        if (info.exp_reward_givehero.Trim().Length > 0)
        {
            //通用武将表id，品阶，数量（用逗号隔开）
            string[] temps = info.exp_reward_givehero.Split(',');
            // Triples of id,qual,num: "12,3,1" gives one hero; the middle value is not read, and
            // the count passed to Show is the third.
            for (int i = 0; i < temps.Length / 3; i++)
            {
                // Heroes use tempsObj[4] as template, the other rewards tempsObj[3].
                GameObject t = Instantiate(tempsObj[4]) as GameObject;
                t.transform.parent = tempsObj[2].transform;
                t.transform.localScale = Vector3.one;
                t.transform.localPosition = new Vector3(0, 0, -1);
                t.name = ToolManager.NumToString(index, 2);
                GiftItem item = t.GetComponent<GiftItem>();
                HeroObject temp = GameData.heroData2[int.Parse(temps[i * 3])];
                item.Show(temp, int.Parse(temps[i * 3 + 2]));
                t.SetActive(true);
                index++;
            }
        }
        tempsObj[2].GetComponent<UIGrid>().RepositionByAll();
    }
}
