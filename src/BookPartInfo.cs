/*
 * Shows one book piece with its icon, quality frame and the number the player owns, green with the
 * selection box when at least one is held and red without it; a press released after under 10
 * units of vertical drag is passed to manager.ClickItem.
 */
using UnityEngine;

public class BookPartInfo : MonoBehaviour {
    public UILabel2 labTxt;
    public UITexture texture;
    public UISprite goodsQual;
    public UISprite boxSelect;
    public Goods goods;
    public void Show(Goods part)
    {
        goods = part;
        texture.aynascMainTexture = IconManager.getEquipIcon(part.iconName);
        int count = ToolManager.GetGoodsCPCount(part.baseId);
        labTxt.text = count.ToString();
        if (count > 0)
        {
            labTxt.color = Color.green;
            boxSelect.gameObject.SetActive(true);
        }
        else
        {
            labTxt.color = Color.red;
            boxSelect.gameObject.SetActive(false);
        }
        
        if (part != null)
        {
            goodsQual.spriteName = Goods.GetQualImgName(part.qual);
        }
        else
        {
            goodsQual.spriteName = Goods.GetBackgroundName(0);
        }
    }

    public ManagerBase manager;
    Vector2 offVec;
    void OnPress(bool press)
    {
        // Unlike BookInfo, the tap is forwarded without any unlocked check.
        if (!press && (Mathf.Abs(offVec.y) < 10f))
        {
            manager.ClickItem(this);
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
