/// <summary>
/// Sets the role's name to the one given at construction once the reply confirms success, then
/// flags the main UI.
/// </summary>
public class UpdateRoleNameInfo : DataBase {
    public  string name;
	public UpdateRoleNameInfo(EEJson data,string name):base(data){
        this.name = name;
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            GameData.role.name = name;
            MainUI.updateData = true;
        }
    }
}
