//收取资源
public class SZCollectInfo : DataBase {

  public SZCollectInfo(EEJson data) : base(data){
	}
    /// <summary>
    /// Applies collected resource totals without checking the result flag.
    /// </summary>
    public override void SetData(){
        // Each total is applied only when present and overwrites the stored value.
        int yb;
        if (Json.getValue("point", out yb))
        {
            GameData.role.yb = yb;
        }
        int gd;
        if (Json.getValue("gold", out gd))
        {
            GameData.role.gd = gd;
        }
        int qhs;
        if (Json.getValue("stone", out qhs))
        {
            GameData.role.qhs = qhs;
        }
        int xw;
        if (Json.getValue("prestige", out xw))
        {
            GameData.role.xw = xw;
        }
        // Both refresh flags are raised even when the reply carried none of the values.
        MainUI.updateData = true;
        ShowNameUI2.isUpdate = true;
    }
}
