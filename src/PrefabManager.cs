/*
 * Closes the current building prefab panel, choosing what to do by the current scene and the
 * selected button type.
 */
using UnityEngine;
using System;

public class PrefabManager : MonoBehaviour {
	public GameObject closeBtn;
	private bool isClick; //只是用于点五方建筑的检测处理buff

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Close(){
		Debug.Log(string.Format("UnDo  ReDo Count  {0}",ToolManager.PrefabList.Count));
		// Inside shanZhuang, or when the button type leads there, the building's upgrade data is
		// looked up. Then either the down panel opens in place or the scene changes to shanZhuang.
		if (SceneManager.curScene.sceneName.Equals ("shanZhuang")
			|| (ToolManager.currBtnTypeInfo != null && ToolManager.currBtnTypeInfo.isToSZ.Equals ("1"))) {
			Debug.Log (MainUI.currBuildLocaData);
			if(SceneManager.curScene.sceneName.Equals ("shanZhuang")){
				SZBuildingManager.IsShowExplain = true;
			}
			ToolManager.ClosePrefabUI();
			GameData.HideIdtPanel();
			if (MainUI.currBuildLocaData != null) {
				if (SceneManager.curScene.sceneType == 2 
				    || SceneManager.curScene.sceneName.Equals ("shanZhuang")) {
					SZUpData sd = null;
					Debug.Log (0);
					if (GameData.mainMange.main != null) {
						// Keeps the last entry whose bType matches the location's Type; sd stays
						// null if none does.
						for (int i = 0; i < GameData.mainMange.main.szUpDatas.Length; i++) {
							if (GameData.mainMange.main.szUpDatas [i].bType == 
					    		MainUI.currBuildLocaData.Type) {
								sd = GameData.mainMange.main.szUpDatas [i];
							}
						}
					}
					if(SceneManager.curScene.sceneName.Equals ("shanZhuang")){
						SZBuildingManager.OpenDownPanel(sd);
						ToolManager.ReDo();

					}else {
						Debug.Log (1);
						ToolManager.isShowPanel = false;
						try{
						SceneManager c=SceneManager.getInstance();
						Debug.Log(c);
						c.changeToScene("shanZhuang",-1);
						}catch(Exception e){
							Debug.Log(e.Message);
						}
					}
				}
			}
		} else {
			Debug.Log(2);
			// Elsewhere, an open down panel closes itself through its own SZBuildingManager;
			// otherwise both prefab UIs close, the panel hides and ReDo runs.
			if (SZBuildingManager.DownPanel!=null) {
				SZBuildingManager.DownPanel.GetComponent<SZBuildingManager> ().Close ();
			} else {
				ToolManager.ClosePrefabUI ();
				ToolManager.CloseNoUnifiedPrefabUI ();
				GameData.HideIdtPanel ();
				ToolManager.ReDo ();
			}
		}
	}
}
