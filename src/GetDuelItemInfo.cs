/// <summary>
/// On a successful result, stores "roles" in GameData.DuelRolesItem and gives each role the
/// matching ';'-separated piece of "heros". It copies maxWinTimes into both maxWinTimes and
/// winTimes and copies roundWin, then opens the duel select panel and clears DuelManager.isResult.
/// </summary>
public class GetDuelItemInfo : DataBase
{
    public GetDuelItemInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            //可以选择状态
            RolesItem[] items = RolesItem.GetArray(Json, "roles");
            GameData.DuelRolesItem = items;

            EEJson jsonHeros = null;
            Json.getValue("heros", out jsonHeros);
            string[] heros = jsonHeros.getString().Split(';');

            int maxWinTimes = 0;

            if (Json.getValue("maxWinTimes", out maxWinTimes))
            {
                GameData.role.maxWinTimes = GameData.role.winTimes = maxWinTimes;
            }
            int roundWin = 0;

            if (Json.getValue("roundWin", out roundWin))
            {
                GameData.role.roundWin = roundWin;
            }

            // The role count drives this loop, so "heros" must split into at least as many pieces
            // as there are roles.
            for (int i = 0; i < GameData.DuelRolesItem.Length; i++)
            {
                UnityEngine.Debug.Log(heros[i]);
                GameData.DuelRolesItem[i].heroList = heros[i];
            }

            ToolManager.OpenPrefabUI(BtnType.duelSelect);
            DuelManager.isResult = false;
        }
    }
}
