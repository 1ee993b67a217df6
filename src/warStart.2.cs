/*
 * On battle scene start, closes lingering panels and systems and then sets the two large
 * portraits. The left portrait comes from the player's role resource. For battleType 0 or 3 the
 * right one comes from a master monster in GameData.warJson's 'actinfo'. Otherwise it comes from
 * the reply's resName or, when that is empty, a default image by xb. LateUpdate keeps closing
 * several panels every frame.
 */
using UnityEngine;

public class warStart : MonoBehaviour
{
    void Start()
    {
        LanternManager.CloseLantern();
        NavBtn.DestroyCurrPanel(null);
        BattleResultSystem.getInstance().close(true);
        RoleItemSystem.getInstance().close(true);
        StageChooseSystem.getInstance().shutdownResource();

        UITexture leftTexture = gameObject.GetComponent<FlyMange>().leftBig.gameObject.GetComponent<UITexture>();
        leftTexture.aynascMainTexture = IconManager.getRoleImg(ClientResData.getClientRes(GameData.role.resName).banshenIcon);
        leftTexture.MakePixelPerfect();

        WarHeroData[] heroes = WarHeroData.GetArray(GameData.warJson, "actinfo");
        // With no hero data only the left portrait is set.
        if (heroes == null || heroes.Length <= 0)
        {
            return;
        }
        // The first entry's battleType decides the mode for the whole list.
        if (heroes[0].battleType == 0 || heroes[0].battleType == 3)
        {
            for (int i = 0; i < heroes.Length; i++)
            {
                // Only entries with index above 10 are looked up in guaiWu; each master monster
                // found overwrites the right portrait, so the last one wins.
                if (heroes[i].index > 10)
                {
                    MonsterObject monster = GameData.guaiWu[heroes[i].pid];
                    if (monster.isMaster.Equals("1"))
                    {
                        UITexture rightTexture = gameObject.GetComponent<FlyMange>().rigthBig.gameObject.GetComponent<UITexture>();
                        rightTexture.aynascMainTexture = IconManager.getRoleImg(ClientResData.getClientRes(monster.modeId).banshenIcon);
                        rightTexture.MakePixelPerfect();
                    }
                }
            }
        }
        else
        {
            UITexture rightTexture = gameObject.GetComponent<FlyMange>().rigthBig.gameObject.GetComponent<UITexture>();
            string resName = GameData.warJson.getString("resName");
            string imgName;
            if (resName != string.Empty && resName.Length > 0)
            {
                imgName = ClientResData.getClientRes(resName).banshenIcon;
            }
            else
            {
                // xb 1 picks "man"; any other value picks "woman".
                imgName = GameData.warJson.getInt("xb") == 1 ? "man" : "woman";
            }
            rightTexture.aynascMainTexture = IconManager.getRoleImg(imgName);
            rightTexture.MakePixelPerfect();
        }
    }

    void LateUpdate()
    {
        // These run every LateUpdate, so matching panels opened during battle close on the next
        // frame; the duel panel closes only while FightRewardPanel is set.
        if (ToolManager.prefabPanel != null)
        {
            ToolManager.ClosePrefabUI();
        }
        SZBuildingManager.CloseDownPanel();
        PartRivalManager.ClosePartRival();
        if (GameData.FightRewardPanel != null)
        {
            DuelManager.CloseDuelPanel();
        }
    }
}
