/*
 * Fills a treasure-result popup from a BoxCO. show registers the box through
 * BoxCO.AddBoxCOContent, then picks the icon, caption and quality frame from box.type.
 * DiggerPanelInfo calls show and then sets diggerPanelInfo, which onClose uses to re-enable
 * digging before it destroys the popup.
 */
using UnityEngine;
public class DigTheTreasuereInfo : MonoBehaviour {

    public UITexture icon;
    public UILabel2 lab;
    public DiggerPanelInfo diggerPanelInfo;
    public UISprite goodsQual;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
    public void show(BoxCO box) {
        // AddBoxCOContent runs before the null check, so it is called even when box is null.
        BoxCO.AddBoxCOContent(box);
        if (box != null)
        {
            // Types 1, 2 or 6, 4 and 5 are handled; any other type leaves icon, label and frame
            // unchanged. Only the first entry of goods or heros is displayed.
            switch (box.type)
            {
                case 1:
                    icon.aynascMainTexture = IconManager.getEquipIcon(box.goods[0].iconName);
                    lab.text = box.goods[0].name;
                    goodsQual.spriteName = Goods.GetQualImgName(box.goods[0].qual);
                    break;
                case 2:
                case 6:
                    icon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(box.heros[0].modeId).iconName);
                    lab.text = box.heros[0].name;
                    goodsQual.spriteName = ToolManager.GetHeroBackground(box.heros[0].qual);
                    break;
                case 4:
                    // Type 4 resolves the first soul item to its Goods entry, and that entry's
                    // rechargeHero picks the hero whose head icon, name and quality are shown;
                    // with no soul items nothing is set.
                    if (box.heroSoulItem != null && box.heroSoulItem.Length > 0)
                    {
                        Goods temp = GameData.allGoods[box.heroSoulItem[0].itemId];
                        HeroObject tempHero = GameData.heroData2[temp.rechargeHero];
                        icon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(tempHero.modeId).iconName);
                        lab.text = string.Format("{0} 魂魄", tempHero.name);
                        goodsQual.spriteName = ToolManager.GetHeroBackground(tempHero.qual);
                    }
                    break;
                case 5:
                    // Type 5 parses box.content into ints and shows the first as an amount, with
                    // the currency chosen by box.id; for example, if GetIntArray yields {500} and
                    // the id is "gold", the label reads 银两x500. An unmatched id or an empty array
                    // leaves icon and text unset, but the quality-2 frame is still applied.
                    int[] temps = ToolManager.GetIntArray(box.content);
                    Debug.Log(temps.Length);
                    if (temps.Length > 0) {
                        switch (box.id)
                        {
                            case "gold":
                                icon.aynascMainTexture = IconManager.getEquipIcon("YL");
                                lab.text = string.Format("银两x{0}",temps[0]);
                                break;
                            case "stone":
                                icon.aynascMainTexture = IconManager.getEquipIcon("QHS");
                                lab.text = string.Format("强化石x{0}",temps[0]);
                                break;
                            case "prac":
                                icon.aynascMainTexture = IconManager.getEquipIcon("XW");
                                lab.text = string.Format("修为x{0}",temps[0]);
                                break;
                        }
                    }
                    goodsQual.spriteName = Goods.GetQualImgName(2);
                    break;
            }
        }
    }
    public void onClose() {
        // Setting the flag lets DiggerPanelInfo.Digger send the next dig request.
        diggerPanelInfo.isSendDigger = true;
        Destroy(gameObject);
    }
}
