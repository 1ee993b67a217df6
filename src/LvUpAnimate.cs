/*
 * Plays a level-up screen over twelve mObjects entries in six timed steps. The steps are a
 * background scale-up, three title pieces popping in with staggered delays, a head image fade-in,
 * four bars and the head sliding into place, a bottom board fading in, and DownText pulsing. Steps
 * chain through Invoke using stepTime[0] to stepTime[4]. Any step that finds mIsEnd true calls
 * endAnimate instead of tweening. initObjeState sets the hidden start state that the steps animate
 * from.
 */
using UnityEngine;

/// <summary>
/// 战斗界面，升级动画
/// </summary>
public class LvUpAnimate : MyAnimate
{
	const int Text_1 = 0;//跳出的文字1
	const int Text_2 = 1;//跳出的文字2
	const int Text_3 = 2;//跳出的文字3
	
	
	const int HeadImg = 3;//人物头像
	
	const int StateBar_1 = 4;
	const int StateBar_2 = 5;
	const int StateBar_3 = 6;
	const int StateBar_4 = 7;
	
	const int DownBoard = 8;
	const int DownText = 9;
	const int DownPressContinueImg = 10;
	const int BackGround = 11;
	


	public override void initObjeState()
	{
		mObjects[Text_1].transform.localScale = new Vector3(0.01f,0.01f,1);
		mObjects[Text_2].transform.localScale = new Vector3(0.01f,0.01f,1);
		mObjects[Text_3].transform.localScale = new Vector3(0.01f,0.01f,1);
	
		setAlpha(mObjects[DownBoard],0);
		setAlpha(mObjects[DownText],0);
		setAlpha(mObjects[DownPressContinueImg],0);

		mObjects[HeadImg].transform.position = new Vector3(0,80,0);
		setAlpha(mObjects[HeadImg],0);

		mObjects[StateBar_1].transform.position = new Vector3(1024,165,0);
		mObjects[StateBar_2].transform.position = new Vector3(1024,65,0);
		mObjects[StateBar_3].transform.position = new Vector3(1024,-35,0);
		mObjects[StateBar_4].transform.position = new Vector3(1024,-135,0);

		mObjects[BackGround].transform.localScale = new Vector3(0.01f,0.01f,1);
	}

	public override void startAnimate()
	{
		// mIsEnd is not touched here, unlike the win and lose screens. If it is still true when
		// step1 runs, the sequence jumps straight to the final state.
		Invoke("step1",0.5f);
	}

	/// <summary>
	/// These final values mirror each step's tween targets. The title sizes, the bar x of 150 and
	/// the head x of -352 must change in both places.
	/// </summary>
	public override void endAnimate()
	{
		EndExchangeScale(BackGround,new Vector3(1280,720,1));
		EndExchangeAlpha(Text_1,1);
		EndExchangeAlpha(Text_2,1);
		EndExchangeAlpha(Text_3,1);

		EndExchangeScale(Text_1,new Vector3(81,106,1));
		EndExchangeScale(Text_2,new Vector3(69,62,1));
		EndExchangeScale(Text_3,new Vector3(100,89,1));

		EndExchangeAlpha(HeadImg,1);

		EndExchangeAlpha(StateBar_1,1);
		EndExchangeAlpha(StateBar_2,1);
		EndExchangeAlpha(StateBar_3,1);
		EndExchangeAlpha(StateBar_4,1);

		EndExchangePosition(StateBar_1,new Vector3(150,165,0));
		EndExchangePosition(StateBar_2,new Vector3(150,65,0));
		EndExchangePosition(StateBar_3,new Vector3(150,-35,0));
		EndExchangePosition(StateBar_4,new Vector3(150,-135,0));

		EndExchangePosition(HeadImg,new Vector3(-352,80,0));

		EndExchangeAlpha(DownBoard,1);
		EndExchangeAlpha(DownText,1);
		EndExchangeAlpha(DownPressContinueImg,1);

		// Starts the same pulse as step6, but with a 1.5 s half-cycle instead of 2 s.
		TweenAlpha clip= exchangeAlpha(DownText,1,0,1.5f,0);
		clip.style = UITweener.Style.PingPong;
		mIsEnd=true;
	}

	//背景出现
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
	//文字特效
	public void step2()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		// Delays of 0, 0.3 and 0.6 s stagger the three pieces. With stepTime[1] = 0.5, step3
		// begins while the third piece still has 0.6 s of its tween left.
		TweenAlpha clip = exchangeAlpha(Text_1,0,1,stepTime[1],0);
		exchangeAlpha(Text_2,0,1,stepTime[1],0.3f);
		exchangeAlpha(Text_3,0,1,stepTime[1],0.6f);
		
		TweenScale clip1 = exchangeScale(Text_1,new Vector3(1400,1400,1),new Vector3(81,106,1),stepTime[1],0);
		clip1 = exchangeScale(Text_2,new Vector3(1400,1400,1),new Vector3(69,62,1),stepTime[1],0.3f);
		clip1 =  exchangeScale(Text_3,new Vector3(1400,1400,1),new Vector3(100,89,1),stepTime[1],0.6f);
		Invoke("step3",stepTime[1]);
	}
	//头像出现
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
	//状态条滑出
	public void step4()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeAlpha(StateBar_1,0,1,stepTime[3],0);
		exchangeAlpha(StateBar_2,0,1,stepTime[3],0);
		exchangeAlpha(StateBar_3,0,1,stepTime[3],0);
		exchangeAlpha(StateBar_4,0,1,stepTime[3],0);

		// Bars start 0.1 s apart so they arrive in order from top to bottom. The head moves left
		// together with the first bar.
		TweenPosition clip = exchangePosition(StateBar_1,new Vector3(1024,165,0),new Vector3(150,165,0),stepTime[3],0.1f);
		clip = exchangePosition(StateBar_2,new Vector3(1024,65,0),new Vector3(150,65,0),stepTime[3],0.2f);
		clip = exchangePosition(StateBar_3,new Vector3(1024,-35,0),new Vector3(150,-35,0),stepTime[3],0.3f);
		clip = exchangePosition(StateBar_4,new Vector3(1024,-135,0),new Vector3(150,-135,0),stepTime[3],0.4f);
		clip = exchangePosition(HeadImg,new Vector3(0,80,0),new Vector3(-352,80,0),stepTime[3],0.1f);
		
		Invoke("step5",stepTime[3]);
	}
	//底部出现
	public void step5()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeAlpha(DownBoard,0,1,stepTime[4],0);
		exchangeAlpha(DownText,0,1,stepTime[4],0);
		exchangeAlpha(DownPressContinueImg,0,1,stepTime[4],0);

		Invoke("step6",stepTime[4]);
	}

	//慢慢出现
	public void step6()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		// Reuses DownText's TweenAlpha from step5 and turns its finished fade-in into an endless
		// fade between 1 and 0. Setting mIsEnd then marks the sequence as done.
		TweenAlpha clip = exchangeAlpha(DownText,1,0,2,0);
		clip.style = UITweener.Style.PingPong;
		mIsEnd=true;
	}
	
	
}
