/*
 * Runs the hero lottery panel as a step machine. setData fills three books from
 * GameData.sHeroLotteryData and plays the intro, selectBook sends the purchase request, and
 * onMessageCall places the server's heroes plus random filler heroes into the slots. The reveal
 * then chains through playAnimate, endAnimate, Update polling and Invoke delays until selectHero
 * accepts taps, each tap sending one received hero to the bag. mSteps gates the input methods, so
 * a tap or reply in the wrong step is ignored or handled differently. close ends the run: it
 * either sends a free skip message or adds the received heroes to the bag, then notifies the stage
 * UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroLottery : MonoBehaviour {

	/// <summary>
	/// Order matters: close compares steps with &lt; and &gt;=, so every step before
	/// _WaitingResult_ counts as nothing bought, and _Closed_ must stay last.
	/// </summary>
	public enum HeroLotteryActionStep
	{
		_Inited_							= 0,
		_Animate_Step_1_,
		_ChooseBook_,
		_WaitingResult_,
		_AnimateResult_,		// 动画，
		_WaitinPressContinue_,		// 点击继续按钮
		_ChoosingHero_,			// 选择抽中的英雄
		_EndAnimate_,
		_Closed_,
	}
	/// <summary>
	/// endAnimate receives these as ints, so the values 0 to 4 must keep this order;
	/// delayEndBookOpen passes 2 for SelectHeroBegin_Ani_ and delayEndRandomSlots passes 3 for
	/// _RandomHero_Ani_.
	/// </summary>
	public enum HeroLotteryAnimateType
	{
		_Start_Ani_							=0,
		_SelectBookEnd_Ani_,				// 选中了书本，挪到中间
		SelectHeroBegin_Ani_,				// 选中了书本，挪到中间
		_RandomHero_Ani_,
		_End_Ani_,

	}
	/// <summary>
	/// selectBook casts its 1-based button index straight to this type, so button 1 is
	/// HeroBookType_1 and None only means no book chosen yet.
	/// </summary>
	public enum HeroBookType
	{
		HeroBookType_None					= 0,
		HeroBookType_1,
		HeroBookType_2,
		HeroBookType_3
	}
	/// <summary>
	/// Pick indicators; setSelectNum shows the first num of them and sets their x positions.
	/// </summary>
	public GameObject[] mSelectNumUIObject;
	public GameObject[] mSelectNumUI;			// 大于3人时的，图片剩余人数列表
	/// <summary>
	/// Greyed counterparts of mSelectNumUI; each pick in selectHero swaps one pair.
	/// </summary>
	public GameObject[] mSelectNumUI_Dis;
	
	HeroBookType mSelectType;
	public int mStageId;
	public int mActionId;

	/// <summary>
	/// Picks left in this run; selectBook copies it from the chosen book and selectHero counts it
	/// down to 0.
	/// </summary>
	int mSelectNum							= 3;
	HeroLotteryMessageForReceive mMsgSave;

	/// <summary>
	/// Rows for this action keyed 1 to 3, loaded by setData and read again by selectBook_3 for its
	/// price.
	/// </summary>
	Dictionary<int,HeroLotteryData> mData;
	public HeroBook []mBooks;
	public HeroSlot []mHeros;
	public GameObject mHeroObj;					// 摆放抽到的4个英雄的对象，
	public GameObject mCloseObj;
	public GameObject mBlackBGObj;				// 触发黑屏的对象
	public GameObject mContinueObj;			// 按继续后，英雄继续开始抽奖，

	HeroLotteryActionStep mSteps					= HeroLotteryActionStep._Inited_;		// 当前 流程动作 
	List<HeroObject> mChooseHerosSet			= new List<HeroObject>(); 		// 抽到的三个英雄List
	/// <summary>
	/// Holds the filler heroes made in onMessageCall; showLeftHeros reveals them in the unpicked
	/// slots.
	/// </summary>
	List<HeroObject> mLeftHerosSet				= new List<HeroObject>();		// 用来辨别哪张选到了
	/// <summary>
	/// Free slot indices; onMessageCall and showLeftHeros refill it and remove each index once
	/// used, so no slot gets two heroes.
	/// </summary>
	List<int> mHerosSlotIndex					= new List<int>();
	/// <summary>
	/// selectHero removes each hero it hands out, so no received hero is shown twice.
	/// </summary>
	List<HeroObject> mChooseHerosRandomSet		= new List<HeroObject>();	// 让后面随机选取。

	/// <summary>
	/// Filler hero ids read by position; onMessageCall picks from a two-entry window chosen by book
	/// type.
	/// </summary>
	int []mHeroId								= new int[]{90001,90002,90003,90004,90005};
	/// <summary>
	/// When null, selectBook and closeForFree send no request.
	/// </summary>
	public Object mSender = null;

	// 开始直接判断然后激活界面
	public void setData(int stageId,int actionId)
	{
		Debug.Log("抽奖事件Id: "+actionId);
		// mSteps is set before reset because reset leaves it alone, and the ids are stored after
		// reset because reset zeroes them.
		mSteps = HeroLotteryActionStep._Inited_;
		reset();
		mStageId = stageId;
		mActionId = actionId;
		mBlackBGObj.SetActive(true);
		// An action id of 0 falls back to action 1's data.
		if(mActionId == 0)
		{
			mActionId = 1;
		}
		mData = GameData.sHeroLotteryData[mActionId];
		// 设置书本。
		{
			// Keys 1 to 3 must all exist; each row configures the book at its type minus one, so a
			// row of type 2 sets mBooks[1] whatever its key. The price shown is the gold price
			// unless that is 0, then the point price.
			for(int i = 0;i < 3;++i )
			{
				HeroLotteryData data = mData[i+1];
				mBooks[data.type-1].setSelectNum(data.rollTimes);
				mBooks[data.type-1].setMoney(data.exp_price_subgold != 0 ? data.exp_price_subgold : data.exp_price_subpoint);
			}
		}

		// 播放动画

		// 开始飞入
		mSteps = HeroLotteryActionStep._Animate_Step_1_;
		// The step stays _Animate_Step_1_ until endAnimate(0) shows the close button and lets
		// selectBook run.
		playAnimate(HeroLotteryAnimateType._Start_Ani_);
	}
	/// <summary>
	/// Hides every panel part and empties the per-run lists and ids, but keeps mSteps.
	/// </summary>
	public void reset()
	{
		mMsgSave = null;
		mHeroObj.SetActive(false);
		foreach(HeroBook book in mBooks)
		{
			book.gameObject.SetActive(false);
		}
		mCloseObj.SetActive(false);
		mBlackBGObj.SetActive(false);		// 停止黑屏，
		foreach(GameObject obj in mSelectNumUIObject)
		{
			obj.SetActive(false);
		}
		mSelectType = HeroBookType.HeroBookType_None;
		mStageId = 0;
		mActionId = 0;
		mChooseHerosRandomSet.Clear();
		mChooseHerosSet.Clear();
		mLeftHerosSet.Clear();
		mHerosSlotIndex.Clear();
		mEffectAnimation.SetActive(false);
		mCloseObj.SetActive(false);
		mData = null;
		
	}

	// 播放动画
	/*==========	需要播放动画步骤
	 * 1，进入，进入界面，
	 * 2，已做选择，移动到落地位置
	 * 3，奖励出现，
	 * 4，抽中奖励移动到背包中。
	 * 
	 * */
	public void playAnimate(HeroLotteryAnimateType type)
	{
		switch(type)
		{
		case HeroLotteryAnimateType._Start_Ani_:
		{
			foreach(HeroBook book in mBooks)
			{
				book.gameObject.SetActive(true);
				book.gameObject.animation.Play();
			}
			gameObject.animation.Play("HeroLotteryBookPutIn");
		}
		break;
		case HeroLotteryAnimateType._SelectBookEnd_Ani_:
		{
			// The move-to-centre clip depends on the chosen book; with None nothing plays here.
			switch(mSelectType)
			{
			case HeroBookType.HeroBookType_1:
				gameObject.animation.Play( "HeroLotteryBookMoveToCenterLeft" );
				break;
			case HeroBookType.HeroBookType_2:
				gameObject.animation.Play( "HeroLotteryBookMoveToCenter" );				
				break;
			case HeroBookType.HeroBookType_3:
				gameObject.animation.Play( "HeroLotteryBookMoveToCenterRight" );				
				break;
			}
		}
		break;

		case HeroLotteryAnimateType.SelectHeroBegin_Ani_:
		{
			// Books are hidden shortly after the reveal starts, and the mesh texture is swapped to
			// match the chosen book.
			Invoke("disableBooks",0.1f);
			switch(mSelectType)
			{
			case HeroBookType.HeroBookType_1:
				meshRender.material.mainTexture			= Resources.Load("UI_book_G") as Texture2D;
				break;
			case HeroBookType.HeroBookType_2:
				meshRender.material.mainTexture			= Resources.Load("UI_book_B") as Texture2D;
				break;
			case HeroBookType.HeroBookType_3:
				meshRender.material.mainTexture			= Resources.Load("UI_book_R") as Texture2D;
				break;
			}
			mEffectAnimation.SetActive(true);
			mEffectAnimation.animation.Play();
			// From here Update polls the effect clip and continues the reveal once it stops.
			bCheackAnimation		= true;
		}
		break;
		case HeroLotteryAnimateType._RandomHero_Ani_:
		{
			// delayEndRandomSlots fires endAnimate(3) after 1.5 s, while the shuffle clips
			// UI_zm_1, UI_zm_2 and so on play on each slot.
			Invoke("delayEndRandomSlots",1.5f);
			for(int i = 0;i < mHeros.Length;++i)
			{
				string aniName	= "UI_zm_"+(i+1);				
				mHeros[i].animation.Play(aniName,UnityEngine.PlayMode.StopSameLayer);
			}
			mSlotsEffect[1].SetActive(true);
		}
		break;

		case HeroLotteryAnimateType._End_Ani_:
		{

		}
		break;
		}
	}

	bool bCheackAnimation = false;
	/// <summary>
	/// Acts only while bCheackAnimation is set; the flag is cleared as soon as the Take 001 clip
	/// stops, so the shatter clips and the 2 s timer to endAnimate(2) start once per reveal.
	/// </summary>
	void Update()
	{
		if(bCheackAnimation)
		{
			if(!mEffectAnimation.animation.IsPlaying("Take 001"))
			{
				bCheackAnimation = false;
				mHeroObj.SetActive(true);

				// 开始播放粉碎动画
				for(int i = 0;i < mHeros.Length;++i)
				{
					string aniName	= "UI_zmpd_"+(i+1);
					mHeros[i].gameObject.animation.Play(aniName);
				}

				// 播放粉碎效果。
				mSlotsEffect[0].SetActive(true);

				Invoke("delayEndBookOpen",2f);
			}
		}
	}
	void delayEndBookOpen()
	{
		endAnimate(2);
	}
	void delayEndRandomSlots()
	{
		endAnimate(3);
	}

	// 动画播放完毕回调函数。
	public void endAnimate( int type	)
	{
		switch((HeroLotteryAnimateType)type)
		{
		// Intro done: the close button is shown and selectBook is accepted.
		case HeroLotteryAnimateType._Start_Ani_:
		{
			mCloseObj.SetActive(true);
			mSteps = HeroLotteryActionStep._ChooseBook_;
		}
		break;
		// The book has reached the centre; the reveal continues in playAnimate.
		case HeroLotteryAnimateType._SelectBookEnd_Ani_:
		{
			// 开始播放每个book打开动画??? 播放动画完成后，显示选到的结果。
			playAnimate( HeroLotteryAnimateType.SelectHeroBegin_Ani_ );	
		}
		break;
		case HeroLotteryAnimateType.SelectHeroBegin_Ani_:
		{
			// 放一段时间动画+按继续进入下一个
			mSteps = HeroLotteryActionStep._WaitinPressContinue_;
			mContinueObj.SetActive(true);
		}
		break;
		// Shuffle done: the indicators are laid out for mSelectNum picks and selectHero starts
		// accepting taps.
		case HeroLotteryAnimateType._RandomHero_Ani_:
		{
			// 选中。
			setSelectNum(mSelectNum,true);
			gameObject.animation.Play("ShowSelectTimes");
			mSteps			= HeroLotteryActionStep._ChoosingHero_;
		}
		break;
		case HeroLotteryAnimateType._End_Ani_:
		{

		}
		break;
		}
	}
	/// <summary>
	/// Turns every slot face down and starts the shuffle 0.8 s later through randomSlots.
	/// </summary>
	void onButtonContinue()
	{
		mContinueObj.SetActive(false);
		// 把英雄收回到原来的位置。
		testSoltToBack();
		Invoke("randomSlots",0.8f);
	}
	public void disableBooks()
	{
		foreach(HeroBook book in mBooks)
		{
			book.gameObject.SetActive(false);
		}
	}
	public void testSoltToBack()
	{
		foreach(HeroSlot slot in mHeros)
		{
			slot.playAnimate(HeroSlot.SlotActionType._Turn_to_Back_);
		}
	}

	public GameObject mEffectAnimation;

	public GameObject []mSlotsEffect;

	public void randomSlots()
	{
		playAnimate(HeroLotteryAnimateType._RandomHero_Ani_);
	}

	// 消息回调
	// 收到消息包，开始播放动画+显示，
	public void onMessageCall(EEJson json)
	{
		// 保存服务器返回送的英雄id
		mMsgSave = new HeroLotteryMessageForReceive();
		// A result below 1 returns the panel to _ChooseBook_ so another book can be chosen; slots
		// and balances stay unchanged.
		if(!mMsgSave.Receive(json))
		{
			// 抽奖失败，返回到选着界面。
			mSteps = HeroLotteryActionStep._ChooseBook_;
			return;
		}
		// If the panel was closed while the request was pending, the heroes go straight to the bag
		// and no slots are filled.
		if(mSteps == HeroLotteryActionStep._Closed_)
		{
			for(int i = 0;i < mMsgSave.boxes.Length;++i)
			{
				mMsgSave.boxes[i].SetData();
				GameData.AddHero(mMsgSave.boxes[i].heros[0]);
			}
			Debug.Log("Msg reciving, Hero lottery panel was closed, put heros into bag!! ");
			return;
		}

		// Clears picks from an earlier run so selectHero accepts every slot.
		for(int i = 0;i < mHeros.Length;++i)
		{
			mHeros[i].mIsSelected	= false;
		}
		// 随机显示。

		mHerosSlotIndex.Clear();
		for(int i = 0;i < mHeros.Length;++i)
		{
			mHerosSlotIndex.Add(i);
		}

		int maxLevel		= 0;
		int minLevel		= 0;
		if(minLevel < 1)
		{
			minLevel		= 1;
		}


		for(int i = 0;i < mMsgSave.boxes.Length;++i)
		{
			mMsgSave.boxes[i].SetData();
			// 显示英雄。
			int slotIndex = Random.Range(0,1000);
			slotIndex	%= mHerosSlotIndex.Count;
			int index		= mHerosSlotIndex[slotIndex];
			mHerosSlotIndex.RemoveAt(slotIndex);

			// Each received hero is recorded twice: mChooseHerosSet for the bag and
			// mChooseHerosRandomSet as the pool selectHero draws from.
			mChooseHerosSet.Add( mMsgSave.boxes[i].heros[0] );
			mChooseHerosRandomSet.Add(mMsgSave.boxes[i].heros[0]);

			// 显示机器有的英雄
			mHeros[index].setHero( mMsgSave.boxes[i].heros[0] );

			// 取出最大最小值
			{
				if(maxLevel == 0)
				{
					maxLevel		= mMsgSave.boxes[i].heros[0].level;
				}
				else
				{
					maxLevel		= maxLevel > mMsgSave.boxes[i].heros[0].level ? mMsgSave.boxes[i].heros[0].level : maxLevel;
				}
				if(minLevel == 0)
				{
					minLevel		= mMsgSave.boxes[i].heros[0].level;
				}
				else
				{
					minLevel		= minLevel < mMsgSave.boxes[i].heros[0].level ? mMsgSave.boxes[i].heros[0].level : minLevel;
				}
			}
		}
		// 显示其他3个英雄填补空位。
		{
			// 如果有随机英雄，不够6个。
			int randomHeroIndex			= 0;
			int randomHeroIndexEnd		= 0;
			// Each book type reads a two-id window of mHeroId, since the int Random.Range excludes
			// its upper bound: type 1 uses positions 0 and 1, type 2 uses 1 and 2, type 3 uses 2
			// and 3.
			switch(mSelectType)
			{
			case HeroBookType.HeroBookType_1:
				randomHeroIndex			= 0;
				randomHeroIndexEnd		= 2;
				break;
			case HeroBookType.HeroBookType_2:
				randomHeroIndex			= 1;
				randomHeroIndexEnd		= 3;
				break;
			case HeroBookType.HeroBookType_3:
				randomHeroIndex			= 2;
				randomHeroIndexEnd		= 4;
				break;
			}
			// Fills every slot left over, e.g. six slots and three received heroes gives three
			// fillers, each built from the GameData.heroData2 entry for its id.
			for(int i = mChooseHerosSet.Count;i < mHeros.Length;++i)
			{

				int heroIndex				= Random.Range(0,1000);
				heroIndex					%= mHerosSlotIndex.Count;
				int slotIndex				= mHerosSlotIndex[heroIndex];
				mHerosSlotIndex.RemoveAt(heroIndex);
				// 随机一个英雄。
				int heroSCRIndex			=  Random.Range(randomHeroIndex,randomHeroIndexEnd);
				HeroObject object1			= new HeroObject();
				object1.Copy(GameData.heroData2[ mHeroId[ heroSCRIndex ] ]);
				object1.level				= Random.Range(minLevel,maxLevel);
				mLeftHerosSet.Add(object1);

				mHeros[slotIndex].setHero(object1);
			}
		}
		// _AnimateResult_ makes selectBook and selectHero ignore taps during the reveal; the
		// balances from the reply below are copied at once, not after the animation.
		mSteps = HeroLotteryActionStep._AnimateResult_;
		// 播放结果出现的动画、
		playAnimate(HeroLotteryAnimateType._SelectBookEnd_Ani_);

		// 更新金币，补充点等等
		GameData.role.gd 	= mMsgSave.gold;
		GameData.role.yb	= mMsgSave.point;
		HeroLotterySystem.rolePoint		= mMsgSave.point;
		HeroLotterySystem.roleGold		= mMsgSave.gold;
		GuanKaUIInfo.needUpdateUI		= true;
	}

	// 选择英雄，
	// -> 选中，放入背包+动画
	// -> 未选中，消失
	void setSelectNum( int num ,bool isInit)
	{
		// Init shows the first num indicators and places them: 1 at x 0, 2 at -111 and 111, 3 at
		// -222, 0 and 222; other counts keep their positions.
		if(isInit)
		{
			int postion		= 1;
			for(int i = 0;i < 3;++i)
			{
				mSelectNumUI[i].SetActive(true);
				mSelectNumUI_Dis[i].SetActive(false);
				postion ++;
			}
			// 显示多少次。
			for(int i = 0;i < mSelectNumUIObject.Length;++i)
			{
				if(i < num)
				{
					mSelectNumUIObject[i].SetActive(true);
				}
				else
				{
					mSelectNumUIObject[i].SetActive(false);
				}
			}

			if(num == 1)
			{
				Vector3 pos			= mSelectNumUIObject[0].transform.localPosition;
				pos.x				= 0;
				mSelectNumUIObject[0].transform.localPosition = pos;
			}
			else if(num == 2)
			{
				Vector3 pos			= mSelectNumUIObject[0].transform.localPosition;
				pos.x				= -111f;
				mSelectNumUIObject[0].transform.localPosition = pos;
				
				pos					= mSelectNumUIObject[1].transform.localPosition;
				pos.x				= 111f;
				mSelectNumUIObject[1].transform.localPosition = pos;
			}
			else if(num == 3)
			{
				Vector3 pos			= mSelectNumUIObject[0].transform.localPosition;
				pos.x				= -222f;
				mSelectNumUIObject[0].transform.localPosition = pos;
				
				pos					= mSelectNumUIObject[1].transform.localPosition;
				pos.x				= 0;
				mSelectNumUIObject[1].transform.localPosition = pos;
				
				pos					= mSelectNumUIObject[2].transform.localPosition;
				pos.x				= 222f;
				mSelectNumUIObject[2].transform.localPosition = pos;
			}
		}
		else
		{
			int ind				= num + 1;
			// A pick greys the indicator at the remaining count, e.g. going from 3 picks to 2
			// disables mSelectNumUI[2]; a count at or above the array length changes nothing.
			if(num < mSelectNumUI.Length)
			{
				mSelectNumUI[num].SetActive(false);
				mSelectNumUI_Dis[num].SetActive(true);
			}
		}
	}
	// 关闭，抽完。
	public void close()
	{
		// A second close, such as the Invoke from showLeftHeros after a manual close, stops here.
		if(mSteps >= HeroLotteryActionStep._Closed_)
		{
			return;
		}

		// 选择完，关闭，表示跳过。发送一个消息，播放服务器动画。
		if(mSteps < HeroLotteryActionStep._WaitingResult_)		// 什么动作都没有做，全跳过去
		{
			// Before any purchase a free skip message is sent; from _WaitingResult_ on, every
			// received hero goes to the bag whether or not selectHero picked it.
			closeForFree();
		}
		else
		{
			putHeroToBag();
		}
		// _Closed_ is set before reset, which keeps mSteps, so a reply still in flight takes the
		// closed branch of onMessageCall.
		mSteps = HeroLotteryActionStep._Closed_;

		reset();

		// Notifies the stage UI when that callback is set; otherwise only a log line is written.
		if(GameData.HeroLotteryToGuanKaUI != null)
		{
			GameData.HeroLotteryToGuanKaUI(null,null);
		}
		else
		{
			Debug.Log("关闭时候,GameData.HeroLotteryToGuanKaUI 为 null");
		}
	}
	/// <summary>
	/// Clearing both lists after adding keeps a later call from adding the same heroes again.
	/// </summary>
	public void putHeroToBag()
	{
		foreach( HeroObject id in mChooseHerosSet )
		{
			GameData.AddHero( id );
		}
		mChooseHerosSet.Clear();
		mChooseHerosRandomSet.Clear();
	}

	/// <summary>
	/// The close message reuses the lottery command with type 0; its reply goes to
	/// callByHttpMessageNoAnimate, which adds any returned heroes to the bag.
	/// </summary>
	public void closeForFree()
	{
		// 跳过购买的英雄=不会收到英雄消息，发送消息，服务器不做任何处理。
		if(mSender != null)
		{
			HeroLotteryMessageCloseForSend msg	= new HeroLotteryMessageCloseForSend();
			msg.gateId			= mStageId;
			msg.type			= 0;
			msg.Send(mSender,"callByHttpMessageNoAnimate");
		}
	}

	public UISprite mTopTips;

	// 选择书本。
	public void selectBook(int index)
	{
		// One request per run: the step moves to _WaitingResult_ before sending, so repeated taps
		// are ignored.
		if(mSteps != HeroLotteryActionStep._ChooseBook_)
		{
			return;
		}
		mSteps		= HeroLotteryActionStep._WaitingResult_;

		if(mSender != null)
		{
			HeroLotteryMessageForSend msg	= new HeroLotteryMessageForSend();
			msg.gateId		= mStageId;
			msg.type		= index;
			msg.Send(mSender,"callByHttpMessage");
		}
		// index is 1-based, so mBooks[index - 1] is the chosen book; mTopTips gets the sprite for
		// that book number.
		mSelectType		= (HeroBookType)index;
		mSelectNum		= mBooks[index - 1].mSelectNum;
		if(mTopTips != null)
		{
			mTopTips.spriteName = "NewUI_v001_GKSJ_Zs"+index;
		}
	}

	public void selectBook_1()
	{
		selectBook(1);
	}
	public void selectBook_2()
	{
		selectBook(2);
	}
	/// <summary>
	/// Book 3 first opens the payment confirmation with its point price and reaches selectBook(3)
	/// only through callSelectBook.
	/// </summary>
	public void selectBook_3()
	{
		GamePayNoteSystem.getInstance().open(callSelectBook,"抽取侠客" ,mData[3].exp_price_subpoint.ToString());
	}
	public void callSelectBook( object sender,System.EventArgs e )
	{
		selectBook(3);
	}


	public void selectHero( int index)
	{
		// index is 1-based from the selectHero_1 to selectHero_6 buttons.
		if(mSteps != HeroLotteryActionStep._ChoosingHero_)
		{
			return;
		}
		// 不是停止点。
		if(mHeros[index - 1].mIsSelected)
		{
			return;
		}
		mSelectNum --;
		if(mSelectNum >= 0)
		{

			// 显示动画，抽中的在对话框中
			int heroSCRIndex				=  Random.Range(0,mChooseHerosRandomSet.Count - 1);
			HeroObject objectHero			= mChooseHerosRandomSet[heroSCRIndex];
			mChooseHerosRandomSet.RemoveAt(heroSCRIndex);
			mHeros[index - 1].setHero(objectHero);
			mHeros[index - 1].mIsSelected	= true;
			mHeros[index-1].playAnimate(HeroSlot.SlotActionType._Move_to_Bag_);

			setSelectNum(mSelectNum,false);

			// After the last pick, _EndAnimate_ stops further taps and the fillers are revealed 3
			// s later.
			if(mSelectNum == 0)
			{
				Invoke("showLeftHeros",3.0f);
				mSteps				= HeroLotteryActionStep._EndAnimate_;
			}
		}
	}
	/// <summary>
	/// Reveals each filler in a random unpicked slot, one slot per filler, so there must be at
	/// least as many unpicked slots as fillers; close runs 4 s later.
	/// </summary>
	public void showLeftHeros()
	{

		// 显示没选中的动画
		mHerosSlotIndex.Clear();
		for(int i = 0;i < mHeros.Length;++i)
		{
			if(!mHeros[i].mIsSelected)
			{
				mHerosSlotIndex.Add(i);
			}
		}
		for(int i = 0;i < mLeftHerosSet.Count;++i)
		{
			// 显示机器有的英雄
			int slotIndex				= Random.Range(0,1000);
			slotIndex					%= mHerosSlotIndex.Count;
			int index					= mHerosSlotIndex[slotIndex];
			mHerosSlotIndex.RemoveAt(slotIndex);
			mHeros[index].setHero( mLeftHerosSet[i] );
			// 给第二个开始的英雄设置退出后的事件，在事件里面。以此类推。
			if(i == 0)
			{
				// Only the first revealed filler has no end callback; the others call
				// onShowLeftHerosAnimateEnd on this panel.
				mHeros[index].mCallObject	= null;
			}
			else
			{
				mHeros[index].mCallObject	= this;
				mHeros[index].mCallFunctionStr	= "onShowLeftHerosAnimateEnd";
			}

			mHeros[index].playAnimate(HeroSlot.SlotActionType._Turn_to_Front_);
		}
		Invoke("close",4.0f);
	}

	public void onShowLeftHerosAnimateEnd(int aniType)
	{
	}


	public void selectHero_1()
	{
		selectHero(1);
	}
	public void selectHero_2()
	{
		selectHero(2);
	}
	public void selectHero_3()
	{
		selectHero(3);
	}
	public void selectHero_4()
	{
		selectHero(4);
	}
	public void selectHero_5()
	{
		selectHero(5);
	}
	public void selectHero_6()
	{
		selectHero(6);
	}

	/// <summary>
	/// Needs a camera tagged MainCamera; CameraShake is added if missing, and both branches apply
	/// the same settings, so earlier settings are overwritten before StartShake.
	/// </summary>
	public void shakeCamera()
	{
		Camera mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		CameraShake shake = mCamera.gameObject.GetComponent<CameraShake>();
		if( shake == null )
		{
			shake = mCamera.gameObject.AddComponent<CameraShake>();
			shake.mDuration = 0.3f;
			shake.mMinCount = 5;
			shake.mMaxCount = 6;
			shake.mShakePower = 0.5f;
		}
		else
		{
			shake.mDuration = 0.3f;
			shake.mMinCount = 5;
			shake.mMaxCount = 6;
			shake.mShakePower = 0.5f;
		}
		shake.StartShake();
	}
	/// <summary>
	/// Mesh whose texture playAnimate swaps to the chosen book's image.
	/// </summary>
	public Renderer meshRender;
}
