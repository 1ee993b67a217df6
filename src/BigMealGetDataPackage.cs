/*
 * Defines the request and reply messages handled by BigMealSystem. Each ForSend class builds an
 * EEJson holding only a command code in "c" and passes itself to
 * LoadDataBase.loadDataBase.SendData. Its SetData then hands Json to the matching BigMealSystem
 * handler. Each ForReceive class reads "rs" first and returns false when it is below 1, leaving
 * its other fields unset.
 */
using UnityEngine;

/// <summary>
/// 获得开启府内宴会的信息的数据包
/// </summary>
public class BigMealGetInfomationMsgForSend:DataBase{
	/// <summary>
	/// Passes null to the DataBase constructor. The request body is supplied later in Send through
	/// SendJson.
	/// </summary>
	public BigMealGetInfomationMsgForSend() : base(null)
	{

	}

	public void Send( UnityEngine.Object obj, string str )
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c",302001);
		// SendJson must be set before SendData, because SendData receives this object rather than
		// the json itself.
		SendJson = json;
		LoadDataBase.loadDataBase.SendData(this);
	}
	public override void SetData ()
	{
		BigMealSystem.getInstance().onDataSynchronize(Json);
	}

}

/// <summary>
/// 提升缘分数值
/// </summary>
public class BigMealEatFoodMsgForSend:DataBase{
	public BigMealEatFoodMsgForSend() : base(null)
	{
	}

	public void Send( UnityEngine.Object obj, string str )
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c",302003);

		SendJson = json;
		LoadDataBase.loadDataBase.SendData(this);
	}
	public override void SetData ()
	{
		BigMealSystem.getInstance().onEatFoodRecive(Json);
	}

}


/// <summary>
/// 领取酒
/// </summary>
public class BigMealGetWineMsgForSend:DataBase{
   
	public BigMealGetWineMsgForSend() : base(null)
	{
		
	}
	
	
	public void Send( UnityEngine.Object obj, string str )
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c",302005);

		SendJson = json;
		LoadDataBase.loadDataBase.SendData(this);
	}
	public override void SetData ()
	{
		BigMealSystem.getInstance().onGetWineRecive(Json);
	}
	
}

/// <summary>
/// Big meal get infomation msg for receive.
/// 开始府内宴会
/// </summary>
public class BigMealGetInfomationMsgForReceive{
	public BigMealGetInfomationMsgForReceive ()
	{}
	public int[] infos;
	public int useType;
	public int rs;
		public bool Receive(EEJson json){
			json.getValue("rs",out rs);
			if(rs<1)
			{
				return false;
			}
		EEJson eeJson = null;
		// infos is only allocated when the key is present; otherwise it stays null. useType is
		// still read either way.
		if(json.getValue("infos", out eeJson))
		{
			int count = eeJson.Count();
			infos = new int[count];
			for(int i=0; i < count; i++)
			{
				EEJson node = eeJson.getAt(i);
				infos[i] = node.getInt();
			}
		}
		json.getValue("useType",out useType);

			return true;
	}
}

/// <summary>
/// 提升缘分数值
/// </summary>
public class BigMealEatFoodMsgForReceive{

	/// <summary>
	/// 服返回吃完以后的好感度
	/// </summary>
	public int sp;
	/// <summary>
	/// &lt;=0 失败
	/// </summary>
	public int rs;

	public BigMealEatFoodMsgForReceive ()
	{}

	public bool Receive(EEJson json){
		json.getValue("rs",out rs);
		if(rs<1)
		{
			return false;
		}
		// sp is only read after a successful rs, so on failure it keeps its earlier value, which
		// is 0 for a new object.
		json.getValue("sp",out sp);
		return true;
	}
}

/// <summary>
/// 领取酒
/// </summary>
public class BigMealGetWineMsgForReceive{

	public BigMealGetWineMsgForReceive ()
	{}
	
	public int rs;
	public Goods[] items;
	public bool Receive(EEJson json){
		json.getValue("rs",out rs);
		if(rs<1)
		{
			return false;
		}
		
		items = Goods.GetArray(json,"items");
		return true;
	}
}
