/*
 * Shows the book list and the parts of the selected book, and sends the requests built in
 * LoadAllRoles, HCBook and GetBook. Start fills dicPartInfo. LoadBook then sorts
 * GameData.allMiJiGoods, builds one BookInfo row per entry and clicks the row whose baseId equals
 * the static CurrSelectBookId. ClickItem shows the part panel that matches the book's part count
 * and fills the stat labels through ClickBook. ResetPanel repeats every second and toggles the
 * three action buttons. HCBook and GetBook subscribe CallGetBook to GameData.InterimHandler; it
 * unsubscribes itself, refreshes the buttons and clicks the current book again.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class BooksPartManager : ManagerBase
{
    public GameObject[] panel;

    /// <summary>
    /// Maps a book's part count to the row widgets that display its parts. Start adds keys 4, 5 and
    /// 6 only, so a book with any other part count has no entry here.
    /// </summary>
    public Dictionary<int, BookPartInfo[]> dicPartInfo = new Dictionary<int, BookPartInfo[]>();
    public BookPartInfo[] bookPart4;
    public BookPartInfo[] bookPart5;
    public BookPartInfo[] bookPart6;

    public UITexture bookIcon;

    public UISprite[] Stars;

    private BookInfo currBookInfo;

    /// <summary>
    /// The setter marks the new book as selected and copies its baseId into the static
    /// CurrSelectBookId, so a rebuilt panel can reselect it. It does not clear the previous book's
    /// IsSelect; ClickItem does that before assigning.
    /// </summary>
    public BookInfo CurrBookInfo
    {
        get { return currBookInfo; }
        set
        {
            currBookInfo = value;
            if (currBookInfo != null)
            {
                currBookInfo.IsSelect = true;
                CurrSelectBookId = currBookInfo.goods.baseId;
            }
        }
    }

    public UILabel2[] labTxt;

    /// <summary>
    /// dicPartInfo must be filled before LoadBook, because LoadBook calls ClickItem, which indexes
    /// it by part count. ResetPanel first runs after one second and then repeats every second for
    /// as long as this component lives.
    /// </summary>
    void Start()
    {
        dicPartInfo.Add(4, bookPart4);
        dicPartInfo.Add(5, bookPart5);
        dicPartInfo.Add(6, bookPart6);

        InvokeRepeating("ResetPanel", 1.0f, 1.0f);
        LoadBook();
        GameData.HideIdtPanel();
    }

    void Update()
    {

    }

    /// <summary>
    /// Lets LateUpdate show the panel for GameData.currIdtItem once, on the first frame it is
    /// non-null, after Start has hidden that panel.
    /// </summary>
    bool isShowIdt = true;

    void LateUpdate()
    {
        if (isShowIdt)
        {
            if (GameData.currIdtItem != null)
            {
                isShowIdt = false;
                GameData.ShowIdtPanel(GameData.currIdtItem.id, GameData.currIdtItem.stepId);
            }
        }
    }

    public GameObject[] btns;

    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
    }

    /// <summary>
    /// Static, so it outlives this panel instance. LoadBook falls back to the first sorted book
    /// while it is null or empty.
    /// </summary>
    public static string CurrSelectBookId;

    public void LoadBook()
    {
        // Sorts the shared list in place by CompareTo. The row order and the fallback choice below
        // both depend on this order.
        GameData.allMiJiGoods.Sort(this.CompareTo);

        // After sorting, index 0 is the book with the lowest qual, so an empty selection lands on
        // it. The list must have at least one entry here.
        if (CurrSelectBookId == null || CurrSelectBookId == String.Empty)
        {
            Debug.Log(GameData.allMiJiGoods[0].name);
            CurrSelectBookId = GameData.allMiJiGoods[0].baseId;
        }
        for (int i = 0; i < GameData.allMiJiGoods.Count; i++)
        {
            GameObject item = Instantiate(panel[1]) as GameObject;

            item.transform.parent = panel[0].transform;

            item.transform.localScale = Vector3.one;

            item.name = ToolManager.NumToString(i, 2);
            BookInfo sc = item.GetComponent<BookInfo>();
            sc.Show(GameData.allMiJiGoods[i]);
            item.SetActive(true);
            // Only the row that matches the remembered id is clicked, which sets CurrBookInfo and
            // draws its parts.
            if (sc.goods.baseId.Equals(CurrSelectBookId))
            {
                ClickItem(sc);
            }
        }
        // The grid is repositioned 0.1 s later, after all rows have been parented under panel[0].
        Invoke("SortBooks", 0.1f);
    }

    public void SortBooks()
    {
        panel[0].GetComponent<UIGrid>().RepositionByAll();
    }

    /// <summary>
    /// Sorts ascending by qual and falls back to CompareIdTo on a tie. For example, qual 2 sorts
    /// before qual 3 whatever the ids. For equal qual, the baseId strings decide, and
    /// Goods.CompareTo decides only when the ids are equal too.
    /// </summary>
    private int CompareTo(Goods x, Goods y)
    {
        if (x.qual != y.qual)
        {
            return x.qual.CompareTo(y.qual);
        }
        else
        {
            return CompareIdTo(x, y);
        }

    }

    private int CompareIdTo(Goods x, Goods y)
    {
        if (!x.baseId.Equals(y.baseId))
        {
            return x.baseId.CompareTo(y.baseId);
        }
        else
        {
            return x.CompareTo(y);
        }
    }


    /// <summary>
    /// Receives clicks from both book rows and part rows. A BookInfo click changes the selection
    /// and redraws the parts; a BookPartInfo click can load rivals. Both kinds end with a
    /// ResetPanel.
    /// </summary>
    public override void ClickItem(object obj)
    {
        base.ClickItem(obj);
        BookInfo book = obj as BookInfo;
        if (book != null && book.goods != null)
        {
            if (CurrBookInfo != null)
            {
                CurrBookInfo.IsSelect = false;
            }
            CurrBookInfo = book;

            List<Goods> parts = GameData.allMiJiGoodsPart[book.goods.baseId];

            // panel[i] is shown for part count i + 2: panel[2] for 4 parts, panel[3] for 5 and
            // panel[4] for 6. The other two panels are hidden.
            for (int i = 2; i < 5; i++)
            {
                panel[i].SetActive(parts.Count == (i + 2));
            }

            // The widget array for this count must not be longer than parts, because each widget i
            // shows parts[i].
            BookPartInfo[] booksPart = dicPartInfo[parts.Count];
            for (int i = 0; i < booksPart.Length; i++)
            {
                booksPart[i].Show(parts[i]);
            }
            ClickBook(book.goods);
        }

        // A part click loads rivals only while the current book IsOpen. CurrBookInfo is read
        // without a null check, so a book must have been selected first.
        BookPartInfo bookPart = obj as BookPartInfo;
        if (bookPart != null)
        {
            if (CurrBookInfo.IsOpen)
                LoadRoles(bookPart.goods);
        }
        ResetPanel();
    }

    /// <summary>
    /// 加载匹配残片抢夺玩家
    /// </summary>
    public void LoadRoles(Goods goods)
    {
        // PartRivalManager.part is set before any branch so that LoadAllRoles and the rival panel
        // read this piece. A message is shown when CPGoods has no entry with the same effect, or
        // when the player already holds this piece; otherwise the rival list is requested.
        goods.GetDate();
        PartRivalManager.part = goods;
        if (GameData.CPGoods.FindAll(x => x.effect.Equals(goods.effect)).Count > 0)
        {
            if (ToolManager.GetGoodsCPCount(goods.baseId) > 0)
            {
                GameData.ShowMsgPanel(GameData.MsgData["180205"], string.Empty);
            }
            else
            {
                LoadAllRoles();
            }
        }
        else
        {
            GameData.ShowMsgPanel(GameData.MsgData["180204"], string.Empty);
        }
    }

    /// <summary>
    /// Shows the waiting indicator and sends code 402003 with the piece id taken from
    /// PartRivalManager.part.
    /// </summary>
    public void LoadAllRoles()
    {
        WaitingLoad.showWaiting(GameData.IdtParent.transform);
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 402003);
        json.setValue("pieceId", PartRivalManager.part.baseId);
        LoadDataBase.loadDataBase.SendData(new CJGLoadAllRolesInfo(json, PartRivalManager.part));

    }

    /// <summary>
    /// 显隐部分按钮
    /// </summary>
    /// <param name="book"></param>
    public void ClickBook(Goods book)
    {
        // Fills labTxt slots 0 and 3 through 8; slots 1 and 2 are left untouched here. Only the
        // first positive value among attImpose, exAtt and exHurt fills slots 7 and 8. When all
        // three are zero, those slots keep whatever text the previous book left.
        labTxt[0].text = book.name;
        labTxt[3].text = book.att.ToString();
        labTxt[4].text = book.def.ToString();

        labTxt[5].text = book.hp.ToString();
        labTxt[6].text = book.xp.ToString();

        if (book.attImpose > 0)
        {
            labTxt[8].text = "怒气加成";
            labTxt[7].text = book.attImpose.ToString();
        }
        else if (book.exAtt > 0)
        {
            labTxt[8].text = "怒气技加成";
            labTxt[7].text = ToolManager.BookBonus(book.exAtt);
        }
        else if (book.exHurt > 0)
        {
            labTxt[8].text = "怒气技减免";
            labTxt[7].text = ToolManager.BookBonus(book.exHurt);
        }

        // Star i is shown when i < qual, so qual 3 shows the first three stars and hides the rest.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].gameObject.SetActive(i < book.qual);
        }

        if (bookIcon != null)
        {
            bookIcon.aynascMainTexture = IconManager.getEquipIcon(book.iconName);
        }
    }

    /// <summary>
    /// 更新页面
    /// </summary>
    public void ResetPanel()
    {
        // The buttons depend on the role's bookHcTime entry for this book and on how many parts
        // the player holds. btns[0] shows when an entry exists with Time 0. btns[1] shows when
        // there is no entry and every part count is above zero. btns[2] shows when there is no
        // entry and some part count is zero, or when an entry exists with Time above zero.
        if (currBookInfo != null)
        {
            List<Goods> parts = GameData.allMiJiGoodsPart[currBookInfo.goods.baseId];

            btns[0].SetActive(GameData.role.bookHcTime.ContainsKey(CurrBookInfo.goods.baseId) && GameData.role.bookHcTime[CurrBookInfo.goods.baseId].Time == 0);
            btns[1].SetActive(!GameData.role.bookHcTime.ContainsKey(CurrBookInfo.goods.baseId) && parts.FindAll(x => ToolManager.GetGoodsCPCount(x.baseId) == 0).Count == 0);
            btns[2].SetActive(!GameData.role.bookHcTime.ContainsKey(CurrBookInfo.goods.baseId) && parts.FindAll(x => ToolManager.GetGoodsCPCount(x.baseId) == 0).Count > 0 || GameData.role.bookHcTime.ContainsKey(CurrBookInfo.goods.baseId) && GameData.role.bookHcTime[CurrBookInfo.goods.baseId].Time > 0);
        }
    }


    /// <summary>
    /// Inside the shanZhuang scene this sets the explain flag and closes the prefab UI. In any
    /// other scene it hands the close to the SZBuildingManager on DownPanel.
    /// </summary>
    public void Close()
    {
        if (SceneManager.curScene.sceneName.Equals("shanZhuang"))
        {
            SZBuildingManager.IsShowExplain = true;
            ToolManager.ClosePrefabUI();
        }
        else
        {
            SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>().Close();
        }
    }

    /// <summary>
    /// 显示合成倒计时
    /// </summary>
    private syntheticPreview mSaveCreateUI;

    /// <summary>
    /// 设置合成时间
    /// </summary>
    public void SetBHTime()
    {
        // Shows the host panel[5] and requests the popup prefab only while mSaveCreateUI is null.
        // The popup is built in the createPopUI callback, and CloseHCPanel clears it again.
        panel[5].SetActive(true);

        if (mSaveCreateUI == null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "CJGHeCheng", "GUI/PopPanel/prefab/CJGHeCheng", createPopUI);
        }
        GameData.HideIdtPanel();

    }

    /// <summary>
    /// 创建设置面板
    /// </summary>
    /// <param name="resObj"></param>
    /// <param name="parm"></param>
    void createPopUI(UnityEngine.Object resObj, params System.Object[] parm)
    {
        // Parents the popup under panel[5] at z -20 and keeps its syntheticPreview in
        // mSaveCreateUI.
        if (resObj != null)
        {
            GameObject temp = Instantiate(resObj) as GameObject;
            temp.transform.parent = panel[5].transform;
            temp.transform.localPosition = new Vector3(0, 0, -20);
            temp.transform.localScale = Vector3.one;
            temp.SetActive(true);
            mSaveCreateUI = temp.GetComponent<syntheticPreview>();

            // Points every popup button's UIButtonMessage at this object, so the popup's clicks
            // call methods on this manager.
            for (int i = 0; i < mSaveCreateUI.btns.Length; i++)
            {
                mSaveCreateUI.btns[i].GetComponent<UIButtonMessage>().target = gameObject;
            }
        }
    }

    /// <summary>
    /// 通过金币
    /// </summary>
    public void BHTime1()
    {
        // Both handlers go through HCBook and differ only in the type value sent: -1 here and 0 in
        // BHTime2.
        HCBook(-1);
    }

    /// <summary>
    /// 通过元宝
    /// </summary>
    public void BHTime2()
    {
        HCBook(0);
    }

    /// <summary>
    /// 使用元宝直接得到合成物品
    /// </summary>
    public void BHTime()
    {
        // Opens message 180002 with the argument "1|0" and subscribes CallShopping, which
        // refreshes the buttons on the next InterimHandler event.
        GameData.ShowMsgPanel(GameData.MsgData["180002"], "1|0");
        GameData.InterimHandler += this.CallShopping;
    }

    /// <summary>
    /// Unsubscribes before refreshing, so each subscription handles exactly one event.
    /// </summary>
    public void CallShopping(object sender, EventArgs e)
    {
        GameData.InterimHandler -= this.CallShopping;
        this.ResetPanel();
    }


    /// <summary>
    /// 关闭合成选择面板
    /// </summary>
    public void CloseHCPanel()
    {
        // Destroying the popup and nulling the reference makes the next SetBHTime load a fresh
        // one.
        panel[5].SetActive(false);
        if (mSaveCreateUI != null)
        {
            GameObject.Destroy(mSaveCreateUI.gameObject);
            mSaveCreateUI = null;
        }
    }

    /// <summary>
    /// Sends code 402011 for the current book, then subscribes CallGetBook to handle the next
    /// InterimHandler event.
    /// </summary>
    public void GetBook()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 402011);
        json.setValue("bookId", CurrBookInfo.goods.baseId);
        LoadDataBase.loadDataBase.SendData(new CJGGetHcGoodsInfo(json));
        GameData.InterimHandler += this.CallGetBook;
    }

    /// <summary>
    /// Unsubscribes first, then refreshes the buttons and clicks the current book again so the part
    /// rows show the new counts.
    /// </summary>
    public void CallGetBook(object sender, EventArgs e)
    {
        GameData.InterimHandler -= this.CallGetBook;
        ResetPanel();
        ClickItem(CurrBookInfo);
    }

    /// <summary>
    /// Hides the idt panel and closes the popup before sending code 402009 with the book id and
    /// type. CallGetBook is subscribed before the request is sent.
    /// </summary>
    public void HCBook(int type)
    {
        GameData.HideIdtPanel();
        CloseHCPanel();
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 402009);
        json.setValue("bookId", CurrBookInfo.goods.baseId);
        json.setValue("type", type);
        GameData.InterimHandler += this.CallGetBook;
        LoadDataBase.loadDataBase.SendData(new CJgHcGoodsInfo(json, CurrBookInfo.goods));
    }
}
