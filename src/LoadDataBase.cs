/*
 * Connects screens to the DataBase request path. SendData forwards requests to the JYWebClient
 * reached through GameData, and CallBack receives each accepted reply from JYWebClient.ExecResult.
 * The instance is published in the static loadDataBase when Start runs, so callers need it to have
 * started first. CallBack fills the DataBase, refreshes every registered panel, then applies the
 * reply's msg, yd, jq and newTask fields to shared game state.
 */
using UnityEngine;
using System.Reflection;

public class LoadDataBase : MonoBehaviour
{

    public MethodBase methodName;

    /// <summary>
    /// 当前界面，需要脚本进行数据的刷新
    /// </summary>
    public static ManagerBase currPanelBase;

    /// <summary>
    /// 当前弹出界面，需要脚本进行数据的刷新
    /// </summary>
    public static ManagerBase currMsgPanel;

    public static ManagerBase profilerPanel;//个人信息
    public static ManagerBase navPanel;

    public static LoadDataBase loadDataBase;

    // Use this for initialization
    void Start()
    {
        loadDataBase = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    public void SendData(DataBase data)
    {

        GameData.mainMange.space.nano.webClient.SendData(data);
    }

    /// <summary>
    /// 返回数据的回调函数
    /// </summary>
    /// <param name="data">返回的数据</param>
    public void CallBack(DataBase data)
    {
        // SetData runs first so each panel sees the filled DataBase.
        data.SetData();
        if (currPanelBase != null)
        {
            Debug.Log(((object)currPanelBase).GetType());
            // Each panel gets the parameterless refresh, then the one taking the reply.
            currPanelBase.UpDataPanel();
            currPanelBase.UpDataPanel(data);
        }
        if (currMsgPanel != null)
        {
            currMsgPanel.UpDataPanel();
            // Re-checked because the first refresh may leave the field null.
            if (currMsgPanel != null)
            {
                currMsgPanel.UpDataPanel(data);
            }
        }

        if (profilerPanel != null)
        {
            Debug.Log(((object)profilerPanel).GetType());
            profilerPanel.UpDataPanel();
            profilerPanel.UpDataPanel(data);
        }

        if (data.isReloadMsgRoot)
        {
            MsgRoot.root.UpDataPanel(data);
        }
        if (navPanel != null)
        {
            Debug.Log(((object)navPanel).GetType());
            navPanel.UpDataPanel();
            navPanel.UpDataPanel(data);
        }
        if (data.Json.hasKey("msg"))
        {
            // Promptly entries open a message panel now, looked up by k_m; the rest are queued in
            // GameData.msgItems under a lock on that list.
            MsgValue[] dddd = MsgValue.GetArray(data.Json, "msg");
            Debug.Log(dddd.Length);
            for (int i = 0; i < dddd.Length; i++)
            {
                dddd[i].SetData();
                if (dddd[i].maType == MsgAnchorType.Promptly)
                {
                    GameData.ShowMsgPanel(GameData.MsgData[dddd[i].k_m.ToString()], dddd[i].k_v);
                }
                else
                {
                    lock (GameData.msgItems)
                    {
                        GameData.msgItems.Add(dddd[i]);
                    }
                }
            }
        }

        if (data.Json.hasKey("yd"))
        {
            Debug.Log("yd:" + data.Json.getInt("yd"));
            if (GameData.IdtItems.ContainsKey(data.Json.getInt("yd")))
            {
                // Takes element 1 of the entry listed under the yd id.
                GameData.currIdtItem = GameData.IdtItems[data.Json.getInt("yd")][1];
            }
        }
        if (data.Json.hasKey("jq"))
        {
            // A reply with jq is kept whole in GuanKaJson.
            GameData.GuanKaJson = data.Json;
            if (GameData.PlotItems.ContainsKey(data.Json.getInt("jq")))
            {
                GameData.currPlotItem = GameData.PlotItems[data.Json.getInt("jq")][1];
            }
        }
        if (data.Json.hasKey("newTask"))
        {
            // newTask is a comma-separated list of ints, so "3,0,1" gives {3, 0, 1}; a non-numeric
            // part makes int.Parse throw.
            var arr = data.Json.getString("newTask").Split(',');
            int[] tr = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                tr[i] = int.Parse(arr[i]);
            }
            TaskManager.TaskResultType = tr;
            ShowNameUI2.IsShowMainEndSprite = TaskManager.GetTaskResultFinished();
            GuanKaUIInfo.needUpdateUI = true;
        }
    }

    /// <summary>
    /// navPanel is not cleared here.
    /// </summary>
    public static void ClearCurrPanel()
    {
        currPanelBase = null;
        currMsgPanel = null;
        profilerPanel = null;
    }
}
