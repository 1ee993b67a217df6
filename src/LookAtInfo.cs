//查看玩家
public class LookAtInfo : DataBase {

  public LookAtInfo(EEJson data) : base(data){
	}
    
    /// <summary>
    /// Nothing from the reply is applied, so all game state stays unchanged.
    /// </summary>
    public override void SetData()
    { 
    }
}
