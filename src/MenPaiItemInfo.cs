/*
 * Fills a role status panel with stamina and energy, their recovery countdowns, the harvest state
 * of the JiuGuan, TieJiangPu and JingSiJu buildings, and a protection timer. Start calls show
 * once, then runs ShowTime every second, and ShowTime recomputes each countdown from GameData.role
 * and GameData.MyBuilds. Results are written through write-only properties, each bound to one
 * timeLabel slot. AddTL, AddJL and AddSQ open a message panel and subscribe CallAdd to
 * GameData.InterimHandler; when it fires, CallAdd unsubscribes and redraws. ToSZ, ToShanZhuang and
 * ToVipPanel switch scenes or send a server request.
 */
using UnityEngine;
using System;

public class MenPaiItemInfo : ManagerBase {
	public UILabel[] roleLabel;
	public UILabel[] timeLabel;
	public UILabel[] num;
	
	// Use this for initialization
	void Start () {
		show();
		// The first tick comes one second after Start, and ticks then repeat every second for as
		// long as the component runs.
		InvokeRepeating("ShowTime" , 1 , 1);
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void show()
	{
				
		// Slots 6 to 9 are cleared here and refilled by the ShowTime call at the end of this
		// method.
		timeLabel[6].text = string.Empty;
		timeLabel[7].text = string.Empty;
		timeLabel[8].text = string.Empty;
		timeLabel[9].text = string.Empty;

		roleLabel[5].text = string.Format("体力{0}/{1}",GameData.role.tl,GameData.role.tlsx);
		roleLabel[6].text = string.Format("精力{0}/{1}",GameData.role.jl,GameData.role.jlsx);

		
		// All three buildings must be keys in MyBuilds once it has any entry, or the lookups below
		// fail.
		if(GameData.MyBuilds!=null && GameData.MyBuilds.Count > 0)
		{
			// The first 5 harvests are free and shown as remaining out of 5. After that, the count
			// is the VIP extra left: reapTimesA + 5 - reapTimes out of reapTimesA. With reapTimesA
			// 3 and 6 harvests taken, it shows "2/3".
			if(GameData.MyBuilds[BuildingType.JiuGuan].reapTimes<5)
			{
				num[0].text = string.Format("{0}/{1}",5-GameData.MyBuilds[BuildingType.JiuGuan].reapTimes,5);
			}
			else
			{
				num[0].text = string.Format("{0}/{1}",GameData.VipInfos[GameData.role.vip].reapTimesA + 5  - GameData.MyBuilds[BuildingType.JiuGuan].reapTimes,
				                                      GameData.VipInfos[GameData.role.vip].reapTimesA);
			}
			
			if(GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes<5)
			{
				num[1].text = string.Format("{0}/{1}",5-GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes,5);
			}
			else
			{
				num[1].text = string.Format("{0}/{1}",GameData.VipInfos[GameData.role.vip].reapTimesB + 5 - GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes,
				                                      GameData.VipInfos[GameData.role.vip].reapTimesB);
			}
			
			if(GameData.MyBuilds[BuildingType.JingSiJu].reapTimes<5)
			{
				num[2].text = string.Format("{0}/{1}",5-GameData.MyBuilds[BuildingType.JingSiJu].reapTimes,5);
			}
			else
			{
				num[2].text = string.Format("{0}/{1}",GameData.VipInfos[GameData.role.vip].reapTimesC + 5 - GameData.MyBuilds[BuildingType.JingSiJu].reapTimes,
				                                      GameData.VipInfos[GameData.role.vip].reapTimesC);
			}
		}

		ShowTime();
	}
	
	public void ShowTime()
	{

		// Time to full is the whole missing points times the period, minus the part of the current
		// period already passed. With cap 100, current 97, tltime 360 and lasttl 120, that is
		// 3*360 - (360-120) = 840 seconds.
		if(GameData.role.tlsx > GameData.role.tl)
		{
			nextTlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , GameData.role.lasttl));
			allTlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 ,  
			               	(GameData.role.tlsx-GameData.role.tl)*GameData.role.tltime-(GameData.role.tltime - GameData.role.lasttl)));
		}
		else
		{
			nextTlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , 0));
			allTlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 ,0));
		}
		
		if( GameData.role.jlsx > GameData.role.jl)
		{
			nextJlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 ,GameData.role.lastjl));
			// Energy uses the same formula with a fixed period of 3*60*60 = 10800 seconds. Two
			// points short with lastjl 600 gives 21600 - 10200 = 11400 seconds.
			allJlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , 
			       	 (GameData.role.jlsx-GameData.role.jl)*3*60*60-(3*60*60-GameData.role.lastjl)));
		}
		else
		{
			nextJlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , 0));
			allJlTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , 0));
		}
		
		roleLabel[5].text = string.Format("体力{0}/{1}",GameData.role.tl,GameData.role.tlsx);
		roleLabel[6].text = string.Format("精力{0}/{1}",GameData.role.jl,GameData.role.jlsx);
		
		if(GameData.MyBuilds!=null && GameData.MyBuilds.Count > 0)
		{
			
			// reapCdEnd is divided by 1000, so it is read as milliseconds. The states are checked
			// in order: cooldown, then free harvest under 5, then forced harvest while below 5
			// plus the VIP extra, then the limit reached. With reapTimesA 3, counts 5 to 7 allow a
			// forced harvest and 8 is full.
			if(GameData.MyBuilds[BuildingType.JiuGuan].reapCdEnd > 0)
			{
				jgZSTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , GameData.MyBuilds[BuildingType.JiuGuan].reapCdEnd/1000));
			}
			else if(GameData.MyBuilds[BuildingType.JiuGuan].reapTimes<5)
			{
				jgZSTime="可征收";
			}
			else if(GameData.MyBuilds[BuildingType.JiuGuan].reapTimes >= 5 && 5+GameData.VipInfos[GameData.role.vip].reapTimesA > GameData.MyBuilds[BuildingType.JiuGuan].reapTimes)
			{
				jgZSTime="可强征";
			}
			else if((5+GameData.VipInfos[GameData.role.vip].reapTimesA) == (GameData.MyBuilds[BuildingType.JiuGuan].reapTimes))
			{
				jgZSTime="征收次数已满";
			}	
			else
			{
				// An empty string makes the property setter show its default text.
				jgZSTime=string.Empty;
			}
			
			
			if(GameData.MyBuilds[BuildingType.TieJiangPu].reapCdEnd > 0)
			{
				tjpZSTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , GameData.MyBuilds[BuildingType.TieJiangPu].reapCdEnd/1000));
			}
			else if(GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes<5)
			{
				tjpZSTime="可征收";
			}
			else if(GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes >= 5 && 
			        5+GameData.VipInfos[GameData.role.vip].reapTimesB > GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes)
			{
				tjpZSTime="可强征";
			}
			else if((5+GameData.VipInfos[GameData.role.vip].reapTimesB) == (GameData.MyBuilds[BuildingType.TieJiangPu].reapTimes))
			{
				tjpZSTime="征收次数已满";
			}	
			else
			{
				tjpZSTime=string.Empty;
			}
			
			
			if(GameData.MyBuilds[BuildingType.JingSiJu].reapCdEnd > 0)
			{
				jsjZSTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , GameData.MyBuilds[BuildingType.JingSiJu].reapCdEnd/1000));
			}
			else if(GameData.MyBuilds[BuildingType.JingSiJu].reapTimes<5)
			{
				jsjZSTime="可征收";
			}
			else if(GameData.MyBuilds[BuildingType.JingSiJu].reapTimes >= 5 && 
			        5+GameData.VipInfos[GameData.role.vip].reapTimesC > GameData.MyBuilds[BuildingType.JingSiJu].reapTimes)
			{
				jsjZSTime="可强征";
			}
			else if((5+GameData.VipInfos[GameData.role.vip].reapTimesC) == (GameData.MyBuilds[BuildingType.JingSiJu].reapTimes))
			{
				jsjZSTime="征收次数已满";
			}	
			else
			{
				jsjZSTime=string.Empty;
			}
		}
		
		if(GameData.role.cjgBhTime > 0)
		{
			cjgBHTime=GameData.GetTimeSpanString(new TimeSpan( 0 , 0 , GameData.role.cjgBhTime));
		}
		else
		{
			cjgBHTime=string.Empty;
		}
		
	}
	
	public string nextTlTime
	{
		set
		{
			timeLabel[0].text = value;
		}
	}
	
	public string allTlTime
	{
		set
		{
			timeLabel[1].text = value;
		}
	}
	
	public string nextJlTime
	{
		set
		{
			timeLabel[2].text = value;
		}
	}
	
	
	public string allJlTime
	{
		set
		{
			timeLabel[3].text = value;
		}
	}
	
	public string nextMoTime
	{
		set
		{
			
		}
	}
	
	
	public string allMoTime
	{
		set
		{
			
		}
	}
	
	public string jgZSTime
	{
		set
		{
			// When the value is empty, the label shows only the fixed prefix, because the format
			// argument is an empty string.
			if(value.Length>0)
			{
				timeLabel[6].text = value;
			}
			else
			{
				timeLabel[6].text = string.Format("可征收{0}",string.Empty);				
			}
		}
	}
	
	public string tjpZSTime
	{
		set
		{
			if(value.Length>0)
			{
				timeLabel[7].text = value;
			}
			else
			{
				timeLabel[7].text = string.Format("可征收{0}",string.Empty);				
			}
		}
	}
	
	public string jsjZSTime
	{
		set
		{
			if(value.Length > 0)
			{
				timeLabel[8].text = value;
			}
			else
			{
				 timeLabel[8].text = string.Format("可征收{0}",string.Empty);				
			}
		}
	}
	
	public string cjgBHTime
	{
		set
		{
			if(value.Length>0)
			{
				timeLabel[9].text = value;
			}
			else
			{
				timeLabel[9].text = string.Format("无保护时间{0}",string.Empty);				
			}
		}
	}
	public int zdlNumber
	{
		set
		{
			
		}
	}
	
	/// <summary>
	/// The message key chooses the dialog; CallAdd then runs when GameData raises InterimHandler.
	/// </summary>
	public void AddTL()
	{ 
		GameData.ShowMsgPanel(GameData.MsgData["100201"] , string.Empty);
		GameData.InterimHandler+=new EventHandler(CallAdd);		
	}
	
	public void AddJL()
	{
		GameData.ShowMsgPanel(GameData.MsgData["100202"] , string.Empty);
		GameData.InterimHandler+=new EventHandler(CallAdd);
	}
	public void AddSQ()
	{
		GameData.ShowMsgPanel(GameData.MsgData["100214"] , string.Empty);
		GameData.InterimHandler+=new EventHandler(CallAdd);
		
	}
	
	public void CallAdd(object sender, EventArgs e)
	{
		// A new delegate with the same target and method matches the one added earlier, so each
		// callback removes one subscription. Each request therefore redraws only once.
		GameData.InterimHandler-=new EventHandler(CallAdd);
		show();
	}
	
	public void ToSZ()
	{

		// When the player is already in that scene with a role manager open, closing it is enough;
		// otherwise a server request is needed.
		if(SceneManager.curScene.sceneName.Equals("shanZhuang") && RoleManager.roleManager != null)
		{
			RoleManager.roleManager.Close();
		}
		else
		{
			ToShanZhuang();
		}

	}
	
	public void ToShanZhuang()
	{
		// A build not yet opened stops the request and shows a message instead.
		if(!GameData.role.isOpenBuild("6"))
		{
			GameData.ShowMsgPanel(GameData.MsgData["100012"] , "1|0");
			return;
		}		
		EEJson _params=EEJsonCreator.createJson();
		_params.setValue("c", 200003);

		LoadDataBase.loadDataBase.SendData(new ToShanZhuangInfo(_params));
	}
	public void ToVipPanel()
	{
		// The current scene is remembered as the return target, except when the player is already
		// in the store scene.
		if(!SceneManager.curScene.sceneName.Equals("DJSC"))
		{
			StoreMang.toScen=SceneManager.curScene.sceneName;
		}
		StoreMang.toPanel=3;
		NavLoading.NavToScene("DJSC" , false);
		RoleManager.roleManager.Close();		
	}
	
}
