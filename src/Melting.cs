/*
 * Runs the melting panel. The player picks three backpack goods with itemType 1, subType below 4
 * and qual 2. Their ids go to the server as a comma-separated debris string, and the reply adds
 * the produced item to GameData.BBGoods and takes the used pieces out. MeltingSystem is a lazily
 * created singleton that loads the panel prefab, keeps the selection lists and handles the reply.
 * MeltingShowUI builds the grid of MeltingGoosItem cells and the three selection slots, and each
 * cell reports taps back to MeltingSystem.onSelectItem.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Request that carries the chosen ids in debris under command code 404005. SetData passes the
/// reply in Json to MeltingSystem.onDataSynchronize.
/// </summary>
public class MeltingGetDataMessageForSend : DataBase
{
    public string debris;
     
    public MeltingGetDataMessageForSend() : base(null) { }
    /// <summary>
    /// Neither argument is read. The payload is only the command code and debris, and the object
    /// itself goes to SendData so that its SetData can receive the answer.
    /// </summary>
    public void Send(UnityEngine.Object obj, string str)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 404005);
        json.setValue("debris", debris);
        SendJson = json;
        LoadDataBase.loadDataBase.SendData(this);
    }
    public override void SetData()
    {
        MeltingSystem.getInstance().onDataSynchronize(Json);
    }
}
public class MeltingGetDataMessageForReceive 
{
    public int rs;
    public Goods item;
    public Goods[] debris;
    public MeltingGetDataMessageForReceive()
    {
    }
    /// <summary>
    /// Returns false when rs is below 1 and leaves item and debris unset, so callers must check the
    /// result before they read either one.
    /// </summary>
    public bool Receive(EEJson json)
    {
        rs = json.getInt("rs");
        if (rs < 1)
        {
            return false;
        }
        // item is created even when the key is absent, so a successful reply without it yields a
        // default Goods.
        item = new Goods();
        EEJson obj = null;
        if (json.getValue("item", out obj))
        {
            item.fromJson(obj);
            item.GetDate();
        }
        // These are the consumed pieces; onDataSynchronize matches them against the backpack by
        // id.
        debris = Goods.GetArray(json, "debris");
        
        return true;
    }
}
/// <summary>
/// One grid cell. Show paints it from a Goods or as an empty slot, and a tap with little horizontal
/// drag is forwarded to MeltingSystem.onSelectItem.
/// </summary>
public class MeltingGoosItem : MonoBehaviour
{
    public UITexture icon;

    public GameObject selectKuan;
    public UILabel lab;
    public UISprite textBg;

    public Goods goods;



    public UISprite bg;

    Vector2 offVec;
    void Start()
    {

    }

    void Update()
    {

    }
    public void Show(Goods goods)
    {
        this.goods = goods;
        if (goods != null)
        {
            textBg.gameObject.SetActive(true);
            icon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
            icon.gameObject.SetActive(true);
            lab.text = goods.itemLevel.ToString();
            bg.spriteName = Goods.GetQualImgName(goods.qual);
        }
        else
        {
            lab.text = string.Empty;
            icon.gameObject.SetActive(false);
            textBg.gameObject.SetActive(false);
            bg.spriteName = "NewUI_v001_rw_kk";
        }
    }

    /// <summary>
    /// The getter reads the flag from the bound Goods and returns false for an empty cell. The
    /// setter also toggles the selectKuan frame, so the flag lives on the Goods and follows it when
    /// the cell is rebound.
    /// </summary>
    public bool isSelect
    {
        get
        {
            if (goods != null)
            {
                return goods.isSelect;
            }
            return false;
        }
        set
        {
            selectKuan.SetActive(value);
            if (goods != null)
            {
                goods.isSelect = value;
            }
        }
    }


    void OnPress(bool press)
    {
        // A release counts as a tap only when the summed horizontal drag stays under 10 units. For
        // example, drag deltas of 4 and 7 sum to 11, so that release is ignored. offVec is reset
        // on each press down and after a rejected release.
        if (!press && Mathf.Abs(offVec.x) < 10)
        {
            MeltingSystem.getInstance().onSelectItem(this);
        }
        else
        {
            offVec = new Vector2();
        }
    }
    void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }
    /// <summary>
    /// Repaints from the stored goods whenever the cell is enabled, which is how ReloadEqule
    /// refreshes cells when it toggles them off and on.
    /// </summary>
    void OnEnable()
    {
        Show(this.goods);
    }
}
/// <summary>
/// Panel view. It owns the goods grid, the three selected slot icons, the box that shows the
/// produced item and the melt button, and it forwards button actions to MeltingSystem.
/// </summary>
public class MeltingShowUI : MonoBehaviour
{
    public GameObject panel;
    public MeltingGoosItem wuPin;
    public UITexture[] icon;

    public GameObject materialBox;
    public UITexture materialIcon;
    public GameObject matingBut;
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// Write-only; it just shows or hides the melt button.
    /// </summary>
    public bool button
    {
        set
        {
            matingBut.SetActive(value);
        }
    }

    public void setEqule()
    {
        ReloadEqule();
    }

    /// <summary>
    /// Only slots 0 to 2 are drawn. An emptied slot hides its icon and also hides the melt button.
    /// </summary>
    public void setSelsetEqule(int num)
    {
        if (num < 3)
        {
            Goods goods = MeltingSystem.getInstance().selectGoods[num] as Goods;
            if (goods != null)
            {
                icon[num].aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
                icon[num].gameObject.SetActive(true);
            }
            else
            {
                icon[num].gameObject.SetActive(false);
                matingBut.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid from the current backpack. It reuses existing child cells, creates more
    /// from the wuPin template when needed and destroys any surplus.
    /// </summary>
    public void ReloadEqule()
    {
        panel.GetComponent<UIGrid>().isCutObjects = false;
        List<Goods> goods = new List<Goods>();
        for (int i = 0; i < GameData.BBGoods.Count; i++)
        {
            if (GameData.BBGoods[i].itemType == 1 && GameData.BBGoods[i].subType < 4 && GameData.BBGoods[i].qual == 2)
            {
                // Selection flags are cleared on each qualifying item before rebinding, so a
                // rebuilt grid starts with nothing chosen.
                GameData.BBGoods[i].isSelect = false;
                goods.Add(GameData.BBGoods[i]);
            }
        }
        // Rounds the count up to a multiple of 3 to fill whole rows: 7 goods give 3 - 1 + 7 = 9,
        // 10 give 12, and 9 stays 9. The minimum of 9 below keeps at least three rows of cells.
        int selfGoodsType3s = goods.Count % 3 == 0 ? goods.Count : (3 - goods.Count % 3 + goods.Count);
        if (selfGoodsType3s < 9)
        {
            selfGoodsType3s = 9;
        }
        int curObjsCount = panel.transform.GetChildCount();
        List<GameObject> curObjs = new List<GameObject>();
        for (int i = 0; i < curObjsCount; i++)
        {
            curObjs.Add(panel.transform.GetChild(i).gameObject);
        }
        int max = Mathf.Max(curObjs.Count, selfGoodsType3s);


        // Existing children are used first, and copies of wuPin are made only for cells beyond
        // them, parented to the panel at unit scale and zero local position.
        for (int i = 0; i < selfGoodsType3s; i++)
        {
            GameObject go = null;
            if (i < curObjs.Count)
            {
                go = curObjs[i];
            }
            else
            {
                go = UnityEngine.Object.Instantiate(wuPin.gameObject) as GameObject;
                go.transform.parent = panel.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3();
            }
            // Zero-pads the index to three digits after BB: 5 gives BB005, 42 gives BB042 and 123
            // gives BB123, so names compare in index order up to 999.
            go.name = (i.ToString().Length < 3 ? (i.ToString().Length < 2 ? "BB00" + i.ToString() : "BB0" + i.ToString()) : "BB" + i.ToString());
            MeltingGoosItem goosItem = go.GetComponent<MeltingGoosItem>();

            // Cells past the end of the goods list hold null and show as empty slots.
            if (i < goods.Count)
            {
                goosItem.goods = goods[i];
            }
            else
            {
                goosItem.goods = null;
            }
            goosItem.isSelect = false;
            if (i < selfGoodsType3s)
            {
                // An active cell is repainted with Show and then toggled off and on, which also
                // reruns its OnEnable. An inactive cell is only activated, and OnEnable paints it
                // from the goods set above.
                if (go.activeInHierarchy)
                {
                    if (i < goods.Count)
                    {
                        goosItem.Show(goods[i]);
                    }
                    else
                    {
                        goosItem.Show(null);
                    }
                    go.SetActive(false);
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(true);
                }
            }

            if (i >= selfGoodsType3s && NGUITools.GetActive(go))
            {
                go.SetActive(false);
            }
        }
        // Cells left over from a longer earlier list are destroyed. The selfGoodsType3s >= 9 test
        // always holds here because of the minimum set above.
        if (curObjs.Count > selfGoodsType3s && selfGoodsType3s >= 9)
        {
            for (int i = selfGoodsType3s; i < curObjs.Count; i++)
            {
                UnityEngine.Object.Destroy(curObjs[i]);
            }
        }
    }

    /// <summary>
    /// Shows the produced item's icon in materialBox, rebuilds the grid from the updated backpack,
    /// empties the selection, and hides the box again after 3 seconds through disMaterialBox.
    /// </summary>
    public void updataPanel(Goods goods)
    {
        materialBox.SetActive(goods != null);
        materialIcon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
        ReloadEqule();
        MeltingSystem.getInstance().clearSelectItem();
        Invoke("disMaterialBox", 3f);
    }

    public void disMaterialBox()
    {
        materialBox.SetActive(false);
    }

    /// <summary>
    /// Melt button handler; it sends whatever is currently in selectGoods.
    /// </summary>
    public void meltingBut()
    {
        MeltingSystem.getInstance().sendMsgForSynchronizeData();
    }

    public void Close()
    {
        SZBuildingManager.IsShowExplain = true;
        MeltingSystem.getInstance().close(true);
    }
}
/// <summary>
/// Singleton controller for the melting panel. It loads and places the UI, tracks the selection,
/// sends the melt request and applies the server's reply to GameData.BBGoods.
/// </summary>
public class MeltingSystem : UIInterface
{
    private static MeltingSystem mInstance;
    private MeltingShowUI mUI;

    public MeltingGoosItem SelectItem=null;
    Vector3 camPos = new Vector3();
    /// <summary>
    /// goodsList holds the qualifying goods after initGoods. selectGoods holds up to three slots,
    /// each a Goods or null. num gains one entry per pick and loses one per unpick, so its Count is
    /// the number of filled slots.
    /// </summary>
    public List<System.Object> goodsList = new List<System.Object>();
    public List<System.Object> selectGoods = new List<System.Object>();
    public List<int> num = new List<int>();
    public static MeltingSystem getInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MeltingSystem();
            EEUIRoot.addTicksCall(mInstance);
        }
        return mInstance;
    }
    public override bool onOpen()
    {
        // The prefab is requested only when getIsOpen reports the panel closed, and mIsOpen is set
        // before the request.
        if (!getIsOpen())
        {
            mIsOpen = true;
            ResManager.createRes("WXQY/assets/ui/MeltingPanel.ui", "MeltingPanel", "GUI/MeltingPanel/prefab/MeltingPanel", creteUI);
        }
        return true;
    }
    private void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            GameObject ui = UnityEngine.Object.Instantiate(resObj) as GameObject;

            if (ui)
            {
                ui.transform.parent = GameData.IdtParent.transform;
                ui.transform.localPosition = new Vector3(0,0,0);
                ui.transform.localRotation = Quaternion.identity;
                ui.transform.localScale = Vector3.one;

                mUI = ui.GetComponent<MeltingShowUI>();
                MsgRoot.isTips = false;
                // initGoods calls mUI.setEqule, so it must run after mUI is assigned.
                initGoods();

                // The main camera's local position is saved in camPos and the camera is moved far
                // away while the panel is open. onClose with isRelease puts it back.
                GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                if (mainCamera)
                {
                    camPos = mainCamera.transform.localPosition;
                    mainCamera.transform.localPosition = new Vector3(10000, 10000, 10000);
                }
            }
        }
    }
    public override void onClose(bool isRelease)
    {
        SZBuildingManager.IsShowExplain = true;
        WaitingLoad.closeShow();
        // With isRelease the panel is destroyed, the camera and MsgRoot.isTips are restored and
        // the resource is freed. Otherwise the panel is only hidden and the camera stays where it
        // was moved.
        if (isRelease)
        {
            if (mUI != null)
            {

                UnityEngine.Object.DestroyImmediate(mUI.gameObject, true);

                GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

                if (mainCamera)
                {
                    mainCamera.transform.localPosition = camPos;
                }

                mUI = null;
                MsgRoot.isTips = true;
                DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/MeltingPanel.ui");
            }
        }
        else
        {
            if (mUI != null)
            {
                mUI.gameObject.SetActive(false);
            }
        }
    }

    public void sendMsgForSynchronizeData()
    {
        // Joins the selected ids with commas: ids 11, 12 and 13 give 11,12,13, with no comma after
        // the last one.
        string information = string.Empty;
        for (int i = 0; i < selectGoods.Count; i++)
        {
            information += (selectGoods[i] as Goods).id;
            if (i < selectGoods.Count - 1)
            {
                information += ",";
            }
        }

        MeltingGetDataMessageForSend meltingGetDataMessageForSend = new MeltingGetDataMessageForSend() { debris = information};
        meltingGetDataMessageForSend.Send(null, "onDataSynchronize");
    }

    public void onDataSynchronize(EEJson json)
    {
        MeltingGetDataMessageForReceive meltingGetDataMessageForReceive = new MeltingGetDataMessageForReceive();
        if (meltingGetDataMessageForReceive.Receive(json))
        {
            // The new item is merged by baseId: a held stack takes the reply's num, the stack's new
            // count; otherwise it is appended.
            Goods goods = GameData.BBGoods.Find(delegate(Goods x) { return x.baseId.Equals(meltingGetDataMessageForReceive.item.baseId); });

            if (goods == null)
            {
                GameData.BBGoods.Add(meltingGetDataMessageForReceive.item);
            }
            else
            {
                goods.num = meltingGetDataMessageForReceive.item.num;
            }

            // Each consumed piece costs one from the held stack with the same id, and a stack that
            // reaches zero is removed. If the reply lists the same id twice, that stack loses two.
            for (int i = 0; i < meltingGetDataMessageForReceive.debris.Length; i++)
            {
                Goods good = GameData.BBGoods.Find(delegate(Goods x) { return x.id.Equals(meltingGetDataMessageForReceive.debris[i].id); });

                if (good != null)
                {
                    good.num -= 1;
                    if (good.num <= 0)
                    {
                        GameData.BBGoods.Remove(good);
                    }
                }
            }

            // With no panel loaded the backpack is still updated but nothing is redrawn.
            if(mUI)
            {
                mUI.updataPanel(meltingGetDataMessageForReceive.item);
            }
        }
    }

    /// <summary>
    /// Sorts the backpack in place by grid and collects the qualifying goods with the same filter
    /// ReloadEqule uses. onSelectItem later checks goodsList to tell whether any exist.
    /// </summary>
    public void initGoods()
    {
        goodsList.Clear();

        GameData.BBGoods.Sort(CompareTo);
        for (int i = 0; i < GameData.BBGoods.Count; i++)
        {
            if (GameData.BBGoods[i].itemType == 1 && GameData.BBGoods[i].subType < 4 && GameData.BBGoods[i].qual == 2)
            {
                goodsList.Add(GameData.BBGoods[i]);
            }
        }

        mUI.setEqule();
    }

    /// <summary>
    /// Ascending by grid, so the grid shows goods in backpack slot order.
    /// </summary>
    public int CompareTo(Goods x, Goods y)
    {
        return x.grid.CompareTo(y.grid);
    }

    public void onSelectItem(System.Object goodsObj)
    {
        if (selectGoods.Count < 3)
        {
            for (int i = 0; i < 3 - selectGoods.Count; i++)
            {
                selectGoods.Add(null);
            }
        }

        MeltingGoosItem a = goodsObj as MeltingGoosItem;

        Goods goods = a.goods;

        // Tapping an empty cell only moves the highlight, and only when there are no qualifying
        // goods at all. Otherwise it does nothing.
        if (a.goods == null)
        {
            if (goodsList.Count == 0)
            {
                if (SelectItem != null)
                {
                    SelectItem.isSelect = false;
                }
                SelectItem = a;
                if (SelectItem != null)
                {
                    SelectItem.isSelect = true;
                }
            } 
            return;
        }

        mUI.materialBox.SetActive(false);
        
        // Tapping a goods that is already selected clears its slot and drops one num entry.
        // Otherwise the goods goes into the first empty slot, after the inner scan confirms no
        // slot already holds its id. The melt button shows only when num reaches 3.
        for (int i = 0; i < selectGoods.Count; i++)
        {

            if (selectGoods[i] != null && goods.id.Equals((selectGoods[i] as Goods).id))
            {
                selectGoods[i] = null;
                num.RemoveAt(0);
                a.isSelect = false;
                mUI.setSelsetEqule(i);
                mUI.button = (num.Count == 3 ? true : false); 
                return;
            }
            else
            {
                if (selectGoods[i] == null)
                {
                    bool isEquals = true;
                    for (int j = 0; j < selectGoods.Count; j++)
                    {
                        if (selectGoods[j] != null && goods.id.Equals((selectGoods[j] as Goods).id))
                        {
                            isEquals = false;
                        }
                        if (!isEquals)
                        {
                            break;
                        }
                    }
                    if (isEquals)
                    {
                        selectGoods[i] = goods;
                        num.Add(1);
                        a.isSelect = true;
                        mUI.setSelsetEqule(i);
                        mUI.button = (num.Count == 3 ? true : false);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nulls and repaints every slot first, which hides the icons and the melt button, then empties
    /// both lists.
    /// </summary>
    public void clearSelectItem()
    {
        for (int i = 0; i < selectGoods.Count; i++)
        {
            selectGoods[i] = null;
            mUI.setSelsetEqule(i);
        }
        selectGoods.Clear();
        num.Clear();
    }
}
