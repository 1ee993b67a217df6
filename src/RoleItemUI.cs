/*
 * Shows the player's portrait, name, stamina, a second gauge, experience, VIP digits and four
 * currencies in the top-left bar, all read from GameData.role in show. setEnum picks the scene
 * button's mode and icon. GoScene then calls the screen stored in RoleItemSystem.obj, and that
 * screen must match the mode. The buy buttons are blocked until building 5 is open and while the
 * current censorship set has isJX true.
 */
using UnityEngine;

public class RoleItemUI : MonoBehaviour
{
	public enum ShowButton
	{
		None,
		ShanZhuang_GuanKa,
		ShiJie_ShanZhuang,
		GuanKa_ShanZhuang
		
	}
	
	public UITexture icon;
	public UISprite[] pmgressBar;
	public UISprite[] vipSprite;
	public UISprite butSprite;
	public UILabel[] labText;
	//档次
	public LevelImgManager levelImg;
	public ShowButton showBut = ShowButton.None;
	public GameObject mPPBtn;
	// Use this for initialization
	void Start ()
	{
		this.mPPBtn.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{



    }

	public void show ()
	{
        icon.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(GameData.role.resName).iconName);
        labText[0].text = GameData.role.name;
        labText[4].text = ChangeNo(GameData.role.yb);
        labText[5].text = ChangeNo(GameData.role.gd);
        labText[6].text = ChangeNo(GameData.role.qhs);
        labText[7].text = ChangeNo(GameData.role.xw);
        
        levelImg.show(GameData.role.lv);
      

		// All three VIP sprites turn on when vip is positive. Only the first two are then filled
		// from the entries GameData.GetNumber returns, and the second is hidden when there is only
		// one entry.
		vipSprite [0].gameObject.SetActive (GameData.role.vip > 0);
		vipSprite [1].gameObject.SetActive (GameData.role.vip > 0);
		vipSprite [2].gameObject.SetActive (GameData.role.vip > 0);
		if (GameData.role.vip > 0) {
			string[] temp = GameData.GetNumber(GameData.role.vip);
			for (int i = 0; i < 2; i ++) {
				if (i < temp.Length) {
					vipSprite[i].gameObject.SetActive(true);
					vipSprite[i].spriteName = string.Format("sVip{0}", temp[i]);
				}
				else {
					vipSprite[i].gameObject.SetActive(false);
				}
			}
		}

		labText [1].text = string.Format ("{0}/{1}", GameData.role.tl, GameData.role.tlsx);
		
		labText [2].text = string.Format ("{0}/{1}", GameData.role.jl, GameData.role.jlsx);
		
		// The percentage is truncated: exp 250 of fexp 1000 shows "25%", and 999 of 1000 shows
		// "99%".
		labText [3].text = (((int)(GameData.role.exp * 1f / GameData.role.fexp * 1f * 100f)).ToString () + "%");
		
		pmgressBar [0].fillAmount = GameData.role.tl * 1f / (GameData.role.tlsx * 1f);
		
		pmgressBar [1].fillAmount = GameData.role.jl * 1f / (GameData.role.jlsx * 1f);
		
		pmgressBar [2].fillAmount = GameData.role.exp * 1f / (GameData.role.fexp * 1f);
		
	}

    /// <summary>
    /// Same truncation as on the home screen: 123456 becomes "12万" and 1234567890 becomes "12亿".
    /// </summary>
    public string ChangeNo(int how)
    {
        string str = how.ToString();

		if (str.Length >= 9)
		{
			str = str.Substring(0, str.Length - 8);
			str += "亿";
		}
		else if (str.Length >= 5)
		{
			str = str.Substring(0, str.Length - 4);
			str += "万";
		}
		return str;
    }
	//屏峰内部点击前往事件
	public void GoScene ()
	{
		// Each mode assumes a different screen type in obj: the gate screen, MainUI or WrolMainUI.
		// That screen's Start or setup must have registered itself before the button is pressed.
		switch (showBut) {
		case ShowButton.GuanKa_ShanZhuang:
			(RoleItemSystem.getInstance().obj as GuanKaUIInfo).enterShanZhuang();
			break;
		case ShowButton.ShanZhuang_GuanKa:
			
            (RoleItemSystem.getInstance().obj as MainUI).setEnterGate();
            break;
		case ShowButton.ShiJie_ShanZhuang:
			(RoleItemSystem.getInstance().obj as WrolMainUI).ToShanZhuang();
			break;
		default:
			break;
		}
	}
	public void addPoint(){

        // Unlike addMoney, this checks the building before the censorship flag; either one blocks
        // the pay panel.
        if (GameData.role.isOpenBuild("5") == false)
		{
			return;
		}
        if (CensorshipSet.censorshipSet != null && CensorshipSet.censorshipSet.isJX == true)
        {
            return;
        }
        ToolManager.OpenPrefabUI(BtnType.pay);

	}

	public void addMoney(){
        
        if (CensorshipSet.censorshipSet != null && CensorshipSet.censorshipSet.isJX == true)
        {
            return;
        }
        if (GameData.role.isOpenBuild("5") == false)
		{
			return;
		}
        GameData.ShowMsgPanel(GameData.MsgData ["100204"], "1|0");
	}

	public void ShowMenPaiInfo()
	{
		if (GameData.role.isOpenBuild("5") == false)
		{
			return;
		}
		RoleManager.Show();
	}

	public void setEnum (string str)
	{
        // An unknown string leaves the current mode and icon unchanged. Both "guanqia" and
        // "shijie" use the same icon.
        switch (str)
		{
        case ("shanzhuang"):
			showBut = ShowButton.ShanZhuang_GuanKa;
			butSprite.spriteName = "NewUI_v001_zjm_wl";
			break;
        case ("guanqia"):
			showBut = ShowButton.GuanKa_ShanZhuang;
			butSprite.spriteName = "NewUI_v001_Ckn_sz";
			break;
        case ("shijie"):
			showBut = ShowButton.ShiJie_ShanZhuang;
			butSprite.spriteName = "NewUI_v001_Ckn_sz";
			break;
		default:
			break;
		}
	}

    public void onPPBtn()
    {
        SDKInterface.getInstance().showUserCenter();
    }
}
