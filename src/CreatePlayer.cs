/*
 * Drives the new-player flow: three questions where each one picks a left (1) or right (2) image,
 * then choosing a hero in a 3D scene, then a hero detail panel, while also handling the server
 * replies for character creation. mObjects holds the stage roots, shown one at a time. mStepIndex
 * records the live stage (1 for hero choice, 2 for hero detail), so hero clicks from
 * CreatePlayerClick only count during choice. All camera moves share one TweenPosition on the
 * camera rig, and Invoke delays each panel switch until a hero animation finishes. startSelectHero
 * tears down a preceding battle UI and schedules SelectBegin; onWarUILoadOK hands the view over to
 * that battle.
 */
using System;
using UnityEngine;

public class CreatePlayer : ManagerBase
{
    /// <summary>
    /// Full-screen mask created by startSelectHero; static and checked for null by both SelectBegin
    /// and onWarUILoadOK, which destroy it if set.
    /// </summary>
    public static GameObject sMaskObj = null;


    /// <summary>
    /// Stage roots used by fixed index: 0 questions, 1 hero choice, 2 hero detail, 3 opened by
    /// enterGame, so the array needs at least four entries.
    /// </summary>
    public GameObject[] mObjects;	
	
    /// <summary>
    /// Answer per question: 1 means the left image was chosen and 2 the right one; all three
    /// default to right, and this decides which side onStep highlights.
    /// </summary>
    public int[] mQustionValue = new int[] { 2, 2, 2};
    /// <summary>
    /// Current question, 0 to 2; nextStep at 2 leaves the question stage instead of advancing.
    /// </summary>
    public int mSelectQuestionStep;
    public UITexture mLeftTexture;
    public UITexture mRightTexture;
    public UISprite mLeftText;
    public UISprite mRightText;
    public UISprite mTitleTexture;
    /// <summary>
    /// Found on the textures or their parents in Start; the question code swings each side between
    /// full size and opacity and a 0.7 scale with 0.55 alpha to mark the chosen side.
    /// </summary>
    private TweenAlphaAll mLeftAlpha;
    private TweenScale mLeftScale;
    private TweenAlphaAll mRightAlpha;
    private TweenScale mRightScale;
	public GameObject mPrevBtn;
	public GameObject mNextBtn;
	
	
	/// <summary>
	/// Per-hero camera spots indexed by slot; showHeroPanel snaps the rig to an entry's position
	/// and returnChooseHero tweens back from it.
	/// </summary>
	public Transform[] mHeroCameraPos;
	/// <summary>
	/// Seconds per hero slot: before the detail panel opens after XR_Skill, and before the choice
	/// panel returns after XR_back; returnChooseHero also uses the back time as the tween duration.
	/// </summary>
	public float[] mHeroWalkOutTime = new float[]{6f,3.3f,2f};
	public float[] mHeroBackTime = new float[]{3.5f,2.1f,2f};
	
	/// <summary>
	/// Hero data keys per slot, filled in Start; the slot comes from CreatePlayerClick.index.
	/// </summary>
	public int[] mHeroId = new int[3];
	public int mSelectId = 0;
	public UISprite mHeroName;
	public UISprite mHeroAttackType;
	public UILabel2 mHeroInfo;
	public UILabel2 mSkill_normal_Name;
	public UILabel2 mSkill_normal_Info;
	public UITexture mSkill_normal_Icon;
	public UILabel2 mSkill_Anger_Name;
	public UILabel2 mSkill_Anger_Info;
	public UITexture mSkill_Anger_Icon;
	
	public GameObject mMaskObj;
	
	public GameObject mCamera;
	private TweenPosition mTwenn;
	/// <summary>
	/// Rig position captured in Awake so returnChooseHero can tween back to the starting view.
	/// </summary>
	private Vector3 mCameraSavePos = new Vector3();
	
    /// <summary>
    /// Stage marker: 0 during questions, 1 while heroes can be clicked, 2 once a hero is chosen;
    /// onSelectHero acts only at 1.
    /// </summary>
    private int mStepIndex;
	
	private GameObject mWarCamera;
	public GameObject warUI;
	
