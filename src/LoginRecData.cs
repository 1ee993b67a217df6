/// <summary>
/// Sends HTTPNano.loginJson as its request and does nothing with the reply.
/// </summary>
public class LoginRecData : DataBase
{
    public LoginRecData() : base(HTTPNano.loginJson) { }

    public override void SetData() { }
}
