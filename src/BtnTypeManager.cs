/*
 * Handles a click on a building button, using info to decide whether to show a message, open or
 * swap a shared panel, or toggle a building's own system panel. Practice-ground buttons, and
 * buttons whose openBuild is not yet unlocked, only show a message from GameData.MsgData, and only
 * when that key exists. Accepted clicks are locked out for half a second through isClick and a
 * delayed ResetIsClick. Unified buttons go through ToolManager.prefabPanel, while the other types
 * close that panel and toggle their singleton system, storing the open type in
 * ToolManager.currPanelBtnType.
 */
using UnityEngine;

public class BtnTypeManager : MonoBehaviour {
    public BtnTypeInfo info;
    bool isOpen;
    /// <summary>
    /// 按钮是否能点
    /// </summary>
    bool isClick = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    /// <summary>
    /// 打开内部预制体界面
    /// </summary>
    public void OpenPrefab(){
        // Practice-ground buttons never open anything, and the early return also skips the click
        // lockout.
        if (info.type == BtnType.practice)//练兵场
        {
            if (GameData.MsgData.ContainsKey("100018"))
            {
                GameData.ShowMsgPanel(GameData.MsgData["100018"], string.Empty);
            }
            return;
        }
        // An empty openBuild means there is no unlock requirement, so the lock check is skipped.
        if (info.openBuild.Length > 0 && !GameData.role.isOpenBuild(info.openBuild))
        {
            //内政建筑未解锁
            if (GameData.MsgData.ContainsKey(info.msgId))
            {
                GameData.ShowMsgPanel(GameData.MsgData[info.msgId], string.Empty);
            }
        }
        else if (isClick)
        {
            // The flag is cleared before the reset is scheduled. Invoke finds ResetIsClick by its
            // string name, so renaming that method would leave the button locked after one click.
            isClick = false;
            this.Invoke("ResetIsClick", 0.5f);

            if (info.isUnified.Equals("0"))//统一的prefab
            {
                //释放不统一的prefab
                ToolManager.CloseNoUnifiedPrefabUI();
                if (ToolManager.prefabPanel != null)
                {
                    // A current panel with a different name is replaced. The same name means this
                    // button's panel is already open, so a second click closes it.
                    if (!ToolManager.prefabPanel.name.Equals(ToolManager.GetPrefabName(info)))
                    {
                        SZBuildingManager.IsShowExplain = false;
                        ToolManager.CreatePrefabUI(info, GameData.IdtParent.transform);
                    }
                    else
                    {
                        // In the shanZhuang scene, closing also turns the building explanation
                        // back on. Elsewhere the close goes through the down panel's
                        // SZBuildingManager.
                        if (SceneManager.curScene.sceneName.Equals("shanZhuang"))
                        {
                            SZBuildingManager.IsShowExplain = true;
                            ToolManager.ClosePrefabUI();
                        }
                        else
                        {
                            SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>().Close();
                        }
                    }
                }
                else
                {
                    SZBuildingManager.IsShowExplain = false;
                    ToolManager.CreatePrefabUI(info, GameData.IdtParent.transform);
                }
            }
            else
            {
                // Any unified panel is closed first, so it cannot stay open under the system
                // panel.
                ToolManager.ClosePrefabUI();
                ToolManager.CloseNoUnifiedPrefabUI(info.type);
                SZBuildingManager.IsShowExplain = false;
                switch (info.type)
                { 
                    case BtnType.eatRice:
                        BigMealSystem bigMeal = BigMealSystem.getInstance();
                        if (bigMeal != null)
                        {
                            // Each system case is a toggle. An open panel closes with close(true)
                            // and clears currPanelBtnType. A closed panel opens and records this
                            // button's type.
                            if (bigMeal.getIsOpen())
                            {
                                SZBuildingManager.IsShowExplain = true;
                                bigMeal.close(true);
                                ToolManager.currPanelBtnType = null;
                            }
                            else
                            {
                                bigMeal.open();
                                ToolManager.currPanelBtnType = info.type;
                            }
                        }
                        break;
                    case BtnType.activity:
                        HeroWantedSystem hws = HeroWantedSystem.getInstance();
                        if (hws != null)
                        {
                            if (hws.getIsOpen())
                            {
                                SZBuildingManager.IsShowExplain = true;
                                hws.close(true);
                                ToolManager.currPanelBtnType = null;
                            }
                            else
                            {
                                hws.open();
                                ToolManager.currPanelBtnType = info.type;
                            }
                        }
                        break;
                    case BtnType.forging:
                        MeltingSystem ams = MeltingSystem.getInstance();
                        if (ams != null)
                        {
                            if (ams.getIsOpen())
                            {
                                SZBuildingManager.IsShowExplain = true;
                                ams.close(true);
                                ToolManager.currPanelBtnType = null;
                            }
                            else
                            {
                                ams.open();
                                ToolManager.currPanelBtnType = info.type;
                            }
                        }
                        break;
                    case BtnType.casting:
                        WorkshopSystem ams1 = WorkshopSystem.getInstance();
                        if (ams1.getIsOpen())
                        {
                            SZBuildingManager.IsShowExplain = true;
                            ams1.close(true);
                            ToolManager.currPanelBtnType = null;
                        }
                        else
                        {
                            // The casting workshop opens on page 1 instead of through open().
                            ams1.openByPage(1);
                            ToolManager.currPanelBtnType = info.type;
                        }
                        break;
                    default:

                        break;
                }
            }
            // This runs after every accepted click, whichever branch was taken.
            ToolManager.PrefabList.Clear();
        }
    }
    public void ResetIsClick()
    {
        isClick = true;
    }
}
