/*
 * Renders one hero portrait cell, used in a battlefield layout (inBattlefield) or in a scrolling
 * roster. Show sets the icon, level, name, type sprites and position badge, and hides them when
 * there is no hero. Dragging moves a shared floating copy, heroData.HeroItem. Dropping onto a cell
 * changes hero positions through heroData.SendPosition, and releasing the press hides the copy and
 * re-enables roster scrolling. A non-null TGCKPro disables drag, drop and press.
 */
using UnityEngine;
using System.Linq;

public class HeroIconItem : SlidePackItemBase,ITipsBase {

		public UITexture heroIcon;
		public UISprite heroState;
		public UISprite heroStateBG;
		public UISprite heroType;
		public UISprite heroAttType;
		public	GameObject type;
		public UILabel heroLevel;
		public UILabel heroName;
		public bool inPanel;
		public UIDraggablePanel dragPanel;
		private bool isMove;
		public HeroObject heroObj;
		public ShowHeroData heroData;
		public bool inBattlefield;
		public int wz;
		public bool isShow=false;
		public GameObject seleteGame;
		public GameObject lvBack;
		public	GameObject lockImg;
		public GameObject addImg;
		public GameObject photoFrame;
		public  GameObject TGCKPro = null;
	    public UILabel labLock;
		public UISprite background;
		public LevelImgManager levelImg;
		private bool isEnabled;
		/// <summary>
		/// Hides the selection marker, if one is assigned.
		/// </summary>
		public void cloes(){
		if (seleteGame != null) {
			seleteGame.SetActive(false);
		}
		}
	// Use this for initialization
	void Start () {
		Show(heroObj);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void ShowSlidePackItem (object item)
	{
	base.ShowSlidePackItem (item);
		Show(item as HeroObject);
	}
	
	/// <summary>
	/// levelImg is used without a null check, so it must be assigned; the other widgets are
	/// optional.
	/// </summary>
	public void Show(HeroObject hero)
	{
		if (heroLevel != null) {
			heroLevel.text = string.Empty;
		}
		levelImg.active = false;
		if(background!=null)
		{
			background.gameObject.SetActive(hero!=null);
		}
		heroObj=hero;
		if(type!=null)
		{
			type.SetActive (hero != null);
		}
		if(photoFrame!=null)
		{
			photoFrame.SetActive(hero!=null);
		}
		if(heroState!=null&&hero!=null)
		{
			// A position of 0 means the hero is not placed and the badge is hidden. Positions 1–6
			// each pick a sprite, and any other value leaves the badge visible with its previous
			// sprite.
			if(hero.position==0)
			{
			heroState.gameObject.SetActive(false);
				if(heroStateBG!=null)
				{
				heroStateBG.gameObject.SetActive(false);

				}
			}
			else
			{
			heroState.gameObject.SetActive(true);
				if(heroStateBG!=null)
				{
				heroStateBG.gameObject.SetActive(true);

				}
		switch(hero.position)
				{
				case 1:
					heroState.spriteName="NewUI_v001_ShowHero_QianShang1";
					break;
				case 2:
					heroState.spriteName="NewUI_v001_ShowHero_QianXia1";
					break;
				case 3:
					heroState.spriteName="NewUI_v001_ShowHero_ZhongShang1";
					break;
				case 4:
					heroState.spriteName="NewUI_v001_ShowHero_ZhongXia1";
					break;
				case 5:
					heroState.spriteName="NewUI_v001_ShowHero_HouShang1";
					break;
				case 6:
				heroState.spriteName="NewUI_v001_ShowHero_HouXia1";
				break;
				default:
					break;
				}
			}
		}
		if (hero != null) {
			if(addImg!=null)
			{
				addImg.SetActive(false);
			}
		if(heroIcon!=null)
		{
		heroIcon.gameObject.SetActive(true);
				Debug.Log(hero.name);
				Debug.Log(hero.iconPath);
			// Uses the hero's own modeId when present; otherwise it uses the modeId from the base
			// data found by baseId.
			if (hero.modeId!= null ) {
				heroIcon.aynascMainTexture=IconManager.getHeadIcon(ClientResData.getClientRes (hero.modeId).iconName);
									} else {
				heroIcon.aynascMainTexture=IconManager.getHeadIcon(ClientResData.getClientRes (GameData.GetHeroData (hero.baseId).modeId).iconName);
									}

		}
		    levelImg.active = true;
			// With level 30 and specialLv 2, levelImg shows 32 and the label reads "30+2". With
			// specialLv 0 the label reads just "30".
			levelImg.show(hero.level+hero.specialLv);
		if(heroLevel!=null)
		{
			heroLevel.gameObject.SetActive(true);
			lvBack.SetActive (true);
			heroLevel.text = string.Format ("{0}{1}", hero.level,hero.specialLv>0?"+"+hero.specialLv.ToString():string.Empty);
		}
		if(heroName!=null)
		{
				heroName.gameObject.SetActive(true);
				heroName.text = hero.name;
		}
		if(type!=null)
		{
			string[] temp = HeroObject.GetAttTypeAndType (hero);
				if(heroType!=null)
				{
				heroType.gameObject.SetActive(true);
				heroType.spriteName = temp [0];	
				}

				if(heroAttType!=null)
				{
				heroAttType.gameObject.SetActive(true);
		heroAttType.spriteName = temp [1];
				}
		}
		if (background != null) {
				background.spriteName =ToolManager.GetHeroBackground( hero.qual);
		}
		} else {
		levelImg.active = false;
				if(heroIcon!=null)
				{
				heroIcon.gameObject.SetActive(false);
				}
				if(heroLevel!=null)
				{
				heroLevel.gameObject.SetActive(false);
				}
				if(heroName!=null)
				{
				heroName.gameObject.SetActive(false);
				}
				if(background!=null)
				{
					background.spriteName ="NewUI_v001_B";
				}
		}

	}

	void OnDrag (Vector2 delta)
	{
	
		if(TGCKPro != null)
		{
			return;
		}
		if(heroObj==null)
		{
			return;
		}
		// On the first drag event the floating copy is parented next to this cell so its
		// localPosition can copy this cell's. It is then moved under heroData, and Unity's parent
		// setter keeps its world position.
		if (inBattlefield) {
						if (!isMove) {
								isMove = true;
								isEnabled=true;
								heroData.HeroItem.transform.parent=gameObject.transform.parent;
								heroData.HeroItem.gameObject.SetActive (true);
								heroData.HeroItem.GetComponent<HeroIconItem> ().Show (heroObj);
								Vector3 vec = gameObject.transform.localPosition;
								heroData.HeroItem.transform.localPosition = vec;
								heroData.HeroItem.transform.parent=heroData.gameObject.transform;
				TipsBase.LockTips();
				Debug.Log(heroData.HeroItem.GetComponent<HeroIconItem>().isEnabled);
						} else {
				heroData.HeroItem.transform.localPosition+=(Vector3)delta;
						}
				} else {
						if (!isMove) {
								isMove = true;
								// The first delta decides the gesture: movement counts as
								// horizontal only when |x| is over four times |y|. For example,
								// (10,2) scrolls the roster because 10 > 8, while (10,3) drags the
								// hero out because 10 < 12.
								isEnabled = Mathf.Abs (delta.x) > Mathf.Abs (delta.y) * 4;//表示上下滑动时禁用横向滑动
								heroData.HerosPanle.GetComponent<UIDraggablePanel> ().enabled = isEnabled;
						}
						if (!isEnabled&&!heroData.HeroItem.gameObject.activeSelf) {
								heroData.HeroItem.transform.parent=gameObject.transform.parent;
								heroData.HeroItem.gameObject.SetActive (true);
								heroData.HeroItem.GetComponent<HeroIconItem> ().Show (heroObj);
								Vector3 vec = gameObject.transform.localPosition;
								heroData.HeroItem.transform.localPosition = vec;
								heroData.HeroItem.transform.parent=heroData.gameObject.transform;
				TipsBase.LockTips();
						} 
						if (!isEnabled) {
				heroData.HeroItem.transform.localPosition+=(Vector3)delta;
						}
				}
	}

	/// <summary>
	/// obje is the object that was dragged. The drop is ignored while the roster is scrolling or
	/// when this cell is locked.
	/// </summary>
	void OnDrop (GameObject obje)
	{
	if(TGCKPro != null)
	{
			return;
	}
	if(isEnabled || (lockImg != null && lockImg.activeSelf))
	{
			return;
	}
		HeroIconItem hii = obje.GetComponent<HeroIconItem> ();
		GameData.baseZdl = GameData.GetRoleZDL ();	
		if (hii != null) {
						if (!hii.inBattlefield && !inBattlefield) {
								return;
						}
						// Dropping onto a battlefield cell: this cell's hero is set to position 0,
						// and the dragged hero is sent with position wz. Its local position is
						// then restored to its previous value.
						if (inBattlefield) {
								if (heroObj != null) {
										heroObj.position = 0;

								}
								if (hii.heroObj != null) {
										int currwz = hii.heroObj.position;
										hii.heroObj.position = wz;
				                              heroData.SendPosition(hii.heroObj);

				                                     hii.heroObj.position = currwz;
								}

							GameData.HideIdtPanel ();
							GameData.ShowIdtPanel (3,5);

								Debug.Log ("上");
						} else {
								Debug.Log ("下");
								if(hii.heroObj==null)
								{
									return;
								}
							// Removing the last placed hero from the battlefield is refused and
							// message 120105 is shown instead.
							if(GameData.heros.ToList().FindAll(x=>x.position > 0).Count<=1)
							{
								GameData.ShowMsgPanel(GameData.MsgData["120105"],string.Empty);
								return;
							}
								hii.heroObj.position = 0;
								heroData.SendPosition(hii.heroObj);

						}
				if(hii.seleteGame!=null)
				{
					hii.seleteGame.SetActive(false);
				}
				}
	}

	void OnEnable()
	{
	
	}

	void OnDisable()
	{
		
	}

	void OnPress (bool press)
	{
		if(TGCKPro != null)
		{
			return;
		}
		// Releasing ends any drag, hides the floating copy and turns roster scrolling back on.
		if (!press) {
			isMove=false;
						isEnabled = false;
						heroData.HeroItem.gameObject.SetActive (false);
						heroData.HerosPanle.GetComponent<UIDraggablePanel> ().enabled = true;
		TipsBase.isRun=true;
				} else {
						if (heroObj != null) {
								heroData.SetHeroData(heroObj);
				heroData.currHeroItem=this;
						}
					if(heroData!=null)
					{
						// Labels 2 and 3 show only for an empty cell that is not locked.
						heroData.heroLab[2].gameObject.SetActive(heroObj==null&&(lockImg==null||!lockImg.activeSelf));
						heroData.heroLab[3].gameObject.SetActive(heroObj==null&&(lockImg==null||!lockImg.activeSelf));
					}
				}
	}

	public void ShowTips (Vector3 vec, GameObject panel)
	{
		TipsBase.ShowTips (heroObj,vec,panel);
	}
}
