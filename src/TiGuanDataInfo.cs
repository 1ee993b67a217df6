//踢馆所需数据
public class TiGuanDataInfo : DataBase {

  /// <summary>
  /// The opponent; only its name is read, as the result's name.
  /// </summary>
  private RolesItem role;
  public TiGuanDataInfo(EEJson data,RolesItem role) : base(data){
      this.role = role;
	}
    public override void SetData()
    {
        // Energy, rewards and the battle are handled only on success.
        if (IsResultTrue())
        {
            BattleResultKicksData tempGuanRest = new BattleResultKicksData();
            int energy;
            if (Json.getValue("energy", out energy))
            {
                GameData.role.UseJinLi(energy);
            }
            EEJson json = null;
            if (Json.getValue("gateResult", out json))
            {
                GateResultVO gateResult = new GateResultVO();
                gateResult.fromJson(json);
                // Only the experience and stone from the gate result are copied onto the battle
                // data.
                tempGuanRest.exp = gateResult.exp; //经验另加上
                tempGuanRest.goods = null;
                tempGuanRest.stone = gateResult.stone;
                // Only a type 1 box contributes goods. Each item gets GetDate, but only the first
                // is kept for display.
                if (gateResult.box != null)
                {
                    gateResult.box.SetData();
                    if (gateResult.box.type == 1)
                    {
                        for (int k = 0; k < gateResult.box.goods.Length; k++)
                        {
                            Goods tempGoods = gateResult.box.goods[k];
                            tempGoods.GetDate();
                        }
                        tempGuanRest.goods = gateResult.box.goods[0];
                    }
                }                
            }

            // The fight counts as the player's own unless the reply sets slave to 1.
            tempGuanRest.isMine = true;
            int slave;
            // In that case a follow-up request is built with code 501005 and the id from the sent
            // request, and it is kept on the result data.
            if (Json.getValue("slave", out slave) && slave == 1)
            {
                tempGuanRest.isMine = false;
                EEJson tempSend = EEJsonCreator.createJson();
                tempSend.setValue("c", 501005);
                tempSend.setValue("id", SendJson.getString("id"));
                tempGuanRest.mSendJson = tempSend;
            }
            
            tempGuanRest.mName = role.name;

            string sMaster;
            if (Json.getValue("sMaster",out sMaster))
            {
                tempGuanRest.mLeaderName = sMaster;
            }
            tempGuanRest.type = BattleType._Battle_Kicks_;
            tempGuanRest.sex = GameData.role.xb;
            int result;
            // The battle starts only when the reply has a result, and rs is 1 only for result 1.
            // Without a result, nothing is stored and the scene stays, though energy was already
            // applied.
            if (Json.getValue("result", out result))
            {
                tempGuanRest.rs = result == 1 ? 1 : 0;
                tempGuanRest.score = Json.getInt("score");

                BattleManager.sResultData = tempGuanRest;
                // dealWithData runs after the result data is stored on BattleManager and before
                // the scene change.
                tempGuanRest.dealWithData();
                GameData.warJson = Json;
                // Records the scene being left before the switch.
                GameData.warToScene = SceneManager.curScene.sceneName;
                BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
            }
        }
    }
}
