/*
 * Runs the 转生 panel: a grid of eligible heroes, with the selected hero shown at level 1 on the
 * left and the hero it turns into, if any, on the right. OnEnable and a successful 300014 reply
 * both call ReloadHero, which rebuilds the grid and selects the first hero. Selecting a slot sets
 * selectHero and calls RestIcon, which fills both sides, the cost and five material slots. Send
 * posts command 300013 for selectHero. One panel instance at a time is created and destroyed
 * through the static ShowZhuanShen and HideZhuanShen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhangSheng : ManagerBase
{

	public MainMange mainMange;
	public ZSGoods[] zsGoods;
	public HeroObject selectHero;
	public HeroObject zhuanShenHero;
	public UILabel gongLable;
	public UILabel fangLable;
	public UILabel shuLable;
	public UILabel hpLable;
	public UILabel nameLable;
	public UILabel lvLable;

	public UISprite backgroundStart;
	public int now = 0;
	public GameObject leftPoBoomt;
	public UISprite leftPo;
	public UISprite rigthPo;
	public GameObject rigthPoBoomt;

	public UILabel ZSG;
	public UILabel ZSF;
	public UILabel ZSS;
	public UILabel ZSX;
	public UILabel ZSMZ;
	public UILabel howMeny;
	public UITexture heroIcon;
	public UISprite backgroundEnd;

	public GameObject bkzs;

	public ZSItem[] itemList;
	public UILabel rigthLable;
	public List<HeroObject> showHero = new List<HeroObject>();

	public ReincarnationWin toast;

	public UISprite leftQul;

	public UISprite rightQul;

	public UISprite[] leftStars;

	public UITexture rightIcon;

	public UISprite[] rigthStars;

	public GameObject left;

	public GameObject right;

	public GameObject rightTS;

	public UISprite nextOk;

	public ZSItem seleteHero;

	public GameObject objwk;

	public GameObject heroTemp;

	private bool isClear = false;

	public UISprite leftHeroType,leftHeroAttType;

	public GameObject leftType;
	public UISprite rightHeroType,rightHeroAttType;

	public GameObject rightType;

	public UILabel2 zsCurrLv,zsNextLv;

	public GameObject[] rightPanel;

	public UILabel2 zsLv, zsLv1;

	public UILabel labGold;

	public UISprite[] heroQuel;

	public override void ClickItem (object obj)
	{
		base.ClickItem (obj);
		ZSItem item = obj as ZSItem;
		// Empty placeholder slots carry a null hero and are ignored.
		if (item.hero != null) {
			item.OnClick1 ();
			selectHero = item.hero;
			RestIcon ();
		}
	}

	void Start ()
	{
	}

	public void Cloes ()
	{
	}

	/// <summary>
	/// The left side is built from ToolManager.GetHero(selectHero, 1, specialLv), the hero at level
	/// 1 with the same special level. Its nextgold is the cost shown. selectHero must be set before
	/// this runs.
	/// </summary>
	public void RestIcon ()
	{
		labGold.text = GameData.role.gd.ToString ();
		zsLv.text = string.Format ("侠客{0}级", selectHero.maxlv);
		right.SetActive (true);
		HeroObject nextHero = ToolManager.GetHero (selectHero, 1, selectHero.specialLv);
		howMeny.text = nextHero.nextgold.ToString ();

		zsCurrLv.text = string.Format ("{0}级初始属性", 1);

		leftType.SetActive (selectHero != null);
		//头像上面的职业动画
		if (selectHero.position > 0) {
			leftPoBoomt.SetActive (true);
			leftPo.gameObject.SetActive (true);
			// Positions 1 to 6 each pick a sprite, and a position above 6 keeps the sprite last
			// set. A position of 0 or below takes the else branch and hides both objects.
			switch (selectHero.position) {
			case 1:
				leftPo.spriteName = "NewUI_v001_ShowHero_QianShang1";
				break;
			case 2:
				leftPo.spriteName = "NewUI_v001_ShowHero_QianXia1";
				break;
			case 3:
				leftPo.spriteName = "NewUI_v001_ShowHero_ZhongShang1";
				break;
			case 4:
				leftPo.spriteName = "NewUI_v001_ShowHero_ZhongXia1";
				break;
			case 5:
				leftPo.spriteName = "NewUI_v001_ShowHero_HouShang1";
				break;
			case 6:
				leftPo.spriteName = "NewUI_v001_ShowHero_HouXia1";
				break;
			}
		} else {
			leftPoBoomt.SetActive (false);
			leftPo.gameObject.SetActive (false);
		}
			
		string[] strs = HeroObject.GetAttTypeAndType (selectHero);
		if (leftHeroType != null) {
			leftHeroType.gameObject.SetActive(true);
			leftHeroType.spriteName = strs [0];
		}
		if (leftHeroAttType != null) {
			leftHeroAttType.gameObject.SetActive(true);
			leftHeroAttType.spriteName = strs [1];
		}
		zsGoods [0].SetData (nextHero.item1, nextHero.num1);
		zsGoods [1].SetData (nextHero.item2, nextHero.num2);
		zsGoods [2].SetData (nextHero.item3, nextHero.num3);
		zsGoods [3].SetData (nextHero.item4, nextHero.num4);
		zsGoods [4].SetData (nextHero.item5, nextHero.num5);

		HeroObject.SetLvStar (leftStars, nextHero.qual, true);

		gongLable.text = nextHero.att.ToString ();
		fangLable.text = nextHero.def.ToString ();
		shuLable.text = nextHero.speed.ToString ();
		hpLable.text = nextHero.hp.ToString ();
		// Example: specialLv 2 shows "Lv:1+2", and specialLv 0 shows "Lv:1".
		lvLable.text = string.Format ("Lv:{0}{1}", 1, (nextHero.specialLv > 0 ? "+" + nextHero.specialLv : string.Empty));

		heroQuel [0].spriteName = ToolManager.GetHeroBackground (selectHero.qual);
		//转生后
		if (GetHeroData (nextHero.nextHero) != null) {
			// GetHeroData returns null when nextHero is not a key of GameData.heroData2. That is
			// how a hero with no further form is detected; in that case the right side is hidden
			// and rightTS is shown.
			rightType.SetActive (GetHeroData (nextHero.nextHero) != null);
			string[] strs1 = HeroObject.GetAttTypeAndType (GetHeroData (nextHero.nextHero));
			if (rightHeroType != null) {
				rightHeroType.gameObject.SetActive(true);
				rightHeroType.spriteName = strs1 [0];
			}
			if (rightHeroAttType != null) {
				rightHeroAttType.gameObject.SetActive(true);
				rightHeroAttType.spriteName = strs1 [1];
			}
			if (selectHero.position > 0) {
				rigthPoBoomt.SetActive (true);
				rigthPo.gameObject.SetActive(true);
				switch (selectHero.position) {
				case 1:
					rigthPo.spriteName = "NewUI_v001_ShowHero_QianShang1";
					break;
				case 2:
					rigthPo.spriteName = "NewUI_v001_ShowHero_QianXia1";
					break;
				case 3:
					rigthPo.spriteName = "NewUI_v001_ShowHero_ZhongShang1";
					break;
				case 4:
					rigthPo.spriteName = "NewUI_v001_ShowHero_ZhongXia1";
					break;
				case 5:
					rigthPo.spriteName = "NewUI_v001_ShowHero_HouShang1";
					break;
				case 6:
					rigthPo.spriteName = "NewUI_v001_ShowHero_HouXia1";
					break;
				}
			} else {
				rigthPoBoomt.SetActive (false);
				rigthPo.gameObject.SetActive(false);
			}
			// The next form is also computed at level 1 and keeps the current hero's specialLv.
			zhuanShenHero = ToolManager.GetHero (GetHeroData (nextHero.nextHero), 1, selectHero.specialLv);
			zsNextLv.text = string.Format("{0}级初始属性", 1);
			ZSMZ.text = zhuanShenHero.name;
			ZSF.text = zhuanShenHero.def.ToString ();
			ZSG.text = zhuanShenHero.att.ToString ();
			ZSS.text = zhuanShenHero.speed.ToString ();
			ZSX.text = zhuanShenHero.hp.ToString ();
			rigthLable.text = string.Format ("Lv:{0}{1}", 1, (zhuanShenHero.specialLv > 0 ? "+" + zhuanShenHero.specialLv : string.Empty));
			HeroObject.SetLvStar (rigthStars, zhuanShenHero.qual, true);
			rightIcon.aynascMainTexture = IconManager
				.getHeadIcon (ClientResData.getClientRes (zhuanShenHero
					.modeId).iconName);
			heroQuel [1].spriteName = ToolManager.GetHeroBackground (zhuanShenHero.qual);
			rightTS.SetActive (false);
			zsLv.gameObject.SetActive(true);
			zsLv1.gameObject.SetActive(true);
		} else {
			right.SetActive (false);
			rightType.SetActive (false);
			rightTS.SetActive (true);
			zsLv.gameObject.SetActive(false);
			zsLv1.gameObject.SetActive(false);
		}
		HeroObject hero = GetHeroData (selectHero.baseId);
		heroIcon.aynascMainTexture = IconManager
				.getHeadIcon (ClientResData.getClientRes (nextHero.modeId).iconName);
		nameLable.text = selectHero.name;

	}

	void Update ()
	{
	}

	public void Send ()
	{
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 300013);
		json.setValue ("heroId", selectHero.id);
		LoadDataBase.loadDataBase.SendData (new ZhuanshengInfo(json,selectHero));
	}

	/// <summary>
	/// 客户端请求数据后，收到服务器端的回应，刷新面板。
	/// </summary>
	public override void UpDataPanel ()
	{
		base.UpDataPanel ();
	}

	public override void UpDataPanel (DataBase data)
	{
		base.UpDataPanel (data);
		int type = data.C;
		switch (type) {
		// Only a successful 300014 reply plays the effect and rebuilds the list. The gold label
		// below is refreshed for every reply.
		case 300014:
			if(data.IsResultTrue()){
				Rs();
			}
			break;
		default:
			break;
		}
		labGold.text = GameData.role.gd.ToString ();
	}
	//转生成功
	public void Rs(){
		EffectsManager.createEffect ("effect/effect/WX3D_tx/UI_zs", gameObject.transform,3.5f);
		ReloadHero ();
	}
	public void showMessage(){
		GameData.CallMsgAnchor (1);
	}

	public void OnClickIcon (Transform zs)
	{
		// Calls Close on the previously picked ZSItem before OnClick1 is called on the new one.
		if (seleteHero != null) {
			seleteHero.Close();
		}
		seleteHero = zs.GetComponent<ZSItem> ();
		selectHero = seleteHero.hero;
		seleteHero.OnClick1 ();
		RestIcon ();
	}

	/// <summary>
	/// 通过侠客id返回侠客信息
	/// </summary>
	/// <returns>The hero data.</returns>
	/// <param name="id">Identifier.</param>
	public HeroObject GetHeroData (int id)
	{
		HeroObject hero=null;
		// Returns null instead of throwing for an unknown id; RestIcon relies on this.
		if(GameData.heroData2.ContainsKey(id)){
			hero= GameData.heroData2[id];
		}
		return hero;
	}

	/// <summary>
	/// 通过ID获取技能对象
	/// </summary>
	/// <returns>The skill.</returns>
	/// <param name="id">Identifier.</param>
	public Skill getSkill (int id)
	{
		print ("id:" + id);
		// Indexes skillData directly, with no existence check.
		Skill skill = GameData.skillData [id];
		return skill;
	}

	public void ZhuanSheng ()
	{
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 300013);
		json.setValue ("heroId", selectHero.id);
		Debug.Log ("被注释掉的消息发送，未找到对应的按钮或者入口");
	}

	public void visible (bool show)
	{
		left.SetActive (show);
		right.SetActive (show);
	}

	public void InitData(){
	}

	void OnEnable ()
	{
		mainMange = GameData.mainMange;
		ReloadHero ();
		LoadDataBase.currPanelBase = this;
	}

	void OnDisable(){

	}

	public void ZSJG (EEJson json)
	{
		// Stores the combat power from before the change in GameData.baseZdl, ahead of ShowZDLMsg.
		GameData.baseZdl = GameData.GetRoleZDL();
		visible (false);
		toast.gameObject.SetActive (true);
		HeroObject heroInfo = new HeroObject ();
		EEJson json2 = null;
		// The toast shows a hero only when the reply carries a heroInfo object. Both sides stay
		// hidden until RestIcon below re-enables the right one.
		if (json.getValue ("heroInfo", out json2)) {
			heroInfo.fromJson (json2);
			toast.Show (heroInfo);
		} else {
			Debug.Log ("heroInfo is null");
		}
		//如果战斗力发送改变的请求给服务器
		GameData.ShowZDLMsg();
		RestIcon ();
	}

	public void ReloadHero ()
	{
		// Heroes with canImpart 0 are left out, and the rest are sorted by HeroObject's own
		// ordering.
		List<HeroObject> list = new List<HeroObject> (GameData.heros);
		list.RemoveAll (x => 
            x.canImpart==0
		);
		list.Sort ();
		int c1 = objwk.transform.GetChildCount ();
		for (int i = 0; i < c1; i++) {
			Destroy (objwk.transform.GetChild (i).gameObject);
		}
		// At least four slots are created; slots past the hero count get a null hero and act as
		// empty placeholders.
		int len = list.Count < 4 ? 4 : list.Count;
		for (int i = 0; i < len; i++) {
			GameObject goods = null;
			goods = Instantiate (heroTemp) as GameObject;
			goods.transform.parent = objwk.transform;
			goods.transform.localScale = Vector3.one;
			goods.transform.localPosition = new Vector3 (0,0, 0);
			// Names are zero-padded to three digits, 7 becoming "007" and 42 "042", so they sort
			// as strings in index order.
			goods.name = i.ToString ().Length < 3 ? (i.ToString ().Length < 2 ? "00" + i.ToString () : "0" + i.ToString ()) : i.ToString ();
			ZSItem item = goods.GetComponent<ZSItem> ();
			if (i < list.Count) {
				item.hero = list [i];
				item.manager = this;
			}  else {
				item.hero = null;
			}
			goods.SetActive (true);
		}

		// Repositioned now and again after 0.1 s, once the slots destroyed above are gone at the
		// end of the frame.
		SortHero ();
		Invoke ("SortHero", 0.1f);
		itemList = GetComponentsInChildren<ZSItem> ();
		// With at least one hero, the first becomes selectHero and its slot receives OnClick1.
		if (list.Count > 0) {
			HeroObject hero = list [0];
			selectHero = list[0];
			itemList [0].OnClick1 ();
			RestIcon ();
		}
	}

	public void SortHero ()
	{
		objwk.GetComponent<UIGrid> ().repositionNow = true;
	}

	public void Close ()
	{
		HideZhuanShen ();
	}

	public static GameObject zhuansheng;

	public static void ShowZhuanShen ()
	{
		// The first call loads the prefab from Resources and parents it under GameData.IdtParent;
		// later calls only reactivate the existing instance.
		if (zhuansheng == null) {
			GameObject temp = Resources.Load ("Tools/Panel(转生)") as GameObject;
			zhuansheng = Instantiate (temp) as GameObject;
			zhuansheng.transform.parent = GameData.IdtParent.transform;
			zhuansheng.transform.localScale = Vector3.one;
			zhuansheng.transform.localPosition = Vector3.zero;
		} else {
			zhuansheng.SetActive (true);
		}
	}

	public static void HideZhuanShen ()
	{
		// The static reference is cleared before Destroy, so the next ShowZhuanShen builds a new
		// instance.
		GameObject temp = zhuansheng;
		zhuansheng = null;
		Destroy (temp);
	}
}
