/// <summary>
/// 祝福手册计时
/// </summary>
public class BookTimes
{
    private string baseId;
    private int time;

    public string BaseId
    {
        get { return baseId; }
        set { baseId = value; }
    }

    /// <summary>
    /// Time is counted down once per second by Role.bookHcTimeSpan; zero marks the entry finished.
    /// </summary>
    public int Time
    {
        get { return time; }
        set { time = value; }
    }
}
