/*
 * Plays a defeat screen in five timed steps over mObjects, which needs at least 14 entries. The
 * steps are a background scale-up, a title pop-in, two bars sliding in from x 1024, entries 4 to
 * 13 fading in, and then entry 7 pulsing. Each step schedules the next with Invoke. Setting mIsEnd
 * true makes the next pending step call endAnimate, which snaps every object to the values the
 * steps tween toward.
 */
using UnityEngine;

/// <summary>
/// 战斗界面，失败动画
/// </summary>
public class LoseAnimate : MyAnimate
{
	const int BackGround = 0;
	const int Text_1 = 1;//跳出的文字
	
	const int StateBar_1 = 2;
	const int StateBar_2 = 3;
		
	const int AlphaBegin=4;
	const int AlphaEnd= 13;

	public override void initObjeState()
	{
		mObjects[Text_1].transform.localScale = new Vector3(0.01f,0.01f,1);
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			setAlpha(mObjects[i],0);
		mObjects[StateBar_1].transform.position = new Vector3(1024,130,-2);
		mObjects[StateBar_2].transform.position = new Vector3(1024,0,-2);

		mObjects[BackGround].transform.localScale = new Vector3(0.01f,0.01f,1);
	}
	public override void startAnimate()
	{
		mIsEnd=false;
		Invoke("step1",0.5f);
	}

	/// <summary>
	/// These final values copy the step targets. Change both together, or a skipped run will land
	/// on a different layout than a full one.
	/// </summary>
	public override void endAnimate()
	{
		EndExchangeScale(BackGround,new Vector3(1280,720,1));
		EndExchangeAlpha(Text_1,1);
		EndExchangeScale(Text_1,new Vector3(358,121,1));
		EndExchangeAlpha(StateBar_1,1);
		EndExchangeAlpha(StateBar_2,1);
		EndExchangePosition(StateBar_1,new Vector3(0,130,-2));
		EndExchangePosition(StateBar_2,new Vector3(0,0,-2));
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			EndExchangeAlpha(i,1);

		// Repeated here so that a skipped run still ends with entry 7 pulsing between 1 and 0 on a
		// 1.5 s half-cycle.
		TweenAlpha clip= exchangeAlpha(7,1,0,1.5f,0);
		clip.style = UITweener.Style.PingPong;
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
		TweenScale clip1 = exchangeScale(Text_1,new Vector3(1400,1400,1),new Vector3(358,121,1),stepTime[1],0);
		clip1.method = UITweener.Method.EaseOut;
		Invoke("step3",stepTime[1]);
	}
	/// <summary>
	/// 状态条滑出
	/// </summary>
	public void step3()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		exchangeAlpha(StateBar_1,0,1,stepTime[2],0);
		exchangeAlpha(StateBar_2,0,1,stepTime[2],0);
		exchangePosition(StateBar_1,new Vector3(1024,130,-2),new Vector3(0,130,-2),stepTime[2],0.1f);
		exchangePosition(StateBar_2,new Vector3(1024,0,-2),new Vector3(0,0,-2),stepTime[2],0.2f);
		Invoke("step4",stepTime[2]);
	}
	/// <summary>
	/// 链接线出
	/// </summary>
	public void step4()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		for(int i = AlphaBegin ; i <= AlphaEnd ; i++)
			exchangeAlpha(i,0,1,stepTime[3],0.3f);
		// Waits only 0.3 s rather than stepTime[3]. Entries 7 and the fading range share one
		// TweenAlpha per object, so step5's pulse on entry 7 replaces that entry's fade-in.
		Invoke("step5",0.3f);
	}
	/// <summary>
	/// 慢慢出现
	/// </summary>
	public void step5()
	{
		if(mIsEnd==true)
		{
			endAnimate();
			return;
		}
		TweenAlpha clip = exchangeAlpha(7,1,0,1.5f,0);
		clip.style = UITweener.Style.PingPong;
		mIsEnd=true;
	}


	
	
}