	public GameObject mMeshs;
	/// <summary>
	/// Animation of each clicked hero, kept by slot so returnChooseHero plays XR_back on the same
	/// model.
	/// </summary>
	private Animation[] mAnims = new Animation[3];
	

	
	

	
    /// <summary>
    /// Resolves the rig as the grandparent of the MainCamera-tagged object and makes sure it has a
    /// TweenPosition, disabled so it stays still until played. If no MainCamera is found, mCamera
    /// must already be set, because the next lines use it.
    /// </summary>
    void Awake()
    {
		
		GameObject cameraNode = GameObject.FindGameObjectWithTag("MainCamera");
		if(cameraNode) {
			mCamera = cameraNode.transform.parent.gameObject.transform.parent.gameObject;
		}
		
		mCameraSavePos = mCamera.transform.position;
		mTwenn = mCamera.GetComponent<TweenPosition>(); 
		if(mTwenn == null) {
			mTwenn = mCamera.AddComponent<TweenPosition>();
			mTwenn.enabled = false;
		}


    }

    // Use this for initialization
    void Start()
    {
		// Slot order here is what CreatePlayerClick.index selects, e.g. slot 0 reads 50304 and
		// slot 2 reads 50104.
		mHeroId[0] = 50304;
		mHeroId[1] = 50204;
		mHeroId[2] = 50104;
		mStepIndex = 0;	
		QuickLoadSystem quickLoadSystem = QuickLoadSystem.getInstance();
		// Ends any loading screen still running when this scene starts.
		if(quickLoadSystem)	{
			quickLoadSystem.endLoad();
		}

        // FindInParents starts at the texture's own object and walks upward, so each tween may sit
        // on the texture or on an ancestor.
        mLeftAlpha = NGUITools.FindInParents<TweenAlphaAll>(mLeftTexture.gameObject);
        mLeftScale = NGUITools.FindInParents<TweenScale>(mLeftTexture.gameObject);

        mRightAlpha = NGUITools.FindInParents<TweenAlphaAll>(mRightTexture.gameObject);
        mRightScale = NGUITools.FindInParents<TweenScale>(mRightTexture.gameObject);
    }	


    /// <summary>
    /// onStep hides the prev button on question 0, so this is normally reached from question 1 or
    /// 2.
    /// </summary>
    private void prevStep()
    {
        onStep(mSelectQuestionStep - 1);
    }

    private void nextStep()
    {
        // After the third question (step 2 + 1 == 3), the question stage closes and hero choice
        // opens; setting mStepIndex to 1 lets hero clicks through.
        if (mSelectQuestionStep + 1 == 3)
        {
            mObjects[0].SetActive(false);
			mObjects[1].SetActive(true);
			mStepIndex = 1;
        }
        else
            onStep(mSelectQuestionStep + 1);
    }

