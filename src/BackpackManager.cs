/*
 * Runs the backpack panel. It sorts GameData.BBGoods by grid, fills a grid of GoodsItem slots and
 * tracks one selected slot, whose details SetPanelData shows. It also sends use, settle and sell
 * requests through LoadDataBase. Replies come back through UpDataPanel(DataBase), which routes
 * them by command code to the Call* handlers. On success those handlers restart ReloadBackpack.
 * After a 0.05 s wait, that coroutine reselects the first slot whenever the current selection is
 * gone. SetPanelData has to run after every change to SelectItem so that the info pane matches the
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 背包;little
/// </summary>
public class BackpackManager : ManagerBase {

    //文本
    public UILabel[] labText;

	/// <summary>
	/// Only element 0 is used. It holds the caption for the rage bonus row, and that row is shown
	/// only while the caption is non-empty.
	/// </summary>
	public UILabel2[] labText2;
    /// <summary>
    /// 界面游戏物体数组 6:背包，7:物品信息界面，9:背包物品模板，11:出售Button
    /// </summary>
    public GameObject[] proObj;

    /// <summary>
    /// 物品图
    /// </summary>
    public UITexture[] sprite;

    /// <summary>
    /// 品质
    /// </summary>
    public UISprite goodsQual;


    /// <summary>
    /// The selected slot. When it is null, or when its goods are null, SetPanelData treats it as no
    /// selection and clears the info pane.
    /// </summary>
    public GoodsItem SelectItem;

    /// <summary>
    /// Filled only by CreateBackpack and handed to SlidePack. It never holds more than bbsx
    /// entries.
    /// </summary>
    public List<object> goods = new List<object>();

    void Start() //开始
    {
        // Defers the refresh by 0.05 s instead of running it in the same frame.
        Invoke("ReloadData", 0.05f);
    }


    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
        // On the first activation Unity calls OnEnable before Start, so ReloadData is scheduled
        // twice. Every later re-enable schedules it once.
        LoadDataBase.profilerPanel = this;
        Invoke("ReloadData", 0.05f);
    }

    public void ReloadData() // 刷新界面数据
    {
        // Clears the isSelect flag on every backpack item, so no stale highlight carries over into
        // the rebuilt slots.
        for (int i = 0; i < GameData.BBGoods.Count; i++)
        {
            if (GameData.BBGoods[i].isSelect)

            {
                GameData.BBGoods[i].isSelect = false;
            }
        }

        labText[13].text = GameData.role.qhs.ToString();
        labText[14].text = GameData.role.gd.ToString();
        StartCoroutine(ReloadBackpack());
    }

    /// <summary>
    /// Refreshes the currency labels and the capacity label. For example, 12 goods with bbsx 40
    /// gives "12/40".
    /// </summary>
    public override void UpDataPanel()
    {
        labText[13].text = GameData.role.qhs.ToString();
        labText[14].text = GameData.role.gd.ToString();
        labText[15].text = string.Format("{0}/{1}", GameData.BBGoods.Count, GameData.role.bbsx);
    }

    /// <summary>
    /// Replies 400004, 400020 and 400008 go to the use, settle and sell handlers, and any other
    /// code is ignored. SetPanelData still runs after every reply, including unknown codes.
    /// </summary>
    public override void UpDataPanel(DataBase data) // 服务器数据的处理
    {
        switch (data.C)
        {
            case 400004:
                CallUseGoods(data.Json);
                break;
            case 400020:
                CallSettleGoods(data.Json);
                break;
            case 400008:
                CallSellGoods(data.Json);
                break;
            default:
                break;
        }

        SetPanelData();
    }

    /// <summary>
    /// 创建背包
    /// </summary>
    public void CreateBackpack()
    {
        // Copies the first min(bbsx, BBGoods.Count) sorted goods. For example, bbsx 30 with 45
        // goods adds 30.
        goods.Clear();
        GameData.BBGoods.Sort(CompareTo);
        for (int i = 0; i < GameData.role.bbsx; i++)
        {
            if (i < GameData.BBGoods.Count)
            {
                goods.Add(GameData.BBGoods[i]);
            }
        }
        SlidePack slidePack = proObj[6].GetComponent<SlidePack>();
        slidePack.InitSlidePackContent(goods);

        this.SetPanelData();
    }

    /// <summary>
    /// Orders goods by grid in ascending order. List.Sort uses it here and in ReloadBackpack.
    /// </summary>
    int CompareTo(Goods x, Goods y) // 比较
    {
        return x.grid.CompareTo(y.grid);
    }

    /// <summary>
    /// Clears the old slot's flag before it replaces SelectItem. A null object, or one that is not
    /// a GoodsItem, leaves nothing selected.
    /// </summary>
    public override void ClickItem(object obj) // 单机物品
    {
        base.ClickItem(obj);
        if (SelectItem != null)
        {
            SelectItem.isSelect = false;
        }
        SelectItem = obj as GoodsItem;
        if (SelectItem != null)
        {
            SelectItem.isSelect = true;
        }
        this.SetPanelData();

    }

    public void SetPanelData()  // 设置界面
    {
        
        labText[0].text = GameData.role.qhs.ToString();
        labText[1].text = GameData.role.gd.ToString();

        // An empty slot counts as no selection, so it takes the clearing branch.
        if (SelectItem != null && SelectItem.goods != null)
        {
            proObj[7].SetActive(true);
            // Buttons show only when their flag is exactly 1. canSale alone controls the sell,
            // plus, minus and max buttons.
            proObj[8].SetActive(SelectItem.goods.showUse == 1 ? true : false);  //使用
            proObj[11].SetActive(SelectItem.goods.canSale == 1 ? true : false);  //出售
            proObj[12].SetActive(SelectItem.goods.canSale == 1 ? true : false);  //加按钮
            proObj[13].SetActive(SelectItem.goods.canSale == 1 ? true : false);  //减按钮
            proObj[14].SetActive(SelectItem.goods.canSale == 1 ? true : false);  //最大
            proObj[3].SetActive(SelectItem.goods.itemType == 1 ? true : false);      //批量出售按钮


            labText[6].text = GameData.sortNameData[SelectItem.goods.sort];
            labText[2].text = SelectItem.goods.readme1;   // 描述
            labText[3].text = SelectItem.goods.readme2;  // 描述
            labText[4].text = SelectItem.goods.jg.ToString();      //出售价格
            proObj[10].SetActive(SelectItem.goods.canSale == 1 ? true : false); // 设置层级把出售价格挡住 出售的时候
            labText[16].text = SelectItem.goods.qhs.ToString();
            int qaul = SelectItem.goods.qual; // 物品品质
            float[] m_color = HeroObject.GetZBFontColor(qaul);
            // GetZBFontColor returns a float array, so each division is a float division. For
            // example, 255 becomes 1.0.
            labText[5].color = new Color(m_color[0] / 255, m_color[1] / 255, m_color[2] / 255, 1f);
            labText[5].effectStyle = UILabel.Effect.Outline;

            labText[5].text = SelectItem.goods.name;    // 物品名称


            // Labels 17 and 18 are shared by the att, hp and def blocks, which run in that order.
            // When several stats are positive and subType < 4, the def values are the ones left
            // showing. If no block applies, these labels keep their earlier text.
            proObj[0].SetActive(SelectItem.goods.att > 0);
            if (SelectItem.goods.att > 0 && SelectItem.goods.subType < 4)
            {
                labText[17].text = ToolManager.GetGrowthNum(SelectItem.goods.growProp, GameData.allGoods[SelectItem.goods.baseId].att);
                labText[18].text = ToolManager.GetGrowthCoefficient(SelectItem.goods.growProp, GameData.strengthData[SelectItem.goods.subType][SelectItem.goods.qual].att);
            }
            labText[7].text = SelectItem.goods.att.ToString();

            proObj[2].SetActive(SelectItem.goods.hp > 0);
            if (SelectItem.goods.hp > 0 && SelectItem.goods.subType < 4)
            {
                labText[17].text = ToolManager.GetGrowthNum(SelectItem.goods.growProp, GameData.allGoods[SelectItem.goods.baseId].hp);
                labText[18].text = ToolManager.GetGrowthCoefficient(SelectItem.goods.growProp, GameData.strengthData[SelectItem.goods.subType][SelectItem.goods.qual].hp);
            }
            labText[9].text = SelectItem.goods.hp.ToString();

            // For itemType 1 this label shows the item level. For every other type it shows the
            // stack count.
            if (SelectItem.goods.itemType == 1)
            {
                labText[10].text = SelectItem.goods.itemLevel.ToString();
            }
            else
            {
                labText[10].text = SelectItem.goods.num.ToString();
            }

            proObj[4].SetActive(SelectItem.goods.def > 0);
            if (SelectItem.goods.def > 0 && SelectItem.goods.subType < 4)
            {
                labText[17].text = ToolManager.GetGrowthNum(SelectItem.goods.growProp, GameData.allGoods[SelectItem.goods.baseId].def);
                labText[18].text = ToolManager.GetGrowthCoefficient(SelectItem.goods.growProp, GameData.strengthData[SelectItem.goods.subType][SelectItem.goods.qual].def);
            }
            labText[11].text = SelectItem.goods.def.ToString();

            sprite[0].gameObject.SetActive(true);
            sprite[0].aynascMainTexture = IconManager.getEquipIcon(SelectItem.goods.iconName);
            goodsQual.spriteName = Goods.GetQualImgName(SelectItem.goods.qual);

            // Only the first positive bonus is shown, checked in the order attImpose, exAtt,
            // exHurt.
            if (SelectItem.goods.attImpose > 0)
            {
                labText2[0].text = "怒气加成：";
                labText[8].text = SelectItem.goods.attImpose.ToString();
            }
            else if (SelectItem.goods.exAtt > 0)
            {
                labText2[0].text = "怒气技加成：";
                labText[8].text = ToolManager.BookBonus(SelectItem.goods.exAtt);
            }
            else if (SelectItem.goods.exHurt > 0)
            {
                labText2[0].text = "怒气技减免：";
                labText[8].text = ToolManager.BookBonus( SelectItem.goods.exHurt);
            }
            else
            {
                labText2[0].text = string.Empty;
                labText[8].text = string.Empty;
            }

			this.proObj[1].SetActive(this.labText2[0].text.Length > 0);

            // Rows were just toggled, so the grid is asked to lay itself out again.
            proObj[5].GetComponent<UIGrid>().repositionNow = true;

            // The sprite in proObj[15] is set even when canSale is not 1, but proObj[16] is shown
            // only when canSale is also 1.
            proObj[16].SetActive(SelectItem.goods.canSale == 1 && SelectItem.goods.itemType == 1 && SelectItem.goods.subType < 4 && SelectItem.goods.growType > 0);
            if (SelectItem.goods.itemType == 1 && SelectItem.goods.subType < 4 && SelectItem.goods.growType > 0)
            {
                proObj[15].GetComponent<UISprite>().spriteName = ToolManager.GetQualName(SelectItem.goods.growType);
            }
        }
        else // 清空界面
        {
            // Labels 0 and 1 were already set above, so this branch clears only the item-specific
            // labels.
            proObj[7].SetActive(false);
            labText[2].text = string.Empty; // 描述
            labText[3].text = string.Empty;
            labText[4].text = string.Empty;
            labText[5].text = string.Empty;
            labText[6].text = string.Empty;
            labText[7].text = string.Empty;
            labText[8].text = string.Empty;
            labText[9].text = string.Empty;
            labText[10].text = string.Empty;
            labText[11].text = string.Empty;
            labText[17].text = string.Empty;
            labText[18].text = string.Empty;
            this.labText2[0].text = string.Empty;
            sprite[0].gameObject.SetActive(false);
            goodsQual.spriteName = Goods.GetBackgroundName(0);
        }
    }

    /// <summary>
    /// Sends request 400003 with the selected item id and heroId 0. The result arrives later
    /// through UpDataPanel.
    /// </summary>
    public void UseGoods() //使用物品 外部调
    {
        if (SelectItem == null)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 400003);
        json.setValue("itemId", SelectItem.goods.id);
        json.setValue("heroId", 0);

        LoadDataBase.loadDataBase.SendData(new UseGoodsInfo(json, SelectItem.goods));

    }

    /// <summary>
    /// The request carries only the command code. The selection only decides whether the request is
    /// sent.
    /// </summary>
    public void SettleGoods() //获得内容和扣钱  外部调
    {
        if (SelectItem == null)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 400019);

        LoadDataBase.loadDataBase.SendData(new SettleGoodsInfo(json));

    }

    /// <summary>
    /// The reply payload is not read. The handler hides the info pane and rebuilds the slots.
    /// </summary>
    public void CallSettleGoods(EEJson json) // 拿到结算界面数据
    {
        proObj[7].SetActive(false);
        StartCoroutine(ReloadBackpack());
    }

    public void CallUseGoods(EEJson json) // 使用物品
    {
        // Only rs == 1 is handled. Any other value leaves the panel unchanged.
        int re = json.getInt("rs");
        if (re == 1)
        {
            // StartCoroutine runs ReloadBackpack up to its first yield before returning, so the
            // slots are rebuilt before the Contains check. If the used item object is still in
            // BBGoods, its slot is redrawn. If the backpack is now empty, the info pane is hidden.
            StartCoroutine(ReloadBackpack());
            if (GameData.BBGoods.Contains(SelectItem.goods))
            {
                SelectItem.Show(SelectItem.goods);
            }
            else if (GameData.BBGoods.Count == 0)
            {
                proObj[7].SetActive(false);
            }

            labText[13].text = GameData.role.qhs.ToString();
            labText[14].text = GameData.role.gd.ToString();

        }
    }

    public void SellGoods() //出售物品
    {
        if (SelectItem == null || SelectItem.goods == null)
        {
            return;
        }
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 400007);
        json.setValue("ids", SelectItem.goods.id);
        LoadDataBase.loadDataBase.SendData(new SellGoodsInfo(json, SelectItem.goods));
    }

    public void CallSellGoods(EEJson json) // 出售
    {
        int re = json.getInt("rs");
        if (re == 1)
        {
            // Clearing the selection first means ReloadBackpack's check finds no goods after its
            // wait, so it selects the first slot.
            ClickItem(null);
            StartCoroutine(ReloadBackpack());
            labText[13].text = GameData.role.qhs.ToString();
            labText[14].text = GameData.role.gd.ToString();
        }
    }

    /// <summary>
    /// Slot count is bbsx rounded up to a multiple of 4, with a minimum of 16. For example, bbsx 30
    /// gives 32, bbsx 10 gives 16, and bbsx 40 gives 40. Existing children are reused, and any
    /// shortfall is created from the proObj[9] template.
    /// </summary>
    public IEnumerator ReloadBackpack()
    {
        // Turned back on by SortBackpack.
        proObj[6].GetComponent<UIGrid>().isCutObjects = false;
        GameData.BBGoods.Sort(CompareTo);
        int tfCount = proObj[6].transform.GetChildCount();
        List<GoodsItem> gi = new List<GoodsItem>();
        for (int i = 0; i < tfCount; i++)
        {
            gi.Add(proObj[6].transform.GetChild(i).gameObject.GetComponent<GoodsItem>());
        }
        int gridCount = GameData.role.bbsx % 4 == 0 ? GameData.role.bbsx : (GameData.role.bbsx / 4 + 1) * 4;
        if (gridCount < 16)
        {
            gridCount = 16;
        }
        GoodsItem itemTemp = null;
        for (int i = 0; i < gridCount; i++)
        {

            GameObject goods = null;
            if (i < gi.Count)
            {
                goods = gi[i].gameObject;
            }
            else
            {
                goods = Instantiate(proObj[9]) as GameObject;
                goods.transform.parent = proObj[6].transform;
                goods.transform.localScale = Vector3.one;
                goods.transform.localPosition = new Vector3();
            }
            // Names are zero-padded to three digits, for example 7 becomes "007" and 42 becomes
            // "042", so name order matches index order.
            goods.name = i.ToString().Length < 3 ? (i.ToString().Length < 2 ? ("00" + i.ToString()) : ("0" + i.ToString())) : i.ToString();
            GoodsItem gItem = goods.GetComponent<GoodsItem>();
            if (i == 0)
            {
                itemTemp = gItem;
            }
            // Indexes below the goods count hold goods. Indexes below bbsx are empty unlocked
            // slots. The rest are locked padding.
            if (i < GameData.BBGoods.Count)
            {
                gItem.isLock = false;
                gItem.goods = GameData.BBGoods[i];
            }
            else if (i < GameData.role.bbsx)
            {
                gItem.isLock = false;
                gItem.goods = null;
            }
            else
            {
                gItem.isLock = true;
            }
            // Active slots are redrawn now. Inactive slots are only switched on.
            if (goods.activeInHierarchy)
            {
                if (i < GameData.BBGoods.Count)
                {
                    gItem.Show(GameData.BBGoods[i]);
                }
                else
                {
                    gItem.Show(null);
                }
            }
            else
            {
                goods.SetActive(true);
            }
        }
        // Removes leftover slots from an earlier, larger layout.
        if (gi.Count > gridCount && gridCount >= 16)
        {
            for (int i = gridCount; i < gi.Count; i++)
            {
                Destroy(gi[i].gameObject);
            }
        }
        // After the wait, the capacity label is updated. If the selection no longer points at an
        // item in BBGoods, the scroll reset is scheduled and the first slot is selected.
        yield return new WaitForSeconds(0.05f);
        labText[15].text = string.Format("{0}/{1}", GameData.BBGoods.Count, GameData.role.bbsx);
        if (SelectItem == null || SelectItem.goods == null || !GameData.BBGoods.Contains(SelectItem.goods))
        {
            Invoke("SortBackpack", 0.05f);
            this.ClickItem(itemTemp);
        }
    }

    /// <summary>
    /// Resets the scroll position: y 30 and clip y -195. It then lays out every slot and re-enables
    /// isCutObjects, which ReloadBackpack turned off.
    /// </summary>
    public void SortBackpack()
    {
        Vector3 pos = proObj[6].transform.localPosition;
        pos.y = 30;
        proObj[6].transform.localPosition = pos;
        Vector4 clip = proObj[6].GetComponent<UIPanel>().clipRange;
        clip.y = -195;
        proObj[6].GetComponent<UIPanel>().clipRange = clip;
        proObj[6].GetComponent<UIGrid>().RepositionByAll();
        proObj[6].GetComponent<UIGrid>().isCutObjects = true;
    }

    /// <summary>
    /// 购买背包加格数
    /// </summary>
    public void AddBackpackCount()
    {
        // The message parameter is the price from store entry 211025 followed by "|0". Shoping is
        // subscribed so that it runs when shoppingHandler fires.
        GameData.ShowMsgPanel(GameData.MsgData["100205"],
                string.Format("{0}|0",GameData.storeDicList[211025].exp_price_subpoint));
        GameData.shoppingHandler += this.Shoping;
    }

    public void Shoping(object sender,System.EventArgs e)
    {
        // Unsubscribes itself so one purchase triggers a single refresh, then reruns OnEnable to
        // reload the panel.
        GameData.shoppingHandler -= this.Shoping;
        OnEnable();
    }
}
