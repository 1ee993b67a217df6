/*
 * Renders one mail attachment in a slot. show first hides the optional widgets, then switches on
 * attachType. Types 1 and 2 build a Goods or HeroObject from the attachment value and keep it in
 * goods or heroObj. Types 3 to 6 show a fixed icon with the numeric value and also fill count. The
 * number background is then widened or narrowed to fit the displayed text.
 */
using UnityEngine;

public class MailItemShow : MonoBehaviour
{
	public UITexture mIcon;
	public UILabel2 mNumber;
	public UISprite itemBox;
	public UISprite heroType;
	public UISprite numBg;
	
	public LevelImgManager levelImg;

    /// <summary>
    /// heroObj and goods are set only by cases 2 and 1 and are never reset by show, so they keep an
    /// earlier value if the slot is reused for another type.
    /// </summary>
    public HeroObject heroObj;
    public Goods goods;
	
    //获金币等的时候才用这个
    public string count;
	
    public void show(EmailAttach attach)
    {
		// Resetting first means a reused slot does not keep a hero frame, level badge or count
		// from an earlier attachment.
		heroType.gameObject.SetActive(false);
		numBg.gameObject.SetActive(false);
		levelImg.active = false;
		mNumber.text = string.Empty;
		
        // json is read only in cases 3 to 6; the as cast yields null when the value is some other
        // EEJson type.
        EEJson_SimpleJSON json = attach.value as EEJson_SimpleJSON;
        switch (attach.attachType)
        {
			//物品、材料
			case 1:
				Goods good = new Goods();
				good.fromJson(attach.value);
				good.GetDate();
				goods = good;
				mIcon.aynascMainTexture = IconManager.getEquipIcon(good.iconName);
                // Items and currencies use a 98 scale icon, while heroes use 88.
                mIcon.transform.localScale = new Vector3(98, 98, 1);
                itemBox.spriteName = Goods.GetQualImgName(good.qual);
				numBg.gameObject.SetActive(true);
				mNumber.text = good.num.ToString();
			break;
			
			//武将
			case 2:
				HeroObject temp = new HeroObject();
				temp.fromJson(attach.value);
				temp.Copy();
		        heroObj = temp;
				// The head icon is found through the client resource entry for modeId, and the
				// badge shows level plus specialLv: level 30 with specialLv 2 displays 32.
				mIcon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(temp.modeId).iconName);
				mIcon.transform.localScale = new Vector3(88, 88, 1);
				heroType.gameObject.SetActive(true);
				heroType.spriteName = ToolManager.GetHeroBackground(temp.qual);
				levelImg.active = true;
				levelImg.show(temp.level + temp.specialLv);
				
				
				
				// Heroes get the frame from GetBackgroundName(0) and show their quality through
				// heroType instead.
				itemBox.spriteName = Goods.GetBackgroundName(0);
    			break;
			
			
			//银两
			case 3:
				mIcon.aynascMainTexture = IconManager.getEquipIcon("YL");
				mIcon.transform.localScale = new Vector3(98, 98, 1);
				// Each of the four currency types uses the quality 3 frame.
				itemBox.spriteName = Goods.GetQualImgName(3);
				numBg.gameObject.SetActive(true);
				mNumber.text = json.mData.Value.ToString();
				
                count = "银两x" + json.mData.Value;
			break;
			
			//强化石
            case 4:
				mIcon.aynascMainTexture = IconManager.getEquipIcon("QHS");
				mIcon.transform.localScale = new Vector3(98, 98, 1);
				itemBox.spriteName = Goods.GetQualImgName(3);
				numBg.gameObject.SetActive(true);
				mNumber.text = json.mData.Value.ToString();
				
                count = "强化石x" + json.mData.Value;
			break;

			//修为
            case 5:
				mIcon.aynascMainTexture = IconManager.getEquipIcon("XW");
				mIcon.transform.localScale = new Vector3(98, 98, 1);
				itemBox.spriteName = Goods.GetQualImgName(3);
				numBg.gameObject.SetActive(true);
				mNumber.text = json.mData.Value.ToString();
				
                count = "修为x" + json.mData.Value;
			break;
			
			//元宝	
            case 6:
				mIcon.aynascMainTexture = IconManager.getEquipIcon("YB");
				mIcon.transform.localScale = new Vector3(98, 98, 1);
				itemBox.spriteName = Goods.GetQualImgName(3);
				numBg.gameObject.SetActive(true);
				mNumber.text = json.mData.Value.ToString();
				
                count = "元宝x" + json.mData.Value;
			break;
        }
		
		//调整数量背景板
		if (mNumber.text.Length > 3)
		{
			numBg.transform.localScale = new Vector3(50, 23, 1);
		}
		else
		{
			numBg.transform.localScale = new Vector3(34, 23, 1);
		}
    }
}
