/*
 * Shows one book in a list: Show unlocks it when the player's current ChuanGongTa level lists its
 * baseId and toggles the open and locked panels, IsSelect toggles a highlight panel, and a tap on
 * an unlocked book goes to manager.ClickItem.
 */
using UnityEngine;

public class BookInfo : MonoBehaviour {
    public GameObject[] panel;
    public UILabel2 labTxt;
    public UITexture texture;
    public UISprite goodsQual;
    public ManagerBase manager;
	public Goods goods;
    bool isOpen;
    bool isSelect;
    public bool IsOpen
    {
        get { return isOpen; }
        set { isOpen = value; }
    }
    public bool IsSelect
    {
        get { return isSelect; }
        set { isSelect = value; panel[2].SetActive(isSelect); }
    }


	public void Show(Goods book)
	{
        BuildLocaData buildLocaData = GameData.buildLocaData[BuildingType.ChuanGongTa][GameData.MyBuilds[BuildingType.ChuanGongTa].level];
        isOpen = buildLocaData.bookIds.Contains(book.baseId);
        panel[0].SetActive(isOpen);
        panel[1].SetActive(!isOpen);
        this.goods = book;
        texture.aynascMainTexture = IconManager.getEquipIcon(book.iconName);
        labTxt.text = book.readme3;
        goodsQual.spriteName = Goods.GetQualImgName(goods.qual);
	}

    Vector2 offVec;

    /// <summary>
    /// Pressing clears offVec and OnDrag adds to it; a release counts as a tap only while vertical
    /// travel stays under 10, so drags of 4 and 3 (total 7) tap, while 15 is treated as a scroll.
    /// </summary>
    void OnPress(bool press)
    {
        if (!press && (Mathf.Abs(offVec.y) < 10f))
        {
            if (isOpen)
            {
                manager.ClickItem(this);
            }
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
}