    /// <summary>
    /// Loads the image and text sprites for the given question, then animates the two sides so the
    /// answer saved in mQustionValue shows as chosen. Only 0 to 2 update mSelectQuestionStep, and
    /// the switch has no default, so other values change no sprites.
    /// </summary>
    private void onStep(int index)
    {
        if (index >= 0 && index < 3)
        {
            mSelectQuestionStep = index;
        }
        switch (index)
        {
            case 0:
                mLeftTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_4");
                mRightTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_3");
                mLeftText.spriteName = "NewUI_v001_XR_Zi_3";
                mRightText.spriteName = "NewUI_v001_XR_Zi_2";
                mTitleTexture.spriteName = "NewUI_v001_XR_Zi_8";
                mLeftTexture.MakePixelPerfect();
                mRightTexture.MakePixelPerfect();
				// Question 0 has no earlier question, so the back button is hidden; case 1 shows
				// both buttons again.
				mPrevBtn.SetActive(false);
                break;
            case 1:
                mLeftTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_1");
                mRightTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_2");
                mLeftText.spriteName = "NewUI_v001_XR_Zi_5";
                mRightText.spriteName = "NewUI_v001_XR_Zi_4";
                mTitleTexture.spriteName = "NewUI_v001_XR_Zi_9";
                mLeftTexture.MakePixelPerfect();
                mRightTexture.MakePixelPerfect();
				mPrevBtn.SetActive(true);
				mNextBtn.SetActive(true);
                break;
			
            case 2:
                mLeftTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Zi_12");
                mRightTexture.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Zi_13");
                mLeftText.spriteName = "NewUI_v001_XR_Zi_6";
                mRightText.spriteName = "NewUI_v001_XR_Zi_7";
                mTitleTexture.spriteName = "NewUI_v001_XR_Zi_10";
                mLeftTexture.MakePixelPerfect();
                mRightTexture.MakePixelPerfect();
                break;
        }
        // Value 2 (right chosen): the right side grows from 0.7 to 1 and fades from 0.55 to 1
        // while the left side shrinks and dims; any other value mirrors this.
        if (mQustionValue[index] == 2)
        {
            mRightScale.Reset();
            mRightScale.from = new Vector3(0.7f, 0.7f, 1);
            mRightScale.to = new Vector3(1, 1, 1);
            mRightScale.Play(true);


            mRightAlpha.Reset();
            mRightAlpha.from = 0.55f;
            mRightAlpha.to = 1;
            mRightAlpha.Play(true);

            mLeftScale.Reset();
            mLeftScale.to = new Vector3(0.7f, 0.7f, 1);
            mLeftScale.from = new Vector3(1, 1, 1);
            mLeftScale.Play(true);


            mLeftAlpha.Reset();
            mLeftAlpha.to = 0.55f;
            mLeftAlpha.from = 1;
            mLeftAlpha.Play(true);
        }
        else
        {

            mRightScale.Reset();
            mRightScale.to = new Vector3(0.7f, 0.7f, 1);
            mRightScale.from = new Vector3(1, 1, 1);
            mRightScale.Play(true);


            mRightAlpha.Reset();
            mRightAlpha.to = 0.55f;
            mRightAlpha.from = 1;
            mRightAlpha.Play(true);

            mLeftScale.from = new Vector3(0.7f, 0.7f, 1);
            mLeftScale.to = new Vector3(1, 1, 1);
            mLeftScale.Play(true);
            mLeftScale.Reset();


            mLeftAlpha.from = 0.55f;
            mLeftAlpha.to = 1;
            mLeftAlpha.Play(true);

            mLeftAlpha.Reset();
        }
    }
	
	  
    /// <summary>
    /// Stores an answer for the current question; the guard skips the write once the step is 3 or
    /// more.
    /// </summary>
    private void setStepValue(int val)
    {
        if (mSelectQuestionStep < 3)
        {
            mQustionValue[mSelectQuestionStep] = val;
        }
    }
    /// <summary>
    /// Marks the right image as the answer and runs the same grow-and-dim swap as onStep; clicking
    /// the side already chosen does nothing, so the tweens don't replay.
    /// </summary>
    private void onClickRight()
    {
        if (mQustionValue[mSelectQuestionStep] != 2)
        {
            mQustionValue[mSelectQuestionStep] = 2;
            mRightScale.from = new Vector3(0.7f, 0.7f, 1);
            mRightScale.to = new Vector3(1, 1, 1);
            mRightScale.Play(true);
            mRightScale.Reset();

            mRightAlpha.from = 0.55f;
            mRightAlpha.to = 1;
            mRightAlpha.Play(true);

            mRightAlpha.Reset();

            mLeftScale.to = new Vector3(0.7f, 0.7f, 1);
            mLeftScale.from = new Vector3(1, 1, 1);
            mLeftScale.Play(true);
            mLeftScale.Reset();

            mLeftAlpha.to = 0.55f;
            mLeftAlpha.from = 1;
            mLeftAlpha.Play(true);

            mLeftAlpha.Reset();
        }

    }
    /// <summary>
    /// Mirror of onClickRight: stores 1 and highlights the left image.
    /// </summary>
    private void onClickLeft()
    {
        if (mQustionValue[mSelectQuestionStep] != 1)
        {
            mQustionValue[mSelectQuestionStep] = 1;

            mRightScale.to = new Vector3(0.7f, 0.7f, 1);
            mRightScale.from = Vector3.one;
            mRightScale.Play(true);
            mRightScale.Reset();

            mRightAlpha.to = 0.55f;
            mRightAlpha.from = 1;
            mRightAlpha.Play(true);

            mRightAlpha.Reset();

            mLeftScale.from = new Vector3(0.7f, 0.7f, 1);
            mLeftScale.to = Vector3.one;
            mLeftScale.Play(true);
            mLeftScale.Reset();

            mLeftAlpha.from = 0.55f;
            mLeftAlpha.to = 1;
            mLeftAlpha.Play(true);

            mLeftAlpha.Reset();
        }
    }
	

	
	/// <summary>
	/// Called by CreatePlayerClick when a hero model is clicked. It fills the detail panel from
	/// GameData.heroData2 and moves the camera over 0.3 s. It hides the choice stage and sets
	/// mStepIndex to 2 at once, so further clicks are ignored while the walk-out plays. The detail
	/// panel opens after mHeroWalkOutTime[index] seconds, or immediately if the model has no
	/// XR_Skill clip.
	/// </summary>
	public void onSelectHero(int index,Animation ani)
	{
		if(mStepIndex != 1) {
			return ;
		}
		Debug.Log("选择:"+index+" " + mHeroId[index]);
        HeroObject ho = GameData.heroData2[mHeroId[index]];
		mAnims[index] = ani;
		mSelectId = index;
		setHero(ho);

		Vector3 pos = new Vector3(mCamera.transform.position.x,mCamera.transform.position.y,mCamera.transform.position.z); 
		mTwenn.from = pos;
		pos = new Vector3(mHeroCameraPos[index].transform.localScale.x,mHeroCameraPos[index].transform.localScale.y,mHeroCameraPos[index].transform.localScale.z);

		mTwenn.to = pos;
		mTwenn.duration = 0.3f;
		mTwenn.Play(true);		
		mTwenn.Reset();

		// The mask covers the transition until showHeroPanel hides it.
		mMaskObj.SetActive(true);
		AnimationState state = mAnims[mSelectId]["XR_Skill"];
		if(state == null) {
			this.showHeroPanel();
		}else {
			mAnims[mSelectId].Play("XR_Skill");
			Invoke("showHeroPanel",this.mHeroWalkOutTime[index]);
		}
		mObjects[1].SetActive(false);
		mStepIndex = 2;
	}
	
