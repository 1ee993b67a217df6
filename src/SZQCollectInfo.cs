//收取资源
public class SZQCollectInfo : DataBase {

  public SZQCollectInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        int yb;
        // Only the point total is applied, and only on a true result; the UI refresh is flagged
        // regardless.
        if (IsResultTrue() && Json.getValue("point", out yb))
        {
            GameData.role.yb = yb;
        }        
        MainUI.updateData = true;
    }
}
