/*
 * Fills the result panel for normal battles from a BattleResultNormalData. With noResult set it
 * goes straight to the parent's right-button handler. A loss only swaps the shown objects and the
 * flag. A win adds one row per nonzero reward total and one entry per box item, then repositions
 * both grids. The panel array is used as [0] item grid, [1] item template, [2] number grid and [3]
 * number template; the templates are cloned, not moved. When a win still has a box pop-up pending,
 * it is loaded asynchronously and the flag is cleared so it opens once.
 */
using UnityEngine;

/// <summary>
/// 战斗类型为_Battle_Normal（小怪/关卡/镖局/大同门会/劫镖/集镖）时的战斗结果界面
/// </summary>
public class BattleNormal : BattleBase {

	/// <summary>
	/// 【战斗结果】镖局收益+经验+时间
	/// </summary>
	public UILabel2 m_p_AddExp, m_p_AddMoney;
	
	/// <summary>
	/// 【战斗结果】胜利时掉落物品信息
	/// </summary>
	public UITexture mItemIcon;
	public UILabel2 mItemName;
	public UILabel2 mItemType;
	public UISprite mHeroMask; 
	public UISprite mItemBg;
	public GameObject mItemObj;
    public GameObject mWinObj, mLoseObj;
	public GameObject[] panel;

    //是否胜利
    public UISprite mFlagSprite;

	public override void dealWithData(ResultDataBase baseData)
	{
		BattleResultNormalData tempdata = baseData as BattleResultNormalData;
		if(tempdata == null)
			return;
	}

