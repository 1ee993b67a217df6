/*
 * Button for one payment channel. Show sets its icons from a ChanelItemInfo. A click stores that
 * channel on MsgRoot.currPayInfo, flags MsgRoot.isSendPay and hides the pay panel.
 */
using UnityEngine;

public class PayBtn : MonoBehaviour {
	
	public ChanelItemInfo info;
	

	public UISprite sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(ChanelItemInfo info)
    {
        this.info = info;

        UIImageButton btn = gameObject.GetComponent<UIImageButton>();
        // Normal and hover states share iconName2; only the pressed state uses iconName1.
        btn.normalSprite = info.iconName2;
        btn.hoverSprite = info.iconName2;
        btn.pressedSprite = info.iconName1;

        sprite.spriteName = info.iconName2;
    }
	
	public void Pay()
	{
        // Needs MsgRoot.currPayInfo already set by PayItem.Pay; the channel id is cast straight to
        // payType.
        MsgRoot.currPayInfo.payType = (payType)info.id;
		MsgRoot.isSendPay = true;
        PayPanel.HidePayPanel();
	}
}
