/*
 * Defines the record for one battle action and its per-target results, each read from an EEJson
 * object through EEJsonObjectInterface. BattleInfo.fromJson fills its own fields, then builds its
 * buffs and battleTargetInfos arrays from nested JSON arrays. Both classes offer GetArray
 * overloads that turn a keyed or bare JSON array into an array of parsed objects.
 */
using System;

public class BattleInfo : EEJsonObjectInterface
{
    public int operateType;
    public int operateIndex;//操作方
    public int targetIndex;//目标index
    public int operatorResult;//操作结果（是否命中）
    public int skillId;//技能id
    public int skillSort;//技能类型
    public int operatorHp;//操作方的生命值
    public int operatorXp;//操作方的怒气值
    public int dead;//操作方的死亡情况；
    /// <summary>
    /// moveAttact, shadow and canAttack are not read by fromJson, so parsed objects keep these
    /// defaults.
    /// </summary>
    public bool moveAttact = true;//是否走动攻击
    public bool shadow = false;//影杀
    public bool canAttack = true;//能攻击

    public Buff[] buffs;

   public BattleTagInfo[] battleTargetInfos;

   /// <summary>
   /// Returns true whatever keys the JSON holds.
   /// </summary>
   public bool fromJson(EEJson json)
   {
       json.getValue("operateType", out operateType);
       json.getValue("operateIndex", out operateIndex);
       json.getValue("targetIndex", out targetIndex);
       json.getValue("operatorResult", out operatorResult);
       json.getValue("skillId", out skillId);
       json.getValue("skillSort", out skillSort);
       json.getValue("operatorHp", out operatorHp);
       json.getValue("operatorXp", out operatorXp);
       json.getValue("dead", out dead);
       buffs = Buff.GetArray(json, "buffs");
       battleTargetInfos = BattleTagInfo.GetArray(json, "battleTargetInfos");

       return true;
   }
   /// <summary>
   /// Looks up the nested array under key and hands it to the bare overload, which returns null if
   /// the lookup leaves jsonData null.
   /// </summary>
   public static BattleInfo[] GetArray(EEJson json, string key)
   {
       EEJson jsonData = null;
       json.getValue(key, out jsonData);
       return GetArray(jsonData);
   }
   public static BattleInfo[] GetArray(EEJson json)
   {
       if (json == null)
       {
           return null;
       }
       // Sizes the result to the JSON element count and parses element i into slot i, so an empty
       // JSON array gives an empty array rather than null.
       BattleInfo[] rewardarr = new BattleInfo[json.Count()];
       for (int i = 0; i < rewardarr.Length; i++)
       {
           rewardarr[i] = new BattleInfo();
           rewardarr[i].fromJson(json.getAt(i));
       }
       return rewardarr;
   }
}
public class BattleTagInfo : EEJsonObjectInterface
{
    public BattleTagInfo()
    {
    }
    public int skillId;
    public int targetIndex;//目标位置
    public int targetHp;//目标血量
    public int targetXp;//目标怒气
    public int targetLive;//目标是生存
    public int isDodge;//是否被闪避
    public int isCrit;//是否暴击
    public int cut;   //伤血量
    public int cut1;  //中毒扣血量
    public int cut2;  //流血扣血量
    /// <summary>
    /// Read as one string here, unlike the Buff array on BattleInfo.
    /// </summary>
    public string buffs;//连击行为
    public bool fromJson(EEJson json)
    {
        json.getValue("skillId", out skillId);
        json.getValue("targetIndex", out targetIndex);
        json.getValue("targetHp", out targetHp);
        json.getValue("targetXp", out targetXp);
        json.getValue("targetLive", out targetLive);
        json.getValue("isDodge", out isDodge);
        json.getValue("isCrit", out isCrit);
        json.getValue("cut", out cut);
        json.getValue("cut1", out cut1);
        json.getValue("cut2", out cut2);
        json.getValue("buffs", out buffs);
        return true;
    }
    public static BattleTagInfo[] GetArray(EEJson json, string key)
    {
        EEJson jsonData = null;
        json.getValue(key, out jsonData);
        return GetArray(jsonData);
    }
    /// <summary>
    /// Same pattern as BattleInfo.GetArray: a null input yields null, otherwise one parsed object
    /// per element.
    /// </summary>
    public static BattleTagInfo[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }
        BattleTagInfo[] rewardarr = new BattleTagInfo[json.Count()];
        for (int i = 0; i < rewardarr.Length; i++)
        {
            rewardarr[i] = new BattleTagInfo();
            rewardarr[i].fromJson(json.getAt(i));
        }
        return rewardarr;
    }
}
