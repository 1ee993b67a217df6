//立即开垦资源
public class SZQUpLevelInfo : DataBase {

  public SZQUpLevelInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        int yb;
        if (Json.getValue("point", out yb))
        {
            GameData.role.yb = yb;
        }
        // Both keys write yb, so when both are present "yb" wins because it is read last.
        if (Json.getValue("yb", out yb))
        {
            GameData.role.yb = yb;
        }
        MainUI.updateData = true;
    }
}
