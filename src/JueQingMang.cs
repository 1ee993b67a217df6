/*
 * Runs the two-sided story dialogue panel. Show puts a PlotItem's line, speaker name and portrait
 * on the left (loc 0) or right (loc 1), flies that side in or brings it forward, and sends the
 * other side back. It then advances GameData.currPlotItem. Onclick1 either shows that next item or
 * closes the panel and hands off to a scene change, an Idt panel and GameData.handler. The
 * FlyState overrides refill the text when a FlyUI lands or finishes fading in. hideType decides
 * whether closing hides or destroys the object.
 */
using UnityEngine;

public class JueQingMang : FlyState {
	
	public UILabel leftLabel;
	public UILabel rightLabel;
	
	public FlyUI left;
	public FlyUI right;
	
	public UITexture leftTexture;
	public UITexture rightTextrue;
	
	public UILabel leftNpcName;
	public UILabel rightNpcName;
	
	private int count;

	//标记左右
	public int wz;
	
	private PlotItem _plot;
	
	
	//战胜瞬间
	public GateResultVO vo;
	public GameObject say;
	public UISprite goodsIcon;
	public UILabel  goodsName;
	public UILabel moeny;
	public UILabel exp;
	public UILabel qhs;
	public UILabel sMoeny;
	public UILabel sExp;
	public UILabel sQhs;
	
	public AudioClip flySound;

	public bool jg;

	private bool isInitFly = false;
	private bool hideType = false;
	