	/// <summary>
	/// Ends the hero transition: snaps the rig to the chosen hero's camera spot, removes the mask
	/// and opens the detail stage.
	/// </summary>
	private void showHeroPanel()
	{
		mCamera.transform.position = mHeroCameraPos[mSelectId].transform.position;
		mMaskObj.SetActive(false);
		mObjects[2].SetActive(true);
		mStepIndex = 2;
	}
	
	/// <summary>
	/// Fills the detail panel. attType 1 to 3 picks the attack icon sprite and baseId picks the
	/// name sprite. The two skill ids are stored as strings on the hero and parsed with int.Parse
	/// to look up each skill's name, text and icon, so a non-numeric id throws here.
	/// </summary>
	private void setHero(HeroObject ho)
	{
		switch(ho.attType) {
		case 1:mHeroAttackType.spriteName = "WaiGong";
			break;
		case 2:mHeroAttackType.spriteName = "NeiGong";
			break;
		case 3:mHeroAttackType.spriteName = "QiMen";
			break;
		}
		Debug.Log(""+ho.name + ho.normalSkill + ho.rageSkill);
		string heroName = string.Empty;
		switch(ho.baseId) {
		case 50104:heroName = "mz2";
			break;
		case 50204:heroName = "mz1";	
			break;
		case 50304:heroName = "mz3";
			break;
		}
		
		mHeroName.spriteName = heroName;
		mHeroInfo.text = ho.readme;
		Skill normalSkill = GameData.skillData[int.Parse(ho.normalSkill)];
		Skill rageSkill = GameData.skillData[int.Parse(ho.rageSkill)];
		mSkill_normal_Info.text = normalSkill.readme;
		mSkill_Anger_Info.text = rageSkill.readme;
		mSkill_normal_Name.text = normalSkill.name;
		mSkill_Anger_Name.text = rageSkill.name;
		mSkill_normal_Icon.aynascMainTexture = IconManager.getSkillIcon(normalSkill.iconName);
		mSkill_Anger_Icon.aynascMainTexture =  IconManager.getSkillIcon(rageSkill.iconName);
	}
	
    /// <summary>
    /// Handles server replies routed here, since startSelectHero sets LoadDataBase.currPanelBase to
    /// this panel. For 100006 the rs field decides the path. On 1 it stores the first act from
    /// hideGates as GameData.nowAceVO, clears nowGateVO and sends request 700003 with actId 111001.
    /// On -1 it shows the name-taken dialog, and any other value only logs an error.
    /// </summary>
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
	
