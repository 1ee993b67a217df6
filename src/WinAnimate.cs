/*
 * Plays a victory screen over twenty mObjects entries. It scales up the background, pops in the
 * title, fades in the head, and slides two bars and the head into place, switching on the fire
 * effect at a fixed 0.8 s. Entries 8 to 17 then fade in while the reward icon is passed to
 * AnimctionTools.RandomIcon, followed by the reward name and a pulse on entry 11. Steps chain
 * through Invoke with stepTime[0] to stepTime[4]. Any step that finds mIsEnd true calls
 * endAnimate, which writes the final values directly.
 */
using UnityEngine;

/// <summary>
/// 战斗界面，胜利动画
/// </summary>
public class WinAnimate : MyAnimate
{
	const int BackGround = 0;
	public AnimctionTools toool;
	const int Text_1 = 1;//跳出的文字
	
	
	const int HeadImg = 2;//人物头像
	
	const int StateBar_1 = 3;
	const int StateBar_2 = 4;
	
	const int GivingItem = 5;
	const int CompressBar = 6;
	const int ExpBar = 7;
		
		
	const int AlphaBegin=8;
	const int AlphaEnd= 17;
	
	const int GivingItemName = 18;
	
	const int FireEffect = 19;
	
	public UISprite goods;
	public string goodsAtls;
	public string goodsName;
	public float goodsTime;
	public float goodsSpeed;
	public int getType;
	public GameObject goodsNameObj;
	
	public override void initObjeState()
	{
		mObjects[Text_1].transform.localScale = new Vector3(0.01f,0.01f,1);
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			setAlpha(mObjects[i],0);

		mObjects[HeadImg].transform.position = new Vector3(0,80,-1);
		setAlpha(mObjects[HeadImg],0);

		mObjects[StateBar_1].transform.position = new Vector3(1024,100,0);
		mObjects[StateBar_2].transform.position = new Vector3(1024,0,0);

		setAlpha(mObjects[GivingItem],0);
		setAlpha(mObjects[GivingItemName],0);
		mObjects[FireEffect].SetActive(false);
		mObjects[BackGround].transform.localScale = new Vector3(0.01f,0.01f,1);
	}
	public override void startAnimate()
	{
		mIsEnd=false;
		Invoke("step1",0.5f);
	}

	/// <summary>
	/// Each value written here matches a tween target in the steps, so retargeting a tween needs
	/// the same change in this method.
	/// </summary>
	public override void endAnimate()
	{
		EndExchangeScale(BackGround,new Vector3(1280,720,1));
		EndExchangeAlpha(Text_1,1);
		EndExchangeScale(Text_1,new Vector3(336,121,1));
		EndExchangeAlpha(HeadImg,1);
		EndExchangeAlpha(StateBar_1,1);
		EndExchangeAlpha(StateBar_2,1);
		EndExchangePosition(StateBar_1,new Vector3(125,100,0));
		EndExchangePosition(StateBar_2,new Vector3(125,0,0));
		EndExchangePosition(HeadImg,new Vector3(-388,57,-1));
		
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			EndExchangeAlpha(i,1);
		
		setAlpha(mObjects[GivingItem],1);
		// The same call as step5, but with 0.001 in place of goodsTime.
		AnimctionTools.RandomIcon(goodsAtls,goodsName,0.001f,goodsSpeed,goods,getType);
		EndExchangeAlpha(GivingItemName,1);
		
		// Entry 11 lies in the fading range 8 to 17, so its fade-in is replaced by this 1.5 s
		// pulse.
		TweenAlpha clip= exchangeAlpha(11,1,0,1.5f,0);
		clip.style = UITweener.Style.PingPong;
		mObjects[FireEffect].SetActive(true);
		mIsEnd=true;
	}
	
	public void step1()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeScale(BackGround,new Vector3(0.01f,0.01f,1),new Vector3(1280,720,1),stepTime[0],0);
		Invoke("step2",stepTime[0]);
	}
	/// <summary>
	/// 特效一
	/// </summary>
	public void step2()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		TweenAlpha clip = exchangeAlpha(Text_1,0,1,stepTime[1],0);
		TweenScale clip1 = exchangeScale(Text_1,new Vector3(1400,1400,1),new Vector3(336,121,1),stepTime[1],0);
		
		Invoke("step3",stepTime[1]);
	}
	/// <summary>
	/// 人物头像出现
	/// </summary>
	public void step3()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeAlpha(HeadImg,0,1,stepTime[2],0.1f);
		Invoke("step4",stepTime[2]);
	}
	/// <summary>
	/// 状态条滑出
	/// </summary>
	public void step4()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeAlpha(StateBar_1,0,1,stepTime[3],0);
		exchangeAlpha(StateBar_2,0,1,stepTime[3],0);
		
		TweenPosition clip = exchangePosition(StateBar_1,new Vector3(1024,100,0),new Vector3(125,100,0),stepTime[3],0.1f);
		clip = exchangePosition(StateBar_2,new Vector3(1024,0,0),new Vector3(125,0,0),stepTime[3],0.2f);
		// The head starts this move at y 57, while initObjeState places it at y 80.
		clip = exchangePosition(HeadImg,new Vector3(0,57,-1),new Vector3(-388,57,-1),stepTime[3],0.1f);
		
		Invoke("step5",stepTime[3]);
		// Scheduled apart from the step chain and never checked against mIsEnd, so the fire effect
		// turns on 0.8 s after step4 even when the sequence has been skipped.
		Invoke("showFire",0.8f);
	}
	/// <summary>
	/// 赠送物品出现
	/// </summary>
	public void step5()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			exchangeAlpha(i,0,1,stepTime[4],0.3f);
		setAlpha(mObjects[GivingItem],1);
		AnimctionTools.RandomIcon(goodsAtls,goodsName,goodsTime,goodsSpeed,goods,getType);
		Invoke("step6",stepTime[4]);
	}
	public void step6()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		
		// Reuses stepTime[4] with a 0.3 s delay, while step7 follows after only 0.5 s.
		exchangeAlpha(GivingItemName,0,1,stepTime[4],0.3f);
		
		Invoke("step7",0.5f);
	}
	
	public void step7()
	{
		// Placed before the mIsEnd check so goodsNameObj is shown on both the normal and the
		// skipped path.
		goodsNameObj.SetActive(true);
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		TweenAlpha clip = exchangeAlpha(11,1,0,1.5f,0);
		clip.style = UITweener.Style.PingPong;
		mIsEnd=true;
	}


	public void showFire()
	{
		mObjects[FireEffect].SetActive(true);
	}

}
