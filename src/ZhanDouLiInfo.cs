/*
 * Popup for spending currBattleHoul on one of three buffs that cost 3, 15 and 30. Start shows the
 * count and bonuses, styles the buttons from ZhengXieContentInfo.IBProp, and then clears that
 * list. Each add method checks its cost and, when it is met, sends request 502005 with type 1, 2
 * or 3 and destroys the popup.
 */
using UnityEngine;

public class ZhanDouLiInfo : MonoBehaviour {
	/// <summary>
	/// Costs by button index; button i looks active when currBattleHoul is at least expend[i].
	/// </summary>
	public int[] expend = new int[3]{3, 15, 30};
	
	public UILabel2[] labText;
	public GameObject[] button;
	
	// Use this for initialization
	void Start () {
		show ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show()
	{
		labText[0].text = InfiniteBattleManager.currBattleHoul.ToString();
		labText[1].text = "x3";
		labText[2].text = "x15";
		labText[3].text = "x30";
		labText[4].text = string.Format("+{0}%", InfiniteBattleManager.att.ToString());
		labText[5].text = string.Format("+{0}%", InfiniteBattleManager.def.ToString());
		labText[6].text = string.Format("+{0}%", InfiniteBattleManager.hp.ToString());
		labText[7].text = string.Format("+{0}%", InfiniteBattleManager.speed.ToString());
		labText[8].text = "+3%";
		labText[9].text = "+15%";
		labText[10].text = "+30%";
		
		SetButton ();
		
		// Clearing IBProp after styling stops ZhengXieContentInfo from reopening this popup on its
		// next enable or reward close.
		ZhengXieContentInfo.IBProp.Clear ();
	}
	
	public void addAtt()
	{
		// An unaffordable click does nothing at all.
		if (InfiniteBattleManager.currBattleHoul >= expend[0])
		{
			GetProp(1);
		}
	}
	
	public void addDef()
	{
		if (InfiniteBattleManager.currBattleHoul >= expend[1])
		{
			GetProp(2);
		}
	}
	
	public void addHp()
	{
		if (InfiniteBattleManager.currBattleHoul >= expend[2])
		{
			GetProp(3);
		}
	}
	
	public void GetProp(int type)
	{
		EEJson Json = EEJsonCreator.createJson();
		
		Json.setValue("c", 502005);
		Json.setValue("type", type);
		
		LoadDataBase.loadDataBase.SendData(new SkipBattleInfo(Json));
		
		// The popup is destroyed right after sending, without waiting for the reply.
		closeBut ();
	}
	
	public void closeBut()
	{
		Destroy(gameObject);
	}
	
	public void SetButton()
	{
		// The loop runs over IBProp, so button and expend must be at least that long; with
		// currBattleHoul 20, indexes 0 and 1 get the active sprites and index 2 the greyed "1"
		// variants.
		for (int i = 0; i < ZhengXieContentInfo.IBProp.Count; i++)
		{
			UIImageButton ib = button[i].GetComponent<UIImageButton>();
			UISprite ic = button[i].transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			if (InfiniteBattleManager.currBattleHoul >= expend[i])
			{
				// The sprite set is chosen by the prop's type string; an unknown type leaves the
				// button unchanged.
				switch(ZhengXieContentInfo.IBProp[i].type)
				{
				case "def":
					ib.normalSprite = "NewUI_v001_zxdz_fy";
					ib.hoverSprite = "NewUI_v001_zxdz_fy";
					ib.pressedSprite = "NewUI_v001_zxdz_fya";
					ic.spriteName = "NewUI_v001_zxdz_fy";
					break;
				case "att":
					ib.normalSprite = "NewUI_v001_zxdz_gj";
					ib.hoverSprite = "NewUI_v001_zxdz_gj";
					ib.pressedSprite = "NewUI_v001_zxdz_gja";
					ic.spriteName = "NewUI_v001_zxdz_gj";
					break;
				case "hp":
					ib.normalSprite = "NewUI_v001_zxdz_xl";
					ib.hoverSprite = "NewUI_v001_zxdz_xl";
					ib.pressedSprite = "NewUI_v001_zxdz_xla";
					ic.spriteName = "NewUI_v001_zxdz_xl";
					break;
				default:
					break;
				}
			}
			else
			{
				// Unaffordable: normal, hover and pressed all use the same greyed sprite, so
				// pressing shows no change.
				switch(ZhengXieContentInfo.IBProp[i].type)
				{
				case "def":
					ib.normalSprite = "NewUI_v001_zxdz_fy1";
					ib.hoverSprite = "NewUI_v001_zxdz_fy1";
					ib.pressedSprite = "NewUI_v001_zxdz_fy1";
					ic.spriteName = "NewUI_v001_zxdz_fy1";
					break;
				case "att":
					ib.normalSprite = "NewUI_v001_zxdz_gj1";
					ib.hoverSprite = "NewUI_v001_zxdz_gj1";
					ib.pressedSprite = "NewUI_v001_zxdz_gj1";
					ic.spriteName = "NewUI_v001_zxdz_gj1";
					break;
				case "hp":
					ib.normalSprite = "NewUI_v001_zxdz_xl1";
					ib.hoverSprite = "NewUI_v001_zxdz_xl1";
					ib.pressedSprite = "NewUI_v001_zxdz_xl1";
					ic.spriteName = "NewUI_v001_zxdz_xl1";
					break;
				default:
					break;
				}
			}
		}
	}
}
