/*
 * Holds one combatant's battle stats as read from JSON. WarObject.InitData copies maxHp, hp, xp,
 * pid, name and index from it into the on-screen unit. GetArray turns a JSON list into an array of
 * these, keeping the server's order.
 */
using System;
using UnityEngine;

/// <summary>
/// 战斗武将
/// </summary>
public class WarHeroData : EEJsonObjectInterface
{

    //战斗数据
    public int pid;
    public int level;
    public int hp;
    public int maxHp;
    public int xp;

    public int battleType;

    public int lastHp;
    public int hpPer;
    public int index;
    public string id = string.Empty; 

    public string name = string.Empty;
    
    /// <summary>
    /// Like the other initializers, the 1 only holds until fromJson runs. C# requires every out
    /// argument to be assigned before getValue returns, so each call overwrites its field.
    /// </summary>
    public int actorType = 1;
    //新品质
    public int quality;
    //攻击
    public int att;

    //普通技能
    public int normalSkill;
    //特殊技能
    public int specialSkill;

    public int attType; 

    
    #region BEAN
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("pid", out this.pid);
        json.getValue("name", out this.name);
        json.getValue("level", out this.level);
        json.getValue("actorType", out this.actorType);
        json.getValue("hp", out this.hp);
        json.getValue("maxHp", out this.maxHp);
        json.getValue("xp", out this.xp);
        json.getValue("battleType", out this.battleType); 
        json.getValue("lastHp", out this.lastHp);
        json.getValue("hpPer", out this.hpPer);

        json.getValue("index", out this.index);
        json.getValue("quality", out this.quality);
        json.getValue("att", out this.att);
        json.getValue("normalSkill", out this.normalSkill);
        json.getValue("specialSkill", out this.specialSkill);
        json.getValue("attType", out this.attType);

        return true;
    }

    /// <summary>
    /// Fetches the child node under key and delegates to the one-argument overload. A null child
    /// gives a null array.
    /// </summary>
    public static WarHeroData[] GetArray(EEJson json, string key)
    {
        EEJson childJson = null;
        json.getValue(key, out childJson);
        return GetArray(childJson);
    }
    public static WarHeroData[] GetArray(EEJson json)
    {
        if (json == null) return null;
        // Sized by json.Count(). Each slot gets a new WarHeroData filled from json.getAt(i).
        WarHeroData[] array = new WarHeroData[json.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new WarHeroData();
            array[i].fromJson(json.getAt(i));
        }
        return array;
    }
    #endregion

}
