/*
 * Encounter popup for a dig result. DiggerPanelInfo hands it the dig reply and the box. GoAhead
 * starts the battle carried in that reply if it has battleInfo, storing a BattleResultNormalData
 * with the box and switching to the current scene's battle map, and then destroys the popup.
 */
using UnityEngine;

public class ZhaoYuPanelInfo : MonoBehaviour {

    public UILabel labContent;
    public EEJson Json;
    public DiggerPanelInfo diggerPanelInfo;
    public BoxCO box;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
    public void GoAhead() {

        if (Json.hasKey("battleInfo"))
        {
            int rs = Json.getInt("result");
            BattleResultNormalData data = new BattleResultNormalData();
            data.sex = GameData.role.xb;
            // Only a result of exactly 1 counts as a win; every other value becomes 0.
            data.rs = rs == 1 ? 1 : 0;
            data.type = BattleType._Battle_Normal_;
            data.box = box;
            data.score = Json.getInt("score");
            data.dealWithData();
            GameData.warJson = Json;
            BattleManager.sResultData = data;
            GameData.warToScene = SceneManager.curScene.sceneName;
            ToolManager.CallBackOpenPanel = BtnType.digger;
            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
        }
        // The popup closes whether or not a battle started.
        closeBut();
    }
    public void closeBut() {
        Destroy(gameObject);
    }
  
}