	private bool OnClick = true;
	
	
	// Use this for initialization
	void Start () {
		isInitFly = false;
		Invoke("SetLcaol", 0.1f);
	}
	
	
	public void SetLcaol() {
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	
	public override void Fun (FlyUI fly) {
		if(fly.wz == 0) {
			
			// Content containing {0} gets the player's name substituted. A panel with wz 0 (after
			// LeftFly) fills the right side, and wz 1 fills the left.
			if(this._plot.content.IndexOf("{0}") >= 0) this.rightLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.rightLabel.text = this._plot.content;
			
			
			this.rightNpcName.text = this._plot.name;
			
		}
		else if(fly.wz == 1) {
			
			if(this._plot.content.IndexOf("{0}") >= 0) this.leftLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.leftLabel.text = this._plot.content;
			

			this.leftNpcName.text = this._plot.name;
			
		}
		
		this.OnClick = true;
		
		
	}
	
	public override void Visible (FlyUI fly) {
		
		this.OnClick = true;
		
		if(fly.wz == 0) {
			
			
			if(this._plot.content.IndexOf("{0}") >= 0) this.rightLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.rightLabel.text = this._plot.content;
			
			
			this.rightNpcName.text = this._plot.name;
			
		}
		else if(fly.wz == 1) {
			
			
			if(this._plot.content.IndexOf("{0}") >= 0) this.leftLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.leftLabel.text = this._plot.content;
			
			
			this.leftNpcName.text = this._plot.name;
			
			
			
		}
		
		
		
	}
	
	public override void Invisible (FlyUI fly)
	{
		this.OnClick = true;
		
	}
	
	
	
	
	public void Onclick1() {
		// Only items past step 1 continue the dialogue. An item at step 1, such as the start of a
		// chained plot reached through nextId, closes the panel instead.
		if (GameData.currPlotItem!=null && GameData.currPlotItem.stepId>1)
		{
			Show(GameData.currPlotItem, hideType, isInitFly);
		}
		else
		{
			HideOrDestroy();
			if (_plot.toSecenName!=null && _plot.toSecenName.Length>0)
			{
				NavLoading.NavToScene(_plot.toSecenName, false);
			}
			else if (GameData.currIdtItem!=null && GameData.currIdtItem.id!=5)
			{
				// The Idt panel opens unless id is 5 or the item is step 1 of id 1, 2, 3, 4, 6, 7
				// or 8. For example, id 1 step 2 opens it, id 1 step 1 does not, and id 9 step 1
				// does.
				if (GameData.currIdtItem.id!=1 ||
				    GameData.currIdtItem.stepId!=1)
				{
					if (GameData.currIdtItem.id!=2 ||
					    GameData.currIdtItem.stepId!=1)
					{
						if (GameData.currIdtItem.id!=3 ||
						    GameData.currIdtItem.stepId!=1)
						{
							if (GameData.currIdtItem.id!=4 ||
							    GameData.currIdtItem.stepId!=1)
							{
								if (GameData.currIdtItem.id!=6 ||
								    GameData.currIdtItem.stepId!=1)
								{
									if (GameData.currIdtItem.id!=7 ||
									    GameData.currIdtItem.stepId!=1)
									{
										if (GameData.currIdtItem.id!=8 ||
										    GameData.currIdtItem.stepId!=1)
										{
										GameData.ShowIdtPanel( GameData.currIdtItem.id,GameData.currIdtItem.stepId);
										}
									}
								}
							}
						}
					}
				}
			}
			// Runs after closing, whichever follow-up above ran.
			if (GameData.handler!=null) GameData.handler.Invoke(null, null);
		}
	}
	
	public void Show(PlotItem plot, bool hideType, bool isInit)
	{
		_plot = plot;
		this.hideType = hideType;
		this.isInitFly = isInit;
		// Resets both sides only when the panel is reused (hideType) and the caller asks for a
		// fresh fly-in.
		if (hideType && isInit)
		{
			InitFly();
		}
		this.gameObject.SetActive(true);
		// A null plot still activates the panel but shows nothing and leaves currPlotItem
		// unchanged.
		if (plot==null)
		{
			return;
		}
		Debug.Log("plot.loc:"+plot.loc);
		if (plot.loc==0)
		{
			if(this._plot.content.IndexOf("{0}") >= 0) this.leftLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.leftLabel.text = this._plot.content;
			
			
			this.leftNpcName.text = this._plot.name;
			// iconType 2 uses the plot's own icon, and 1 uses the banshenIcon of the player's
			// resource entry. Other values keep the previous texture.
			if (plot.iconType==2)
			{
				leftTexture.aynascMainTexture = IconManager.getRoleImg(plot.icon);
			}
			else if (plot.iconType==1)
			{
				leftTexture.aynascMainTexture = IconManager.getRoleImg( ClientResData.getClientRes(GameData.role.resName).banshenIcon );
			}
			leftTexture.MakePixelPerfect();
			GameSound.sPlaySound(flySound, 2);
			// On first appearance the fly-in plays. Once isFly is set, later lines replay
			// TalkLeftBackToFront from its start to bring the side forward.
			if(!left.isFly) {
				left.gameObject.SetActive(true);
				left.gameObject.animation["FlyInAnimate"	].speed = 2.5f;
				left.gameObject.animation.Play("FlyInAnimate");

				left.isFly = true;
			}
			else {
				left.animation.Rewind("TalkLeftBackToFront");
				left.animation["TalkLeftBackToFront"].speed = 2.5f;
				left.animation["TalkLeftBackToFront"].normalizedTime = 0;
				left.gameObject.animation.Play("TalkLeftBackToFront");
			}
			
			
			// Starting TalkRightBackToFront at normalizedTime 1 with speed -2.5 plays it
			// backwards, sending the silent right side back.
			if(right.isFly) {
				//弹出状态切换
				right.animation.Rewind("TalkRightBackToFront");
				right.animation["TalkRightBackToFront"].normalizedTime = 1.0f;
				right.animation["TalkRightBackToFront"].speed = -2.5f;
				
				right.gameObject.animation.Play("TalkRightBackToFront");
			}
		}
		else if (plot.loc==1)
		{
			if(this._plot.content.IndexOf("{0}") >= 0) this.rightLabel.text = string.Format(this._plot.content, GameData.role.name);
			else this.rightLabel.text = this._plot.content;
			
			this.rightNpcName.text = this._plot.name;
			if (plot.iconType==2)
			{
				rightTextrue.aynascMainTexture = IconManager.getRoleImg(plot.icon);
			}
			else if (plot.iconType==1)
			{
				rightTextrue.aynascMainTexture = IconManager.getRoleImg( ClientResData.getClientRes(GameData.role.resName).banshenIcon );
			}
			rightTextrue.MakePixelPerfect();
			GameSound.sPlaySound(flySound, 1);
			if(!right.isFly) {
				
				right.gameObject.SetActive(true);
				right.gameObject.animation["FlyInRightAnimate"	].speed = 2.5f;
				right.gameObject.animation.Play("FlyInRightAnimate");
				right.isFly = true;
			}
			else {
				right.animation.Rewind("TalkRightBackToFront");
				right.animation["TalkRightBackToFront"].speed = 2.5f;
				right.animation["TalkRightBackToFront"].normalizedTime = 0;
				right.gameObject.animation.Play("TalkRightBackToFront");
			}

			if(left.isFly) {
				//弹出状态切换
				left.animation.Rewind("TalkLeftBackToFront");
				left.animation["TalkLeftBackToFront"].normalizedTime = 1.0f;
				left.animation["TalkLeftBackToFront"].speed = -2.5f;
				left.gameObject.animation.Play("TalkLeftBackToFront");
			}
		}
		
		// For example, plot id 3 at step 2 of 4 moves to PlotItems[3][3]. At step 4 of 4 with
		// nextId 7 it moves to PlotItems[7][1]. With no nextId it becomes null, so the next click
		// closes the panel.
		if (plot.stepId<plot.maxStepId)
		{
			GameData.currPlotItem = GameData.PlotItems[plot.id][plot.stepId+1];
		}
		else if (plot.nextId>0)
		{
			GameData.currPlotItem = GameData.PlotItems[plot.nextId][1];
		}
		else
		{
			GameData.currPlotItem = null;
		}
	}

	public void HideOrDestroy()
	{
		// With hideType true the object stays for reuse. Otherwise GameData.PlotPanel is cleared
		// along with the destroy.
		if (hideType)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			GameData.PlotPanel = null;
			GameObject.Destroy(this.gameObject);
		}
	}
		
	public void InitFly() {

		Debug.Log("load InitFly");
		isInitFly = false;

		// Hiding both sides and clearing isFly makes the next Show use the fly-in animations.
		left.gameObject.SetActive(false);
		left.isFly = false;
		
		right.gameObject.SetActive(false);
		right.isFly = false;

		jg = false;

	}


	/// <summary>
	/// Brings the right panel in by flying it left or, if it is already shown, restores its scale
	/// and brightness. Meanwhile the left panel shrinks and dims.
	/// </summary>
	public void GetJG() {
		
		if(right.isFly == false) {
			right.LeftFly();
		}
		else {
		

				right.RestAlpha();
		}
		left.StarScale();
		

	}

	public void Test() {
		left.RigthFly();
		left.StarScale();
	}
	
	
	
	/**************
	 get data
	 ***********/
	
	public HeroObject GetHero(int index)
	{
		HeroObject tmp = null;
		// These getters look up GameData tables by key and cast the entry without checks.
		tmp = (HeroObject)GameData.heroData2[index];
		return tmp;
	}
	
	public Goods GetGoods(string id)
	{
		Goods tmp = null;
		tmp = (Goods) GameData.allGoods[id];
		return tmp;
	}
	
	public Censorship GetCens(int id)
	{
		Censorship tmp = null;
		tmp = (Censorship)GameData.guanKaZiYuan[id];
		return tmp;
	}
	
}
