/// <summary>
/// Request holder whose SetData does nothing with the reply.
/// </summary>
public class EmptyInfo : DataBase
{
    public EmptyInfo(EEJson data) : base(data) { }

    public override void SetData() { }
}
