/*
 * Holds a record read from EEJson: a title, a sort key kept as a string, and an array of section
 * strings.
 */
using UnityEngine;

public class AnnoInfo:EEJsonObjectInterface {

	public string title;
	public string sort;
	public string[] sections;
	
	public bool fromJson(EEJson json){
		json.getValue("title",out title);
		json.getValue("sort",out sort);
		sections = ToolManager.GetStringArray(json,"sections");
		return true;
	}

	public static AnnoInfo[] GetArray(EEJson json,string key){
		EEJson val = null;
		json.getValue(key,out val);
		return GetArray(val);
	}
	/// <summary>
	/// Returns null when the key was missing or its value is null. Otherwise it builds one AnnoInfo
	/// per element, in order.
	/// </summary>
	public static AnnoInfo[] GetArray(EEJson json){
		if(json == null)
		{
			return null;
		}else{
			AnnoInfo[] results = new AnnoInfo[json.Count()];
			for(int i=0;i<results.Length;i++){
				results[i] = new AnnoInfo();
				results[i].fromJson(json.getAt(i));
			}
			return results;
		}
	}
}
