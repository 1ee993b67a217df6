/*
 * Server message asking to move the role to mLoc; when the reply's rs is 1, SetData stores that
 * location on GameData.role.
 */
using UnityEngine;
using System.Net.Sockets;

public class WorldMoveMessage : DataBase
{
    public int rs;
    public string mLoc;
    public WorldMoveMessage():base(null)
	{
		
	}
	
	public void Send()
	{
		EEJson Json = EEJsonCreator.createJson();
		Json.setValue("c", 202001);
		Json.setValue("loc", mLoc);
		SendJson = Json;
		LoadDataBase.loadDataBase.SendData(this);
	}
	
	public override void SetData()
	{
        Json.getValue("rs", out rs);
        if (rs == 1 && GameData.role != null)
        {
            GameData.role.loc = mLoc;
        }
	}
}
