//添加好友
public class AddFriendInfo : DataBase {

  /// <summary>
  /// Builds the handler from the reply; the base class keeps it.
  /// </summary>
  public AddFriendInfo(EEJson data) : base(data){
	}

    /// <summary>
    /// Nothing from the reply is applied, so all game state stays unchanged.
    /// </summary>
    public override void SetData()
    { 
    }
}