        switch (data.C)
        {
			case 700004:							// 屏蔽
                CensorshipMange.GetGateVO(data.Json, true, true);
				break;

            case 100006:
                int createRs = 0;
                data.Json.getValue("rs", out createRs);
                if (createRs == 1)
                {
                    EEJson holdGates;
					
                    data.Json.getValue("hideGates", out holdGates);
                    ActVO[] vo = ActVO.GetArray(holdGates);
					
					
					
					// Requires hideGates to hold at least one act, since only vo[0] is read.
					GameData.nowAceVO = vo[0];
					
					
					
					EEJson send2 = EEJsonCreator.createJson();

	                send2.setValue("c", 700003);
	                send2.setValue("actId", 111001);
	                GameData.nowGateVO = null;
	                LoadDataBase.loadDataBase.SendData(new EmptyInfo(send2));


                }
                else if (createRs == -1)
                {
                    sysMessageBox.MessageBox("对不起,您输入的名字已存在,请重新输入一个名字哟!", sysMessageBox.BoxStyle._Button_OK_);
                }
                else
                {
					Debug.LogError("111111");
                }
                break;
        }
    }
	
	
	/// <summary>
	/// Reverses onSelectHero: tweens the rig from the hero's camera spot back to the position saved
	/// in Awake and hides the detail stage at once. If the model has XR_back, it plays that clip
	/// and reopens the choice stage after mHeroBackTime seconds; otherwise it uses a 0.3 s tween
	/// and reopens immediately.
	/// </summary>
	private void returnChooseHero()
	{
		Vector3 pos = new Vector3(mHeroCameraPos[mSelectId].transform.position.x,mHeroCameraPos[mSelectId].transform.position.y,mHeroCameraPos[mSelectId].transform.position.z);
		mTwenn.from = pos;
		pos = mCameraSavePos;
		mTwenn.to = pos;
		mTwenn.Play(true);		
		mTwenn.Reset();
		
		mMaskObj.SetActive(true);
		AnimationState state = mAnims[mSelectId]["XR_back"];
		if(state == null) {
			mTwenn.duration = 0.3f;
			showChooseHeroPanel();
		}else {
			mTwenn.duration = mHeroBackTime[mSelectId];
			mAnims[mSelectId].Play("XR_back");
			Invoke("showChooseHeroPanel",mHeroBackTime[mSelectId]);
		}
		mObjects[2].SetActive(false);
	}
	
	/// <summary>
	/// Restores hero clicking by setting mStepIndex back to 1.
	/// </summary>
	private void showChooseHeroPanel()
	{
		mMaskObj.SetActive(false);
		mObjects[1].SetActive(true);
		mStepIndex = 1;
	}
	
	/// <summary>
	/// Swaps the detail stage for the fourth stage root, so mObjects needs an entry at index 3.
	/// </summary>
	private void enterGame()
	{
		mObjects[2].SetActive(false);
		mObjects[3].SetActive(true);
	}
	
	/// <summary>
	/// Runs once the battle UI has loaded. It hands the view to the battle camera by hiding the rig
	/// and hero meshes, removes any leftover mask, and builds BattleManager.sResultData from
	/// GameData.warJson, mapping result 1 to rs 1 and anything else to 0. Fog start goes to 120
	/// here and back to 60 in startSelectHero.
	/// </summary>
	public void onWarUILoadOK()
	{
		// mWarCamera is the parent of the first Camera found under warUI; startSelectHero disables
		// it later, so this method must run first.
		mWarCamera = warUI.GetComponentInChildren<Camera>().transform.parent.gameObject;
		mCamera.SetActive(false);
		mMeshs.SetActive(false);
		if(sMaskObj != null)
		{
			Destroy(sMaskObj);
		}
		RenderSettings.fogStartDistance = 120;
		int rs = GameData.warJson.getInt("result");
		BattleResultNormalData result = new BattleResultNormalData();
		result.sex = UnityEngine.Random.Range(0, 1);
		result.rs = rs == 1 ? 1 : 0;
        result.score = GameData.warJson.getInt("score");
        result.type = BattleType._Battle_Normal_;
		BattleManager.sResultData = result;
		
		demo curDemo = FindObjectOfType(typeof(demo)) as demo;
        if (curDemo)
        {
				curDemo.setMusic(demo.muiscType.ZhanDou1);
        }
	}
	
	/// <summary>
	/// Returns from the battle to hero choice. It puts a full-screen texture on UI layer 9 that
	/// fades out over 0.4 s after a 5.6 s delay. It then disables the battle camera, clears and
	/// destroys warUI and its cached UI resources, makes this panel the receiver of server data,
	/// and calls SelectBegin after 4 s.
	/// </summary>
	public void startSelectHero()
	{
		
		// 马车黑色底  start
		UILayerRoot rootLayer = EEUIRoot.getLayer(9);
		sMaskObj = NGUITools.AddChild(rootLayer.gameObject);
		UIPanel panel = sMaskObj.AddComponent<UIPanel>();
		sMaskObj.layer = 27;
		UITexture rg = NGUITools.AddChild(sMaskObj).AddComponent<UITexture>();
		rg.aynascMainTexture = IconManager.getOtherImg("di2");
		// Scaling by 1280 x 800 gives the texture that size in UI units.
		rg.transform.localScale = new Vector3(1280, 800, 1);
		rg.shader = Shader.Find("Unlit/Transparent Colored");
		
		
		TweenAlpha ta = sMaskObj.AddComponent<TweenAlpha>();
		if (ta)
		{
			ta.enabled = true;
			ta.delay = 5.6f;		// 马车消失时间
			ta.duration = 0.4f;
			ta.from = 1;
			ta.to = 0;
			ta.Play(true);
		}		
		// 马车黑色底  end
		
		
		
		
		mWarCamera.SetActive(false);
		if(warUI != null) {
			BattleManager wui = FindObjectOfType(typeof(BattleManager)) as BattleManager;
			if (wui)
			{
				wui.ClearResource();
			}
			// DestroyImmediate removes warUI within this frame, before the two cached UI resources
			// are cleared.
			DestroyImmediate(warUI, true);
			ResManager.instance.clear("WXQY/assets/ui/WarData.ui");
			ResManager.instance.clear("WXQY/assets/ui/BattleResult.ui");
		}
		

        // From here on UpDataPanel receives the replies, including the create result 100006.
        LoadDataBase.currPanelBase = this;
		
		RenderSettings.fogStartDistance = 60;
		mCamera.SetActive(true);
		// SelectBegin runs at 4 s and destroys the mask, while the fade set above starts at 5.6 s,
		// so the mask is normally gone before it fades.
		Invoke("SelectBegin", 4f);
	}
	
	/// <summary>
	/// Opens hero choice with mStepIndex at 1, shows the hero meshes, switches the music and plays
	/// XR_Send on every child Animation that has that clip.
	/// </summary>
	private void SelectBegin()
	{
		mObjects[1].SetActive(true);
		mStepIndex = 1;
		mMeshs.SetActive(true);
		if(sMaskObj != null)
		{
			Destroy(sMaskObj);
		}
		demo curDemo = FindObjectOfType(typeof(demo)) as demo;
        if (curDemo)
        {
			curDemo.setMusic(demo.muiscType.ShanZhuang);
        }
		
		Animation[] anis = mMeshs.GetComponentsInChildren<Animation>();
		if(anis != null) {
			foreach(Animation an in anis) {
			AnimationState state = an["XR_Send"];
			if(state != null) {
					an.Play("XR_Send");
				}
			}
		}
	}
}

/// <summary>
/// Sits on each hero model; a mouse press passes its slot index and the first Animation in its
/// children to CreatePlayer.onSelectHero, and without an Animation the click is ignored.
/// </summary>
public class CreatePlayerClick : MonoBehaviour {
	
	public int index = 0;
	
	void OnMouseDown() {
		
		CreatePlayer node = (CreatePlayer)FindObjectOfType(typeof(CreatePlayer));
		if(node) {
			Animation ani = this.gameObject.GetComponentInChildren<Animation>();
			if(ani) {
				node.onSelectHero(index,ani);
			}
		}
	}
	
	/// <summary>
	/// Gives animation events of this name a receiver; it does nothing.
	/// </summary>
	void OnXRAnimateEnd()
	{
	}
}
