/*
 * Fills a stage-info panel from static fields of CensorshipSet and guards two shortcut buttons.
 * show writes the name, sort, five current/limit pairs coloured by setColor, three reward amounts
 * and two notes into fixed textList slots, so textList needs at least 12 entries. It then loads
 * the icon and, when iconBg is present, the quality frame. The goto methods open a UI only when
 * the given building id is open and mange.isJX is false; mange is assigned by GuanKaUIInfo.Start.
 */
using SimpleJSON;
using UnityEngine;

public class GuanKaItem : MonoBehaviour {
	public UITexture icon;
    public UISprite iconBg;
	public UILabel2[] textList;
	public CensorshipSet mange;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show()
	{
        //Load data
        textList[0].text = CensorshipSet.itemName;
        textList[1].text = CensorshipSet.itemSort;

        setColor(textList[2], CensorshipSet.e1, CensorshipSet.ae1);
        textList[2].text = CensorshipSet.e1 + "/" + CensorshipSet.ae1;
        setColor(textList[3], CensorshipSet.e3, CensorshipSet.ae3);
        textList[3].text = CensorshipSet.e3 + "/" + CensorshipSet.ae3;
        setColor(textList[4], CensorshipSet.e5, CensorshipSet.ae5);
        textList[4].text = CensorshipSet.e5 + "/" + CensorshipSet.ae5;


        setColor(textList[5], CensorshipSet.e2, CensorshipSet.ae2);
        textList[5].text = CensorshipSet.e2 + "/" + CensorshipSet.ae2;
        setColor(textList[6], CensorshipSet.e6, CensorshipSet.ae6);
        textList[6].text = CensorshipSet.e6 + "/" + CensorshipSet.ae6;
        textList[7].text = CensorshipSet.tgGold + "";
        textList[8].text = CensorshipSet.tgStone + "";
        textList[9].text = CensorshipSet.tgExp + "";
        
        textList[10].text = CensorshipSet.note2;
        textList[11].text = CensorshipSet.note1;


        icon.aynascMainTexture = IconManager.getEquipIcon(CensorshipSet.itemPath);

        if (iconBg != null)
        {
            iconBg.spriteName = Goods.GetQualImgName(CensorshipSet.itemType);
        }
        
    }

    public void onClickOpen() {

    }

    public void gotoRoleLevelUp()
    {
        if (!(bool)GameData.role.isOpenBuild("3") )
        {
            return;
        }

        if (mange.isJX)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.CG);
    }

    public void gotoEquipStrengthen()
    {
        if (!(bool)GameData.role.isOpenBuild("4") )
        {
            return;
        }
        if (mange.isJX)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.strengthen);

    }

    /// <summary>
    /// Red once the first value reaches or passes the second (5 and 5, or 6 and 5); black below it
    /// (4 and 5).
    /// </summary>
    public void setColor(UILabel2 lable,int v1,int v2)
    {
        if (v1 >= v2)
        {
            lable.color = Color.red;
        }
        else
        {
            lable.color = Color.black;
        }
    }
}
