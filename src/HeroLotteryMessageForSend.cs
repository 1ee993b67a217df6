/*
 * Builds the lottery requests and parses their reply. Both request classes send command 700007
 * with gateId and type through LoadDataBase and differ only in SetData. There the reply goes
 * either to the animated path, callByHttpMessage, or to callByHttpMessageNoAnimate, which only
 * adds heroes to the bag.
 */
using System;
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
using System.Xml.Serialization;

public class HeroLotteryMessageForSend : DataBase
{
	public int gateId;
	public int type;
	//构造函数
	public HeroLotteryMessageForSend() : base(null)
	{

	}

	public void Send( UnityEngine.Object obj,string str)
	{
		EEJson json				= EEJsonCreator.createJson();
		json.setValue("c",700007);
		json.setValue("gateId",gateId);
		json.setValue("type",type);
		SendJson				= json;
		LoadDataBase.loadDataBase.SendData( this );
	}
	public override void SetData()
	{
		// Runs with the reply in Json and hands it to the open panel.
		HeroLotterySystem.getInstance().callByHttpMessage(Json);
	}
}
public class HeroLotteryMessageCloseForSend : DataBase
{
	public int gateId;
	public int type;
	//构造函数
	public HeroLotteryMessageCloseForSend() : base(null)
	{
		
	}
	
	public void Send( UnityEngine.Object obj,string str)
	{
		EEJson json				= EEJsonCreator.createJson();
		json.setValue("c",700007);
		json.setValue("gateId",gateId);
		json.setValue("type",type);
		SendJson				= json;
		LoadDataBase.loadDataBase.SendData( this );
	}
	public override void SetData()
	{
		HeroLotterySystem.getInstance().callByHttpMessageNoAnimate(Json);
	}
}


public class HeroLotteryMessageForReceive
{
	public int rs;				// 结果	
	public BoxCO []boxes;
	public int gold;
	public int point;
	public HeroLotteryMessageForReceive()
	{
		
	}
	
	public bool Receive( EEJson json )
	{
		json.getValue("rs",out rs);
		// A result below 1 returns before boxes, gold and point are read, so they stay unset.
		if( rs < 1 )
		{
			return false;
		}
		boxes						= BoxCO.GetArray(json,"boxes");
		json.getValue("gold",out gold);
		json.getValue("point",out point);
		return true;
	}
}
