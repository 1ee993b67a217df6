/*
 * Runs the world-map screen. Start stores this instance in the static main, which
 * MainUI.updateData refreshes, and makes it the role bar's target for the ShiJie_ShanZhuang
 * button. It also shows plot panel 1. OnEnable computes the same single red-dot hint as the home
 * screen. LateUpdate handles announcements and opens guides at step 1. ToShanZhuang asks the
 * server, with code 200003, to return to the home area.
 */
using UnityEngine;
using System.Collections.Generic;

public class WrolMainUI : MonoBehaviour
{
	public static WrolMainUI main = null;
	private MainMange mange;
	public GameObject NewBox;
	// Use this for initialization
	void Start ()
	{
		main = this;
		mange = GameData.mainMange;

        GameData.ShowPlotPanel(1);


        RoleItemSystem.getInstance().obj = this;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
    private bool isShowIdt = true;
    void LateUpdate()
    {
        if (GameData.currIdtItem == null && AnnoManager.isRun)
        {
            GameData.ShowAnnouncement();
        }
        else if (GameData.AnnoInfos != null)
        {
            GameData.AnnoInfos = null;
        }

        // Runs once per instance, as soon as any guide item is current, and opens guides 5, 8, 7
        // and 6 at step 1 in that order. MainUI later opens the same ids at step 2.
        if (GameData.currIdtItem != null && isShowIdt)
        {
            isShowIdt = false;
            GameData.ShowIdtPanel(5, 1);
            GameData.ShowIdtPanel(8, 1);
            GameData.ShowIdtPanel(7, 1);
            GameData.ShowIdtPanel(6, 1);
        }

    }

    public void OnEnable()
    {
        bool isShow = false;
        // Priority: new building, then strengthenable equipment, then heroes that can train. For
        // the last, ten or more heroes at position 0 are needed plus some placed hero below max
        // level.
        if (!GameData.role.isMaxOwz)
        {
            //显示新建筑
            isShow = true;
            NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_ksz";
        }
        else if (ToolManager.IsEquipment())
        {
            //装备可强化
            isShow = true;
            NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kcd";
        }
        else if (new List<HeroObject>(GameData.heros).FindAll(x => x.position == 0).Count >= 10)
        {
            if (new List<HeroObject>(GameData.heros).FindAll(x => x.position > 0 && x.level < ToolManager.GetMaxLevel()).Count > 0)
            {
                isShow = true;
                NewBox.transform.FindChild("newText").GetComponent<UISprite>().spriteName = "NewUI_v001_GK_kcg";
            }
        }
        NewBox.SetActive(isShow);
    }

	public void ToShanZhuang ()
	{
		// Without building 6 open, message 100012 is shown and no request is sent.
		if (GameData.role.isOpenBuild("6") == false)
        {
            GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
            return;
        }
        EEJson temp = EEJsonCreator.createJson();
        temp.setValue("c", 200003);
        GameData.HideIdtPanel();
        LoadDataBase.loadDataBase.SendData(new ToShanZhuangInfo(temp));

	}

	public void DJSC ()
	{
		ToolManager.OpenPrefabUI (BtnType.shopping);
	}
	public void RenWu()
	{
		ToolManager.OpenPrefabUI (BtnType.JoinFight);
	}

	public void ShowMenPaiInfo()
	{
		RoleManager.Show();
	}

	public void addMoney(){
		GameData.ShowMsgPanel(GameData.MsgData ["100204"], "1|0");
	}
	public void addPoint(){
		ToolManager.OpenPrefabUI (BtnType.pay);
	}
}
