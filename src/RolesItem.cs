/*
 * Holds one role record read from JSON, such as level, union, fighting strength and resources;
 * fromJson copies the listed keys one by one and GetArray builds an array of records from a JSON
 * array.
 */
using System;

public class RolesItem: EEJsonObjectInterface
{
    public string	id;
	public string	name;
	public int	lv;
	public string	union;
	public int	fighting;
	public int	state;
	public int	sex;
	public int				stone;
	public int				gold;
	public int				relType;
    public long relAddTime;
	public bool				isEnd;
	public string	heroList;
	public string	reapTimes;
	public string	reapCd;
	public int	slaveLoc;
    public int isRobot;
    public string resName;
   
    #region EEJsonObjectInterface 成员
    /// <summary>
    /// isEnd is not among the keys read, so it keeps its default false; heroList, reapTimes and
    /// reapCd stay as raw strings.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("name", out name);
        json.getValue("lv", out lv);
        json.getValue("union", out union);
        json.getValue("fighting", out fighting);
        json.getValue("state", out state);
        json.getValue("sex", out sex);
        json.getValue("stone", out stone);
        json.getValue("gold", out gold);
        json.getValue("relType", out relType);
        json.getValue("relAddTime", out relAddTime);
        json.getValue("heroList", out heroList);
        json.getValue("reapTimes", out reapTimes);
        json.getValue("reapCd", out reapCd);
        json.getValue("slaveLoc", out slaveLoc);
        json.getValue("isRobot", out isRobot);
        json.getValue("resName", out resName);
        return true;
    }

    public static RolesItem[] GetArray(EEJson json, string key)
    {
        EEJson js = null;
        // Looks up the nested array under key and defers to the overload below.
        json.getValue(key, out js);
        return GetArray(js);
    }

    public static RolesItem[] GetArray(EEJson json)
    {
        // A missing array gives an empty array, so callers can loop without a null check.
        if (json == null)
        {
            return new RolesItem[0];
        }
        RolesItem[] params1 = new RolesItem[json.Count()];
        for (int i = 0; i < params1.Length; ++i)
        {
            params1[i] = new RolesItem();
            params1[i].fromJson(json.getAt(i));
        }
        return params1;
    }
    #endregion
}
