/// <summary>
/// 游戏进度对象
/// </summary>
public class ProcessObject : EEJsonObjectInterface
{
    /// <summary>
    /// 轮数
    /// </summary>
    public int round;

    /// <summary>
    /// 状态集
    /// </summary>
    public Buff[] buff;

    /// <summary>
    /// 该轮当前进度详细
    /// </summary>
    public BattleInfo[] roundInfo;

    #region BEAN
    /// <summary>
    /// round is read directly, while buff and roundInfo are built by the element types' own
    /// GetArray helpers. The method returns true whichever keys are present.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("round", out this.round);
        this.buff = Buff.GetArray(json, "buff");
        this.roundInfo = BattleInfo.GetArray(json, "roundInfo");
        return true;
    }

    /// <summary>
    /// Fetches the child node under key and hands it to the one-argument overload, so a null child
    /// gives a null array rather than an empty one.
    /// </summary>
    public static ProcessObject[] GetArray(EEJson json, string key)
    {
        EEJson childJson = null;
        json.getValue(key, out childJson);
        return GetArray(childJson);
    }
    public static ProcessObject[] GetArray(EEJson json)
    {
        if (json == null) return null;
        // The array length comes from json.Count(). Element i is a new ProcessObject filled from
        // json.getAt(i), so server order is kept.
        ProcessObject[] array = new ProcessObject[json.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new ProcessObject();
            array[i].fromJson(json.getAt(i));
        }
        return array;
    }
    #endregion
}
