//升级信息
public class SZUpLevelInfo : DataBase {

  public SZUpLevelInfo(EEJson data) : base(data){
	}
    /// <summary>
    /// Nothing from the reply is applied, so all game state stays unchanged.
    /// </summary>
    public override void SetData(){
		
    }
}
