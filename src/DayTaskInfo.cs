/*
 * Fills one task row from a TaskResult and acts on its buttons. show stores the task, sets icon,
 * texts and progress, and picks which buttons are visible. For unfinished type-1 tasks it also
 * decides whether the go button is live. ToSecen, the go button's handler, opens a panel or
 * changes scene according to task.Data.toScene. GetReward sends the reward request and then
 * ignores clicks for one second.
 */
using System;
using UnityEngine;

public class DayTaskinfo : MonoBehaviour
{

    public UISprite[] Image;
    public UILabel2[] label;
    public GameObject[] button;
    public TaskResult task;

    /// <summary>
    /// Cleared by GetReward and set back by ResetGetReward one second later, which drops repeated
    /// reward clicks in between.
    /// </summary>
    bool isGetReward = true;

    public void show(TaskResult task)
    {
        // The task is stored even when it is null, because ToSecen and GetReward read it later.
        this.task = task;

        if (task != null && task.Data != null)
        {
            Image[0].spriteName = task.Data.icon;
            label[0].text = task.Data.name;
            label[1].text = task.Data.desc;
            label[3].text = task.Data.rewardDesc;
            if (task.IsHavValue)
            {
                // Shows progress as now/max, for example "3/10".
                label[2].text = string.Format("{0}/{1}", task.nowValue, task.maxValue);
            }
            else
            {
                label[2].text = string.Empty;
            }
            // button[0] shows for finished tasks and button[1] for unfinished ones; the two are
            // never shown together.
            button[0].SetActive(task.TaskType == taskType.finished);
            button[1].SetActive(task.TaskType == taskType.unfinished);
            if (task.TaskType == taskType.unfinished && task.Data.type == 1)
            {
                // An empty optionId needs no building. Otherwise the go button stays live only
                // when the role has opened that building.
                if (task.Data.optionId.Length == 0 || GameData.role.isOpenBuild(task.Data.optionId))
                {
                    button[1].transform.FindChild("background").gameObject.GetComponent<UISprite>().spriteName ="NewUI_v001_hd_db";
                    button[1].transform.FindChild("title").gameObject.GetComponent<UISprite>().spriteName = "NewUI_v001_mrrw_qw"; 
                    button[1].GetComponent<UIButtonMessage>().functionName = "ToSecen";
                }
                else
                {
                    button[1].transform.FindChild("background").gameObject.GetComponent<UISprite>().spriteName = "NewUI_v001_hd_db3";
                    button[1].transform.FindChild("title").gameObject.GetComponent<UISprite>().spriteName = "NewUI_v001_mrrw_qw1";
                    // Clearing the handler name means a click on the greyed button is no longer
                    // routed to ToSecen.
                    button[1].GetComponent<UIButtonMessage>().functionName = string.Empty;
                }
            }
            // The third button is optional, so rows built with fewer slots skip it.
            if (button.Length >= 3 && button[2] != null)
            {
                button[2].SetActive(task.TaskType == taskType.receive);
            }
        }
        else if (task != null && task.Data == null)
        {
            // A TaskResult whose Data is null only logs its id; the row keeps its previous
            // contents.
            Debug.Log(string.Format("表不同步{0}没有找到", task.id));
        }
    }

    public void ToSecen()
    {
        // Looks up toScene as a string key in btnTypeData. Matched types go through the
        // building-open check and scene rules below; unmatched ones fall through to the fixed
        // cases.
        if (GameData.btnTypeData.ContainsKey(task.Data.toScene.ToString()))
        {
            BtnTypeInfo info = GameData.btnTypeData[task.Data.toScene.ToString()];
            // A locked building stops here, showing its message only if msgId exists in MsgData.
            if (info.openBuild.Length > 0 && !GameData.role.isOpenBuild(info.openBuild))
            {
                if (GameData.MsgData.ContainsKey(info.msgId))
                {
                    GameData.ShowMsgPanel(GameData.MsgData[info.msgId], string.Empty);
                }
                return;
            }
            // Outside shanZhuang, an entry with isToSZ "1" stores its type in CallBackOpenPanel,
            // clears the building focus and loads shanZhuang instead of opening anything now.
            if (!SceneManager.curScene.sceneName.Equals("shanZhuang") && info.isToSZ.Equals("1"))
            {
                ToolManager.CallBackOpenPanel = info.type;
                MainUI.currBuildLocaData = null;
                SceneManager.getInstance().changeToScene("shanZhuang", -1);
                return;
            }
            // Types up to collect_XiuLian (1 to 4) act on a building, reached by loading the home
            // scene focused on that building (OpenPrefabUI builds no prefab panel for them).
            if (info.type <= BtnType.collect_XiuLian)
            {
                ToolManager.ClosePrefabUI();
                // The building entry is looked up in MyBuilds by the entry's bType.
                MainUI.currBuildLocaData = (BuildLocaData)GameData.MyBuilds[info.bType];
                SZBuildingManager.IsShowExplain = true;
                SceneManager.getInstance().changeToScene("shanZhuang", -1);
            }
            else
            {
                ToolManager.OpenPrefabUI((BtnType)task.Data.toScene);
            }
        }
        else
        {
            ToolManager.ClosePrefabUI();
            // Only values of 100 or more are handled here. Smaller unmatched values just close the
            // prefab UI.
            if (task.Data.toScene >= 100)
            {
                SZBuildingManager.CloseDownPanel();
                switch ((BtnType)task.Data.toScene)
                {
                    case BtnType.toZD:
                        GameData.mainMange.main.setEnterGate();
                        break;
                    case BtnType.selectGK:
                        SceneManager.getInstance().changeToScene("shijie", -1);
                        break;
                    case BtnType.toWorld:
                        SceneManager.getInstance().changeToScene("shijie", -1);
                        break;
                    default:
                        Debug.Log("没有找到相应类型");
                        Debug.Log(task.Data.toScene);
                        break;
                }
            }
        }

    }

    /// <summary>
    /// Sends code 203003 with the table id and the task's type.
    /// </summary>
    public void GetReward()
    {
        if (!isGetReward) return;
        isGetReward = false;
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 203003);
        json.setValue("id", task.Data.id);
        Debug.Log(task.type);
        LoadDataBase.loadDataBase.SendData(new GetTaskReward(json, task.type));
        Invoke("ResetGetReward", 1);
    }

    public void ResetGetReward()
    {
        isGetReward = true;
    }
}
