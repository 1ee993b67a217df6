/*
 * Drives the main stage screen and the aftermath of a battle. Start configures the follow camera
 * from the scene's comma-separated camera state, gives the return buttons to the scene animation
 * and switches systems over. When a battle has just ended, Start reads the result from
 * GameData.warJson and parses any upgrade block into the static voUp. Update redraws through show
 * whenever the static needUpdateUI flag is raised, and show sets button visibility from
 * open-building checks and writes stage progress. ShowUpdate then either plays the level-up view
 * and continues in UpToast, or goes straight to noUpToast; both paths end in setGetItem and show
 * the main UI again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using SimpleJSON;
public class GuanKaUIInfo : MonoBehaviour {

	private Role role;
	public UILabel2 guanQiaName;
	public UISprite GKJingdu;
	public UILabel2 labJingdu;
    public CensorshipSet mange;
	public GameObject mainUI;
    public GameObject tongGuanItem;
    public static BoxCO box;
	public GuanKaItem tgItem;
	public GameObject[] button;
    public static bool needUpdateUI = false;
	public GameObject qianjingButton;
	public GameObject jixuButton;
	public GameObject returnButton_Enable;
	public GameObject returnButton_Disable;
    public GuankaShowItem mShowItemUI;
    public static RoleUpgradeVO voUp = null;
    // Use this for initialization
    void Start () {
        // Runs only when disk resources are off and the scene has a camera state. The string needs
        // at least three comma-separated numbers, for example "8,4,30" gives distance 8, height 4
        // and angle 30, and the third must be an integer or int.Parse throws.
        if (!ResManager.sIsUseDiskResources
            && !string.IsNullOrEmpty(SceneManager.curScene.cameraState))
        {
            SmoothFollow camFollow = GameObject.FindObjectOfType(typeof(SmoothFollow)) as SmoothFollow;
            if (camFollow)
            {
                string[] camState = SceneManager.curScene.cameraState.Split(',');
                camFollow.distance = float.Parse(camState[0]);
                camFollow.height = float.Parse(camState[1]);
                camFollow.followAngle = int.Parse(camState[2]);
            }
        }

	    SceneAnimationController sceneAni = GameObject.FindObjectOfType(typeof(SceneAnimationController)) as SceneAnimationController;
		if(sceneAni)
		{
			sceneAni.mEnableUIObj = this.returnButton_Enable;
			sceneAni.mDisableUIObj = this.returnButton_Disable;
			sceneAni.disableButtons();
		}

        // The stage chooser is closed and its resources freed before the role item bar is opened
        // and bound to this screen.
        StageChooseSystem.getInstance().close(false);
        StageChooseSystem.getInstance().shutdownResource();

        RoleItemSystem.getInstance().open();
		RoleItemSystem.getInstance().obj = this;
        RoleItemSystem.getInstance().setShowBut = "guanqia";

        QuickLoadSystem quickSystem = QuickLoadSystem.getInstance();
        if (quickSystem)
        {
            quickSystem.endLoad();
        }
        // Runs only right after a battle. Result 1 clears isAttack and sets win, while result 2
        // leaves isAttack for ShowUpdate to clear. Both results set mange.isShowSay.
        if (CensorshipSet.isAttack)
        {
            int result = GameData.warJson.getInt("result");

            GameData.HideFightRewardInfo(mainUI);
            if (GameData.nowAceVO != null && GameData.nowAceVO.actId == 111001)
            {
                BtnCountdown.DestroyBtn();
            }


            float temp = 1;
            if (result == 1)
            {
                CensorshipSet.isAttack = false;
                if (GameData.nowGateVO.Length > 0)
                {
                    temp = (GameData.nowGateVO[0].sort * 1f - 1) / (GameData.nowAceVO.gateNum * 1f);
                }
                CensorshipSet.win = true;

				mange.isShowSay = true;


                EEJson j;
                // voUp is reset to null before parsing, so a battle without an upgrade block
                // cannot reuse the previous upgrade. It is parsed only when a gateResult block
                // exists.
                if(GameData.warJson != null && GameData.warJson.getValue("gateResult", out j))
                {
                    GateResultVO restltVO = new GateResultVO();
                    restltVO.fromJson(j);

                    voUp = null;
                    EEJson upgradeJson =  GameData.warJson.getJson("upgrade");

                    if (null != upgradeJson)
                    {
                        voUp = new RoleUpgradeVO();
                        voUp.fromJson(upgradeJson);
                    }
                    Censorship oldCensor = CensorshipSet.beforCensordhip;
                }


            }
            else if (result == 2)
            {
				if (GameData.nowGateVO.Length > 0)
                {
                    temp = (GameData.nowGateVO[0].sort * 1f - 1) / (GameData.nowAceVO.gateNum * 1f);
                }
                mange.isShowSay = true;
            }

        }

        SZBuildingManager.CloseDownPanel();
        // Shares this screen's CensorshipSet with the item panel so that its isJX checks see the
        // same state.
        tgItem.mange = this.mange;
    }
	
	// Update is called once per frame
	void Update () {
        // The flag is static, so any code can request a redraw. It is cleared before show runs, so
        // a request raised during show waits for the next frame.
        if (needUpdateUI)
        {
            needUpdateUI = false;
            show();
        }
    }



	public void show()
	{


		// Buttons 0 to 3 follow isOpenBuild for building ids 2, 10, 5 and 6, in that order.
		if(!(bool)GameData.role.isOpenBuild("2")  )
		{
			button[0].SetActive(false);
		}
		else
		{
			button[0].SetActive(true);
			// The badge on button 0 shows when isMaxOwz is false or IsEquipment is true. Failing
			// both, it shows when at least 10 heroes have position 0 and some hero with a positive
			// position is below the maximum level.
			bool ishave = false;
			if(!GameData.role.isMaxOwz)
			{
				ishave = true;
			}
			if(ToolManager.IsEquipment())
			{
				ishave = true;
			}
			else if(new List<HeroObject>(GameData.heros).FindAll(x=>x.position == 0).Count >=10)
			{
				if(new List<HeroObject>(GameData.heros).FindAll(x=>x.position > 0 && x.level < ToolManager.GetMaxLevel()).Count > 0)
				{
					ishave = true;
				}
			}


			button[0].transform.FindChild("icon").gameObject.SetActive(ishave);
		}
		if(!(bool)GameData.role.isOpenBuild("10")  )
		{
			button[1].SetActive(false);
		}
		else
		{
			button[1].SetActive(true);
		}
		if(!(bool)GameData.role.isOpenBuild("5") )
		{
			button[2].SetActive(false);
		}
		else
		{
			button[2].SetActive(true);
		}
		if( (bool)GameData.role.isOpenBuild("6")  )
		{
			// Button 3's badge is refreshed only while building 6 is open.
			button[3].transform.FindChild("icon").gameObject.SetActive(TaskManager.GetTaskResultFinished(null));
		}
        button[3].SetActive((bool)GameData.role.isOpenBuild("6"));

        // Progress is sort - 1 out of gateNum, so sort 4 of 10 shows 3/10 and a fill of 0.3. With
        // no current gate, the previous stage's gateSort is used instead.
        if (GameData.nowGateVO.Length > 0)
        {
            this.labJingdu.text = string.Format("关卡进度：{0}/{1}", GameData.nowGateVO[0].sort - 1, GameData.nowAceVO.gateNum);
            GKJingdu.fillAmount = ((GameData.nowGateVO[0].sort*1f-1) / (GameData.nowAceVO.gateNum*1f));
        }
        else
		{
            this.labJingdu.text = string.Format("关卡进度：{0}/{1}", CensorshipSet.beforCensordhip.gateSort - 1, GameData.nowAceVO.gateNum);
			GKJingdu.fillAmount = ((CensorshipSet.beforCensordhip.gateSort*1f-1) / (GameData.nowAceVO.gateNum*1f));
		}

		tgItem.show();
		RoleItemSystem.getInstance().updata = true;
	}
	//重置xx
	public void Reset(Censorship temp)
	{
        show();
		if (temp != null)
		{
			guanQiaName.text = temp.aceVOName.ToString();
		}
	}

	public void GoBack()
    {
        mange.GoBack();
    }

    public void ZhiXing()
    {
        StageComplateView tcgCtrl = tongGuanItem.GetComponent<StageComplateView>();
        tcgCtrl.close();

        mange.ZhiXing();
    }

    /// <summary>
    /// Shortens a number by digit count. Nine or more digits drop the last 8 and append 亿; five to
    /// eight digits drop the last 4 and append 万. For example 123456789 gives "1亿" and 56789 gives
    /// "5万", truncated rather than rounded.
    /// </summary>
    public string ChangeNo(int how)
    {
        string numLength = how.ToString();
        if (numLength.Length >= 9)
        {
            numLength = numLength.Substring(0, numLength.Length - 8);
            numLength += "亿";
        }
        else if (numLength.Length >= 5)
        {
            numLength = numLength.Substring(0, numLength.Length - 4);
            numLength += "万";
        }
        return numLength;
    }

    /// <summary>
    /// Needs voUp set by Start from the "upgrade" block; if no upgrade was parsed, voUp is null and
    /// the no-level-up path runs.
    /// </summary>
    public void ShowUpdate()
    {

		GameData.CallMsgAnchor(2);
		GameData.CallMsgAnchor(3);
        CensorshipSet.isAttack = false;

        // Only voUp.result 1 counts as a level-up. isJX is set so the shortcut buttons stay
        // blocked until UpToast clears it.
        if (voUp != null && voUp.result == 1)
        {
            mange.isJX = true;
            ResultWinUpdateData resultWinUpdateData = new ResultWinUpdateData();
            resultWinUpdateData.headIcon = CensorshipSet.nowCensorship.bitmapPath + "/" + CensorshipSet.nowCensorship.bitmapName;
            resultWinUpdateData.upGradeVO = voUp;

            // UpToast is passed to showLvLUp to continue the flow.
            BattleResultSystem.getInstance().showLvLUp(resultWinUpdateData, UpToast);
        }
        else
        {
            noUpToast(null, null);
        }
    }

	/// <summary>
	/// Clears isJX and restores the main UI. With no plot item but a current idt item, it shuts the
	/// menu button when isOpen reports false. It then grants the box reward and refreshes the name
	/// label with level and name.
	/// </summary>
	public void UpToast()
	{
		mange.isJX = false;
		mange.mainUi.SetActive(true);
        if (GameData.currPlotItem == null && GameData.currIdtItem != null)
        {
            GuankaMainUiMenuButton id = this.GetComponentInChildren<GuankaMainUiMenuButton>();
            if (id != null)
            {
                if (!id.isOpen())
                {
                    id.shutDown();
                }
                if (GameData.IdtPanel != null)
                {
                }
            }
        }
        this.setGetItem();
		mange.roleName.GetComponent<SayHill>().SetText("LV" + GameData.role.lv + " " + GameData.role.name, false);
		CensorshipSet.win = false;
		GameData.ShowIdtPanel(1, 1);
		GameData.ShowIdtPanel(2, 1);
		GameData.ShowIdtPanel(3, 1);
	}
	/// <summary>
	/// Has an event-handler signature and is called with nulls from ShowUpdate. The idt panel swap
	/// needs a win, no plot item, a current idt item, a menu button child and a non-null IdtPanel.
	/// </summary>
	public void noUpToast(System.Object sender, System.EventArgs e)
	{
        if (CensorshipSet.win && GameData.currPlotItem == null && GameData.currIdtItem != null)
        {
            GuankaMainUiMenuButton id = this.GetComponentInChildren<GuankaMainUiMenuButton>();
            if (id != null && GameData.IdtPanel != null)
            {
                GameData.HideIdtPanel();
                GameData.ShowIdtPanel(2, 1);
                GameData.ShowIdtPanel(3, 1);
            }
        }
        this.setGetItem();
            CensorshipSet.win = false;
		mange.mainUi.SetActive(true);
	}
    /// <summary>
    /// Does nothing when box is null or empty. Otherwise it calls AddBoxCOContent and previews the
    /// first entry: type 1 shows goods[0], types 2 and 6 show heros[0], and any other type shows
    /// nothing.
    /// </summary>
    private void setGetItem()
    {
        if (box != null)
        {
            if (box.content.Count() <= 0)
            {
                return;
            }
            BoxCO.AddBoxCOContent(box);
            switch (box.type)
            {
                
                case 1:
                 mShowItemUI.show(box.goods[0]);
                break;
				case 2:
				case 6:
                mShowItemUI.show(box.heros[0]);
                break;
                default:
                break;
            }
        }
    }

    public void resetRole()
    {
    }

	/// <summary>
	/// Like the other shortcuts below, this returns early while mange.isJX is set during the
	/// level-up flow.
	/// </summary>
	public void enterShanZhuang()
	{
        if (mange.isJX)
        {
            return;
        }
        ToolManager.ToShanZhuang();
	}
	
	/// <summary>
	/// When building 2 is closed, message 100012 is shown instead of the UI; getShopping and
	/// getHero do the same for buildings 5 and 10.
	/// </summary>
	public void getRenWu()
	{
        if (!(bool)GameData.role.isOpenBuild("2"))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
            return;
        }
        if (mange.isJX)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.JoinFight);
	}
	
	public void getShopping()
	{
        if (!(bool)GameData.role.isOpenBuild("5"))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
            return;
        }
        if (mange.isJX)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.shopping);
	}

	public void getHero()
	{
        if (!(bool)GameData.role.isOpenBuild("10"))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100012"], "1|0");
            return;
        }
        if (mange.isJX)
        {
            return;
        }
		ToolManager.OpenPrefabUI(BtnType.activity);
    }

	public void getTask()
	{
        if (mange.isJX)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.task);
    }

	/// <summary>
	/// Both payment shortcuts need building 5 open and, unlike the others, do not check isJX.
	/// </summary>
	public void addMoney()
    {
        if (GameData.role.isOpenBuild("5"))
        {
            GameData.ShowMsgPanel(GameData.MsgData["100204"], "1|0");
        }
    }

	public void addPoint()
	{
        if (GameData.role.isOpenBuild("5"))
        {
            ToolManager.OpenPrefabUI(BtnType.pay);
        }
    }
}

/// <summary>
/// Upgrade data read from the battle result's upgrade block by JSON key. owz and ogf come back as
/// int arrays through ToolManager.GetIntArray. ShowUpdate treats result 1 as a level-up, and
/// fromJson returns true in every case.
/// </summary>
public class RoleUpgradeVO : EEJsonObjectInterface
{
    public string id;
    public int tl, jl, lv, wz, zd;
    public int ntl, njl, nlv, nwz, nzd;
    public int result;
    public int jy;
    public int jysx;
    public int yb;

    public int[] owz, ogf;

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("tl", out tl);
        json.getValue("jl", out jl);
        json.getValue("lv", out lv);
        json.getValue("wz", out wz);
        json.getValue("zd", out zd);
        json.getValue("ntl", out ntl);
        json.getValue("njl", out njl);
        json.getValue("nlv", out nlv);
        json.getValue("nwz", out nwz);
        json.getValue("nzd", out nzd);
        json.getValue("result", out result);
        json.getValue("jy", out jy);
        json.getValue("jysx", out jysx);
        json.getValue("yb", out yb);
        owz = ToolManager.GetIntArray(json, "owz");
        ogf = ToolManager.GetIntArray(json, "ogf");

        return true;
    }

}
