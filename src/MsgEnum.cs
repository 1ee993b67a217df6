/// <summary>
/// 可能会改扣多少,如果UI界面没有,就左侧反馈
/// </summary>
public enum MsgAnchorType
{
    /// <summary>
    /// 马上显示 提示类型
    /// </summary>
    Promptly,
    /// <summary>
    /// 消息引发操作之前 创建原生消息框
    /// </summary>
    BeforeAction,
    /// <summary>
    /// 消息引发操作之后
    /// </summary>
    AfterAction,
    /// <summary>
    /// 无前后关系的创建原生消息框
    /// </summary>
    Custom, 
    /// <summary>
    /// 异常
    /// </summary>
    GateError
}

/// <summary>
/// 消息类型
/// </summary>
public enum MsgType
{
    /// <summary>
    /// 常规:[显示标题+消息内容+依次排序+点击按钮KEY传回]
    /// </summary>
    common,
    /// <summary>
    /// 充值:[显示标题+充值到账户+充值拒绝]
    /// </summary>
    pay,
    /// <summary>
    /// 体力[tili] 
    /// </summary>
    tili,
    /// <summary>
    /// 精力[jingli]
    /// </summary>
    jingli,
    /// <summary>
    /// 元宝[yuanbao]
    /// </summary>
    yuanbao,
    /// <summary>
    /// 逐个选择处理,默认每次一个,少显示[黑暗中间项,显示上下二个透明项]
    /// </summary>
    select,
    /// <summary>
    /// 数量选择
    /// </summary>
    number,
    /// <summary>
    /// 姓名 输入框
    /// </summary>
    text,
    /// <summary>
    /// This member is implicitly numbered 8, after text. ChatType also has a SYSTEM_MSG, but its
    /// value is 9, so casting between the two enums by number does not match members by name.
    /// </summary>
    SYSTEM_MSG, //竞技场战报
}
