//删除好友
public class DelFriendInfo : DataBase {

  public DelFriendInfo(EEJson data) : base(data){
	}
    
    /// <summary>
    /// Nothing from the reply is applied, so all game state stays unchanged.
    /// </summary>
    public override void SetData ()
    {
       
    }
}
