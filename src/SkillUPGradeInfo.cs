/*
 * Skill-upgrade config rows are parsed from JSON and grouped in a static table by skill quality,
 * then level. Each row's book rates are turned from text into integers while parsing. The book
 * slot screen reads this table to show a success rate.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 技能升级配表
/// </summary>
public class SkillUPGradeInfo : EEJsonObjectInterface {
	public int id;
	public int qual;
	public int level;
	private string _cBookRate;
	private string _cSpecialBookRate;
	public int SpecialBookRate;
	//书品质，成功率
	public Dictionary<int, int> bookRate = new Dictionary<int, int>();

	//品质，等级，配表数据
	public static Dictionary<int, Dictionary<int, SkillUPGradeInfo>> SkillUPGradeData = new Dictionary<int, Dictionary<int, SkillUPGradeInfo>>();

	public string cBookRate{
		set{
			_cBookRate = value;
			if(_cBookRate != null){
				// Reads "key,value,key,value" pairs; each value is divided by 10000 with integer
				// division, so "3,15000" maps 3 to 1. A single element or a trailing odd element
				// is skipped, and a repeated key makes Add throw.
				string[] rateArr = _cBookRate.Split(new char[]{','});
				if(rateArr.Length > 1){
					for(int i = 0; i < rateArr.Length / 2; i++){
						bookRate.Add(int.Parse(rateArr[i * 2]), int.Parse(rateArr[i * 2 + 1]) / 10000);
					}
				}
			}
		}
	}

	public string cSpecialBookRate{
		set{
			_cSpecialBookRate = value;
			if(_cSpecialBookRate != null){
				int.TryParse(_cSpecialBookRate, out SpecialBookRate);
				// A failed parse leaves 0; the value then gets the same integer division by 10000.
				SpecialBookRate = SpecialBookRate / 10000;
			}
		}
	}

	public static void InitSkillUPGradeData(TextAsset text){
		SkillUPGradeData.Clear();
		// Clears the table before reloading; a repeated qual and level pair in the data makes Add
		// throw.
		SkillUPGradeInfo[] infos = GetArray(EEJsonCreator.parse(text.text));
		for(int i = 0; i < infos.Length; i++){
			if(!SkillUPGradeData.ContainsKey(infos[i].qual)){
				SkillUPGradeData.Add(infos[i].qual, new Dictionary<int, SkillUPGradeInfo>());
			}
			SkillUPGradeData[infos[i].qual].Add(infos[i].level, infos[i]);
		}
	}

	public bool fromJson(EEJson json){
		json.getValue("id", out id);
		json.getValue("qual", out qual);
		json.getValue("level", out level);
		string bookRateText;
		json.getValue("cBookRate", out bookRateText);
		cBookRate = bookRateText;
		string specialBookRateText;
		json.getValue("cSpecialBookRate", out specialBookRateText);
		cSpecialBookRate = specialBookRateText;
		return true;
	}

	public static SkillUPGradeInfo[] GetArray(EEJson json, string key){
		EEJson array = null;
		json.getValue(key, out array);
		return GetArray(array);
	}

	public static SkillUPGradeInfo[] GetArray(EEJson json){
		if(json == null){
			return null;
		}
		SkillUPGradeInfo[] infos = new SkillUPGradeInfo[json.Count()];
		for(int i = 0; i < infos.Length; i++){
			infos[i] = new SkillUPGradeInfo();
			infos[i].fromJson(json.getAt(i));
		}
		return infos;
	}
}
