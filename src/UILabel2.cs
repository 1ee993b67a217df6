/// <summary>
/// The label the game's screens set text on; a UILabel (FirsCongzhiManager and GlobalPopWinManager
/// clone one as a UILabel).
/// </summary>
public class UILabel2 : UILabel
{
}