    /// <summary>
    /// 显示小怪结果
    /// </summary>
    /// <param name="baseData"></param>
	public override void show(ResultDataBase baseData)
	{
        base.show(baseData);
		
		BattleResultNormalData tempdata = baseData as BattleResultNormalData;
		if(tempdata == null)
			return;
		
        // noResult skips all display and closes through the parent, as if the right button were
        // pressed.
        if (tempdata.noResult)
        {
            mParentUI.onRightButton();
            return;
        }

        // rs 0 counts as a loss and any other value shows the win layout, but the box pop-up below
        // needs rs to be exactly 1.
        if (tempdata.rs == 0)
        {
            mWinObj.SetActive(false);
            mLoseObj.SetActive(true);

            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_SB";
            mFlagSprite.MakePixelPerfect();
        }
        else
        {
            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_SL";
            mFlagSprite.MakePixelPerfect();

            mWinObj.SetActive(true);
            mLoseObj.SetActive(false);

            // Rows are created in the order gold, stone, exp, practice, yb, and only for values
            // above 0.
            if (tempdata.money > 0)
            {
                GetNumObj(tempdata.money, "Gold_1");
            }
            if (tempdata.qhs > 0)
            {
                GetNumObj(tempdata.qhs, "Stone_1");
            }
            if (tempdata.exp > 0)
            {
                GetNumObj(tempdata.exp, "EXP_1");
            }
            if (tempdata.practice > 0)
            {
                GetNumObj(tempdata.practice, "XW_1");
            }
            if (tempdata.yb > 0)
            {
                GetNumObj(tempdata.yb, "YB_1");
            }


            SetBoxCoItem(tempdata.box);
            SetBoxCoItem(tempdata.box1);

            // Grids are repositioned once, after every clone has been parented.
            panel[0].GetComponent<UIGrid>().RepositionByAll();
            panel[2].GetComponent<UIGrid>().RepositionByAll();
        }

        if (tempdata.hasBoxPanel && tempdata.rs == 1)
        {
            mParentUI.mLeftButton.SetActive(false);

            //继续之前弹出宝箱界面
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "popWinPass", "GUI/PopPanel/prefab/popWinPass",
                                 new onCreateOK(createPopWinPass));

            tempdata.hasBoxPanel = false;
        }
	}

    /// <summary>
    /// A goods box adds one entry per Goods, and a hero or rivalHero box adds one per HeroObject.
    /// Any other type, a null box or a null list adds nothing.
    /// </summary>
    void SetBoxCoItem(BoxCO box)
    {
        if (box != null)
        {
            if (box.type == (int) BoxType.goods)
            {
                if(box.goods != null)
                {
					for(int i = 0; i < box.goods.Length; i ++)
					{
						GetItemObj(box.goods[i]);
					}
                }
            }
            else if (box.type == (int)BoxType.hero
                || box.type == (int)BoxType.rivalHero)
            {
                if (box.heros != null)
                {
					for(int i = 0; i < box.heros.Length; i ++)
					{
						GetItemObj(box.heros[i]);
					}
                }
            }
        }
    }

    /// <summary>
    /// The pop-up is parented under the result UI's parent at z -25 and shown with no data.
    /// </summary>
    private void createPopWinPass(UnityEngine.Object resObj, params object[] parm)
    {
        if (resObj)
        {
            GameObject temp = Instantiate(resObj) as GameObject;
            temp.transform.parent = mParentUI.transform.parent;
            temp.transform.localPosition = new Vector3(0, 0, -25);
            temp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            temp.transform.localScale = Vector3.one;

            BattleBox box = temp.GetComponent<BattleBox>();
            if (box)
            {
                box.show(null);
            }
        }
    }
	
	/// <summary>
	/// 设置战胜掠夺到的物品
	/// </summary>
	/// <param name="obj"></param>
	public void GetItemObj(object obj)
	{
		// Objects that are neither HeroObject nor Goods are ignored. A hero entry is always
		// labelled with a count of 1 and hides its type and background rows. A goods entry shows
		// its count; e.g. name Stone with num 3 becomes Stonex3.
		if(obj is HeroObject)
		{
			HeroObject cf = obj as HeroObject;
			GameObject item = Instantiate(panel[1])as GameObject;
			item.transform.FindChild("heroMask").gameObject.SetActive(true);
			item.transform.FindChild("heroMask").GetComponent<UISprite>().spriteName = ToolManager.GetHeroBackground(cf.qual);
			item.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(cf.modeId).iconName);
			UILabel2 itemName = item.transform.FindChild("itemName").GetComponent<UILabel2>();
			itemName.text =string.Format("{0}x{1}",cf.name,1);
			itemName.color = TipsBase.GetTipsColor(cf.qual);
			item.transform.FindChild("itemType").gameObject.SetActive(false);
			item.transform.FindChild("itemBg").gameObject.SetActive(false);
			
			// attType 1 to 3 picks a type text; any other value leaves the template's text.
			switch(cf.attType)
			{
			case 1:item.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:外功";break;
			case 2:item.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:内功";break;
			case 3:item.transform.FindChild("itemType").GetComponent<UILabel2>().text = "武功类型:奇门";break;    
			}
			
			item.transform.parent = panel[0].transform;
			item.transform.localPosition = new Vector3();
			item.transform.localScale = Vector3.one;
			
			item.SetActive(true);
			
		}else if(obj is Goods)
		{
			Goods g = obj as Goods;
			GameObject item = Instantiate(panel[1])as GameObject;
			item.transform.FindChild("heroMask").gameObject.SetActive(false);
			item.transform.FindChild("item").GetComponent<UITexture>().aynascMainTexture = IconManager.getEquipIcon(g.iconName);
			item.transform.FindChild("itemType").GetComponent<UILabel2>().text = GameData.sortNameData[g.sort];
			item.transform.FindChild("itemBg").GetComponent<UISprite>().spriteName = Goods.GetQualImgName(g.qual);
			UILabel2 itemName = item.transform.FindChild("itemName").GetComponent<UILabel2>();
			itemName.text =string.Format("{0}x{1}",g.name,g.num);
			itemName.color = TipsBase.GetTipsColor(g.qual);
			item.transform.parent = panel[0].transform;
			item.transform.localPosition = new Vector3();
			item.transform.localScale = Vector3.one;
			
			item.SetActive(true);
		}
	}
	
	public void GetNumObj( int num,string icon)
	{
		// The clone gets its icon on child exp and its value on exp_text. It stays at the grid
		// origin until the grid repositions.
		GameObject item = Instantiate(panel[3])as GameObject;
		item.transform.FindChild("exp").GetComponent<UISprite>().spriteName = icon;
		item.transform.FindChild("exp_text").GetComponent<UILabel2>().text = num.ToString();
		item.transform.parent = panel[2].transform;
		item.transform.localPosition = new Vector3();
		item.transform.localScale = Vector3.one;
		item.SetActive(true);
	}
	
	
	/// <summary>
	/// Opens the CG screen on the UI layer three above this panel's own; if either layer is
	/// missing, nothing opens. onButton2 does the same for the strengthen screen.
	/// </summary>
	public void onButton1()
	{
		UILayerRoot root = EEUIRoot.getUILayer(gameObject);
		UILayerRoot layer;
		if(root)
		{
			layer = EEUIRoot.getLayer(root.layerIndex+3);
			if(layer)
			{
				ToolManager.OpenPrefabUI(BtnType.CG,layer.transform);
			}
		}
	}

	public void onButton2()
	{
		UILayerRoot root = EEUIRoot.getUILayer(gameObject);
		UILayerRoot layer;
		if(root)
		{
			layer = EEUIRoot.getLayer(root.layerIndex+3);
			if(layer)
			{
				ToolManager.OpenPrefabUI(BtnType.strengthen,layer.transform);
			}
		}
	}
}
