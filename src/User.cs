using UnityEngine;



/// <summary>
/// 战斗中玩家角色
/// </summary>
public class User
{
    /// <summary>
    /// 账户ID
    /// </summary>
    public string accountId=string.Empty;

    /// <summary>
    /// 玩家角色名
    /// </summary>
    public string name = string.Empty;

    /// <summary>
    /// 机器码
    /// </summary>
    public string machineId=string.Empty;

    /// <summary>
    /// 计数器
    /// </summary>
    public int c { get; set; }
}
