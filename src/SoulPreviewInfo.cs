/// <summary>
/// On success, builds a preview hero from "heroInfo", takes the target level from its specialLv and
/// shows the breakthrough panel. Without heroInfo, the hero stays default-constructed.
/// </summary>
public class SoulPreviewInfo : DataBase {
	public SoulPreviewInfo(EEJson data ):base(data){
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            TuPoItemInfo tuPo = TuPoItemInfo.tuPoItemInfo.GetComponent<TuPoItemInfo>();
            tuPo.toHero = new HeroObject();
            EEJson json = null;
		    if (Json.getValue("heroInfo", out json))
            {
                tuPo.toHero.fromJson(json);
            }
            tuPo.toLevel = tuPo.toHero.specialLv;
            TuPoItemInfo.tuPoItemInfo.SetActive(true);
        }
    }
}
