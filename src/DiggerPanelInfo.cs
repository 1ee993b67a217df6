/*
 * Runs the treasure-digging panel for the current building. It fills the last three dig-item ids
 * from DiggerTempInfo, counts hoes and maps in the bag, and shows which of the copper, silver and
 * gold tiers can dig. A dig sends a 503001 request with a DiggerInfo. The 503002 reply comes back
 * through UpDataPanel, cast to DiggerInfo, and spawns one of four popups chosen by the template's
 * effectId. isSendDigger blocks new requests until a popup hands control back by setting it true.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiggerPanelInfo : ManagerBase
{
    public GameObject[] msgPanel;
    public UILabel2[] labText;
    public GameObject[] objTemp;
    /// <summary>
    /// Bag counts per diggerGoodsName slot: 0 to 2 are the gold, silver and copper hoes, and 3 to 5
    /// are the level 1 to 3 maps for this building.
    /// </summary>
    private int[] number = new int[6];
    private Goods[] goods = new Goods[3];
    /// <summary>
    /// Cleared when a dig request is sent and set again by the popups (or by fleeing), so a second
    /// dig cannot go out before the popup is handled.
    /// </summary>
    public bool isSendDigger=true;
    /// <summary>
    /// The first three entries are fixed hoe item ids; SetDiggerGoodsName overwrites the last three
    /// for the current building.
    /// </summary>
    public static string[] diggerGoodsName = {"4800401","4800301","4800201",
    string.Empty,string.Empty,string.Empty};
    /// <summary>
    /// Static, so dig progress per tier survives the panel being recreated; index 0 is copper, 1
    /// silver and 2 gold, matching DiggerInfo's hoe-1.
    /// </summary>
    public static int[] hoeCount = new int[3];

    void Start()
    {
        // Slots 3 to 5 must be filled before show counts items, or the counts would use the
        // previous building's maps.
        SetDiggerGoodsName();
        show();
    }

    void Update()
    {

    }
    public void show()
    {
        // labText 0 to 2 show hoe progress, 3 to 5 show map counts (red at zero, green otherwise),
        // and 6 to 9 show role currencies.
        for (int i = 0; i < 3; i++)
        {
            SetHoeCount(labText[i], hoeCount[i]);
        }
        for (int i = 0; i < number.Length; i++)
        {
            number[i] = ToolManager.GetGoodsCount(diggerGoodsName[i]);
        }
        labText[3].text = number[3].ToString();
        if (number[3] == 0) labText[3].color = Color.red;
        else
        {
            labText[3].color =Color.green;
        }
        labText[4].text = number[4].ToString();
        if (number[4] == 0) labText[4].color = Color.red;
        else
        {
            labText[4].color = Color.green;
        }
        labText[5].text = number[5].ToString();
        if (number[5] == 0) labText[5].color = Color.red;
        else
        {
            labText[5].color = Color.green;
        }
        labText[6].text = GameData.role.yb.ToString();
        labText[7].text = GameData.role.gd.ToString();
        labText[8].text = GameData.role.qhs.ToString();
        labText[9].text = GameData.role.xw.ToString();
        
        
        // Each tier uses four objTemp slots: the object shown when it is ready, one shown when the
        // map is missing, one shown when only the hoe is missing, and a status label. Copper uses
        // 0 to 3 with map 3 and hoe 2, silver uses 4 to 7 with map 4 and hoe 1, and gold uses 8 to
        // 11 with map 5 and hoe 0. When both items are missing, the missing-map object is shown.
        if (number[3] == 0 || number[2] == 0)
        {
            objTemp[3].GetComponent<UILabel>().color = Color.red;
            if(number[3] == 0 && number[2] == 0)
            {
                objTemp[0].SetActive(false);
                objTemp[1].SetActive(true);
                objTemp[2].SetActive(false);
                objTemp[3].GetComponent<UILabel>().text = "缺少藏宝图和铜锄头";
            }
            else if (number[3] == 0)
            {
                objTemp[0].SetActive(false);
                objTemp[1].SetActive(true);
                objTemp[2].SetActive(false);
                objTemp[3].GetComponent<UILabel>().text = "缺少藏宝图";
            }
            else if(number[2] == 0)
            {
                objTemp[0].SetActive(false);
                objTemp[1].SetActive(false);
                objTemp[2].SetActive(true);
                objTemp[3].GetComponent<UILabel>().text = "缺少铜锄头";
            }
        }
        else
        {
            objTemp[0].SetActive(true);
            objTemp[1].SetActive(false);
            objTemp[2].SetActive(false);
            objTemp[3].GetComponent<UILabel>().text = "满足挖宝条件";
            objTemp[3].GetComponent<UILabel>().color = Color.green;
        }

        if (number[4] == 0 || number[1] == 0)
        {
            objTemp[7].GetComponent<UILabel>().color = Color.red;
            if (number[4] == 0 && number[1] == 0)
            {
                objTemp[4].SetActive(false);
                objTemp[5].SetActive(true);
                objTemp[6].SetActive(false);
                objTemp[7].GetComponent<UILabel>().text = "缺少藏宝图和银锄头";
            }
            else if(number[4] == 0)
            {
                objTemp[4].SetActive(false);
                objTemp[5].SetActive(true);
                objTemp[6].SetActive(false);
                objTemp[7].GetComponent<UILabel>().text = "缺少藏宝图";
            }
            else if (number[1] == 0)
            {
                objTemp[4].SetActive(false);
                objTemp[5].SetActive(false);
                objTemp[6].SetActive(true);
                objTemp[7].GetComponent<UILabel>().text = "缺少银锄头";
            }
        }
        else
        {
            objTemp[4].SetActive(true);
            objTemp[5].SetActive(false);
            objTemp[6].SetActive(false);
            objTemp[7].GetComponent<UILabel>().text = "满足挖宝条件";
            objTemp[7].GetComponent<UILabel>().color = Color.green;
        }

        if (number[5] == 0 || number[0] == 0)
        {
            objTemp[11].GetComponent<UILabel>().color = Color.red;
            if (number[5] == 0 && number[0] == 0)
            {
                objTemp[8].SetActive(false);
                objTemp[9].SetActive(true);
                objTemp[10].SetActive(false);
                objTemp[11].GetComponent<UILabel>().text = "缺少藏宝图和金锄头";
            }
            else if(number[5] == 0)
            {
                objTemp[8].SetActive(false);
                objTemp[9].SetActive(true);
                objTemp[10].SetActive(false);
                objTemp[11].GetComponent<UILabel>().text = "缺少藏宝图";
            }
            else if (number[0] == 0)
            {
                objTemp[8].SetActive(false);
                objTemp[9].SetActive(false);
                objTemp[10].SetActive(true);
                objTemp[11].GetComponent<UILabel>().text = "缺少金锄头";
            }
        }
        else
        {
            objTemp[8].SetActive(true);
            objTemp[9].SetActive(false);
            objTemp[10].SetActive(false);
            objTemp[11].GetComponent<UILabel>().text = "满足挖宝条件";
            objTemp[11].GetComponent<UILabel>().color = Color.green;
        }
    }
    /// <summary>
    /// 挖铜
    /// </summary>
    public void wbTong()
    {
        Digger(3);
    }
    /// <summary>
    /// 挖银
    /// </summary>
    public void wbYin()
    {
        Digger(4);
    }
    /// <summary>
    /// 挖金
    /// </summary>
    public void wbJin()
    {
        Digger(5);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="index">物品索引</param>
    public void Digger(int index)
    {
        // While an earlier dig is unanswered, the tap is dropped.
        if (isSendDigger)
        {
            Debug.Log("开始发送");
            isSendDigger = false;
            // Registers this panel so the reply is delivered to UpDataPanel.
            LoadDataBase.profilerPanel = this;
            EEJson json = EEJsonCreator.createJson();
            json.setValue("c", 503001);
            json.setValue("itemId", diggerGoodsName[index]);
            // Sends the map id of slot index, and index-2 maps that slot to the hoe tier: 3 gives
            // copper 1, 4 gives silver 2 and 5 gives gold 3.
            LoadDataBase.loadDataBase.SendData(new DiggerInfo(json,index-2));
        }

    }
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        switch (data.C)
        {
            case 503002:
                if (data.Json.hasKey("id"))
                {
                    // The reply's id selects a template, and its effectId selects the popup prefab
                    // msgPanel[effectId-1]; for example, effectId 1 uses msgPanel[0].
                    DiggerTempInfo temps = DiggerTempInfo.dicList[data.Json.getInt("id")];
                    GameObject prefas = Instantiate(msgPanel[temps.effectId - 1]) as GameObject;
                    prefas.transform.parent = GameData.IdtParent.transform;
                    prefas.transform.localPosition = new Vector3(0, 0, -10);
                    prefas.transform.localScale = Vector3.one;
                    // 1 shows the found box. 2 hands the raw reply and the box to the encounter
                    // popup, which starts its own battle. 3 and 4 show an NPC name and dialog with
                    // fight or flee choices. Every popup gets this panel so it can reset
                    // isSendDigger.
                    switch (temps.effectId)
                    {
                        case 1:
                            DigTheTreasuereInfo digger = prefas.GetComponent<DigTheTreasuereInfo>();
                            if (((DiggerInfo)data).box != null)
                            {
                                digger.show(((DiggerInfo)data).box);
                            }
                            digger.diggerPanelInfo = this;
                            break;
                        case 2:
                            ZhaoYuPanelInfo zhaoyu = prefas.GetComponent<ZhaoYuPanelInfo>();
                            zhaoyu.Json = data.Json;
                            zhaoyu.box = ((DiggerInfo)data).box;
                            zhaoyu.labContent.text = temps.dialog;
                            zhaoyu.diggerPanelInfo = this;
                            break;
                        case 3:
                            SuiJiPanelInfo suiji = prefas.GetComponent<SuiJiPanelInfo>();
                            suiji.show(temps.npcName, temps.dialog);
                            suiji.diggerPanelInfo = this;
                            break;
                        case 4:
                            BossBattleInfo boss = prefas.GetComponent<BossBattleInfo>();
                            boss.show(temps.npcName, temps.dialog);
                            boss.diggerPanelInfo = this;
                            break;
                    }
                    // Refreshes the counts, because DiggerInfo.SetData has already changed
                    // hoeCount and the bag.
                    show();
                    prefas.SetActive(true);
                    Debug.Log("收到数据");
                }
                else
                {
                    Debug.LogError("没有找到类型id");
                }
                break;
        }
        show();
    }
    /// <summary>
    /// 关闭挖宝窗口
    /// </summary>
    public void onClose()
    {
        // Outside the world scene this switches to it; inside it, the world main view is
        // re-enabled instead. In both cases the prefab UI is then closed.
        if (!SceneManager.curScene.sceneName.Equals("shijie"))
        {
            SceneManager.getInstance().changeToScene("shijie", -1);
        }
        else
        {
            GameData.mainMange.worldMain.OnEnable();
        }
        ToolManager.ClosePrefabUI();
    }
    public static void SetDiggerGoodsName() {
        // Matches templates by building id and item level, both parsed from strings. The first
        // match for each level fills slots 3 to 5, and a level with no match resets its slot to
        // empty.
        List<DiggerTempInfo> list1 = DiggerTempInfo.list.FindAll(x => int.Parse(x.buildId) == UIState.nowBuildID && int.Parse(x.itemLV) == 1);
        List<DiggerTempInfo> list2 = DiggerTempInfo.list.FindAll(x => int.Parse(x.buildId) == UIState.nowBuildID && int.Parse(x.itemLV) == 2);
        List<DiggerTempInfo> list3 = DiggerTempInfo.list.FindAll(x => int.Parse(x.buildId) == UIState.nowBuildID && int.Parse(x.itemLV) == 3);
        if (list1.Count > 0) diggerGoodsName[3] = list1[0].itemId;
        else diggerGoodsName[3] = string.Empty ;
        if (list2.Count > 0) diggerGoodsName[4] = list2[0].itemId;
        else diggerGoodsName[4] = string.Empty;
        if (list3.Count > 0) diggerGoodsName[5] = list3[0].itemId;
        else diggerGoodsName[5] = string.Empty;
    }
    public static void SetHoeCount(UILabel2 labText, int hoe) {
        // Below 10 the label shows progress such as 7/10; at 10 or more it shows BOSS, and the
        // parent button flashes only at exactly 10.
        if (hoe < 10)
        {
            labText.text = string.Format("{0}/10", hoe);
        }
        else
        {
            labText.text = "BOSS";
        }
        GameData.SetBtnFlash(labText.transform.parent.gameObject, (hoe == 10));
    }
}
