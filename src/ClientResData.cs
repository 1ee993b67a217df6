/*
 * Loads a JSON array of resource records into a static dictionary keyed by id and looks them up by
 * id. initData clears and refills the shared table; getClientRes reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientResData : EEJsonObjectInterface{
	public static Dictionary<string,ClientResData>	sClientResData = new Dictionary<string, ClientResData>();

	public string id{get;set;}
	public string name{get;set;}
	public string modeName{get;set;}
	public string banshenIcon{get;set;}
	public string bitmapName{get;set;}
	public string iconName{get;set;}
	public string color{get;set;}
	public string skillBackGround{get;set;}
	public string notes{get;set;}

	public	ClientResData(){
	
	}

	//设置ClientResData的数据
	public	static	void	initData(TextAsset	text){
		if(text == null){
			return;
		}
		// Clearing first makes a reload replace the table; Dictionary.Add throws on a duplicate
		// id, stopping the loop at that record.
		sClientResData.Clear();
		EEJson	json = EEJsonCreator.parse(text.text);
		int	total = json.Count();
		if(total > 0){
			for(int i = 0 ; i < total; i++){
				EEJson	temp = json.getAt(i);
				ClientResData	data = new ClientResData();
				data.fromJson(temp);
				sClientResData.Add(data.id,data);
			}
		}
	}
	/// <summary>
	/// Logs each requested id; a missing id logs an error and returns null, so callers must check
	/// for null.
	/// </summary>
	public static ClientResData getClientRes(string id){
		Debug.Log("资源ID: "+id.ToString());
		if(sClientResData.ContainsKey(id)){
			return sClientResData[id];
		}
		Debug.LogError("资源未找到~~~!!!");
		return null;
	}

	public		bool		fromJson(EEJson json){
		// temp is reused for every key, each field takes whatever getValue writes out, and the
		// method always returns true.
		string		temp = string.Empty;

		json.getValue("id", out	temp);
		this.id = temp;
		
		json.getValue("name",out temp);
		this.name = temp;
		
		json.getValue("modeName",out temp);
		this.modeName= temp;
		
		json.getValue("banshenIcon",out temp);
		this.banshenIcon = temp;
		
		json.getValue("bitmapName",out temp);
		this.bitmapName = temp;
		
		json.getValue("iconName",out temp);
		this.iconName = temp;
		
		json.getValue("color",out temp);
		this.color = temp;
		
		json.getValue("skillBackGround",out temp);
		this.skillBackGround = temp;
		
		json.getValue("notes",out temp);
		this.notes = temp;

		return	true;
	}
}
