/// <summary>
/// Holds one message's ids, sender and recipient names, content and send time, all as settable
/// strings, plus the chatType tag described below.
/// </summary>
public class Message
{
    public string id
    {
        get;
        set;
    }

    public string send_id
    {
        get;
        set;
    }

    public string send_name
    {
        get;
        set;
    }


    public string to_id
    {
        get;
        set;
    }

    public string to_name
    {
        get;
        set;
    }

    public string content
    {
        get;
        set;
    }

    public string send_time
    {
        get;
        set;
    }
    /// <summary>
    /// 服务器没有用的字段，添加10001跨服聊天10002竞技场聊天
    /// </summary>
    public string chatType
    {
        get;
        set;
    }
}
