/*
 * Cell view that shows a Goods item's num in labText.
 */
using UnityEngine;

public class SlidePackItem : SlidePackItemBase {

	public UILabel labText;
	public UISprite sprite;
    public Goods goods;
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    public override void ShowSlidePackItem( object item)
    {
        base.ShowSlidePackItem(item);
        // The as cast gives null for anything that is not a Goods, and Show then reads goods.num.
        goods = this.item as Goods;
        Show();
    }

    public void Show()
    {
        labText.text = goods.num.ToString();
    }


}
