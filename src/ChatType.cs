/// <summary>
/// 频道值
/// </summary>
public enum ChatType
{
    /// <summary>
    /// Values are explicit and contiguous from 0; a new channel would take 10.
    /// </summary>
    SYSTEM_NOTIFY = 0,  //系统通知
    WORLD = 1,          //世界
    PERSON = 2,         //私聊
    GUILD = 3,          //家族
    EMAIL = 4,          //私接收的邮件
    RECHARGE = 5,       //充值
    UPDATE = 6,         //版本更新
    SYSTEM_NOTE = 7,    //系统提示
    SYSTEM_ACTIVITY = 8,//系统活动
    SYSTEM_MSG = 9,     //竞技场战报
}
