/*
 * On success, loads the home building layout if one was sent and indexes it by building type. It
 * then closes the role manager if open and switches to the shanZhuang scene.
 */
using System;
using System.Collections.Generic;


//去山庄
public class ToShanZhuangInfo : DataBase {

  public ToShanZhuangInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        if (IsResultTrue())
        { 
            EEJson json = null;
            if (Json.getValue("home", out json))
            {
                GameData.buildData = BuildLocaData.GetArray(json, "builds");
                // The dictionary is rebuilt from scratch each time, so buildings from an earlier
                // layout do not remain.
                GameData.MyBuilds = new Dictionary <BuildingType,BuildLocaData>();
                foreach (BuildLocaData bd in GameData.buildData)
                {
                    // Dictionary.Add throws on a duplicate key, so each building type must appear
                    // only once in "builds".
                    GameData.MyBuilds.Add(bd.Type, bd);
                }
            }
            // The scene switch and role manager close happen even when the reply has no "home".
            UIState.bigScens = 1;
            if (RoleManager.roleManager != null)
            {
                RoleManager.roleManager.Close();
            }
            SceneManager.getInstance().changeToScene("shanZhuang",-1);
        }
    }
}
