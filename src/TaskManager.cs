/*
 * Loads and lists the tasks of one type. Start registers the panel and sends a 203001 request with
 * the type. A successful 203002 or 203004 reply makes CreateItem rebuild the list from the static
 * taskResults entry for that type. Static helpers report whether any finished task exists, using
 * either taskResults or the TaskResultType flag array.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class TaskManager : ManagerBase {
    public static Dictionary<int, List<TaskResult>> taskResults = new Dictionary<int, List<TaskResult>>();
    /// <summary>
    /// True only when the type has an entry that holds at least one task in the finished state; a
    /// null or unknown type gives false.
    /// </summary>
    public static bool GetDicTaskResultFinished(int? type)
    {
        if(type!=null&&taskResults.ContainsKey(type.Value))
            return taskResults[type.Value].FindAll(x => x.TaskType == taskType.finished).Count > 0;
        else
        {
            return false;
        }
    }
    private static int[] taskResultType;
    /// <summary>
    /// With no type, it returns true if any flag equals 1; with a type it checks flag type-1, so
    /// types are 1-based. Arrays shorter than 2 give false.
    /// </summary>
    public static bool GetTaskResultFinished(int? type = null)
    {
        if (TaskResultType.Length >=2)
        {
            if (type==null)
            {
                for (int i = 0; i < TaskResultType.Length; i++)
                {
                    if (TaskResultType[i] == 1)
                        return true;
                }
            }
            else
            {
                return TaskResultType[type.Value - 1] == 1;
            }
        }
        else Debug.Log("都被清空咯！");
        return false;
    }
    public static int[] TaskResultType
    {
        get
        {
            return taskResultType;
        }

        set
        {
            taskResultType = value;
        }
    }
    public int type;
    public GameObject[] panel;
	void Start () {
        LoadDataBase.profilerPanel = this;
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 203001);
        json.setValue("type", type);
        LoadDataBase.loadDataBase.SendData(new TaskInfo(json,type));
	}
    public override void UpDataPanel(DataBase data) {
        base.UpDataPanel(data);
        if (data.IsResultTrue()) {
            switch (data.C) {
                case 203002:
                case 203004:
                    CreateItem();
                    break;
            }
        }
        
    }
    public void CreateItem() {
        // Destroy is deferred to the end of the frame, so childCount stays stable while this loop
        // walks the old children.
        if (panel[0].transform.childCount > 0) {
            for (int i = 0; i < panel[0].transform.childCount; i++) {
                Destroy(panel[0].transform.GetChild(i).gameObject);
            }
        }
        // Sort uses TaskResult.CompareTo, which puts a higher sort value first.
        taskResults[type].Sort();
        Debug.Log(taskResults[type].Count);
        for (int i = 0; i < taskResults[type].Count; i++)
        {
            GameObject prefabs = Instantiate(panel[1]) as GameObject;
            prefabs.transform.localPosition = Vector3.zero;
            prefabs.transform.parent = panel[0].transform;
            prefabs.transform.localScale = Vector3.one;
            prefabs.name = ToolManager.NumToString(taskResults[type][i].sort,2)+taskResults[type][i].id;
            taskResults[type][i].type = type;
            prefabs.GetComponent<DayTaskinfo>().show(taskResults[type][i]);
            prefabs.SetActive(true);
            Debug.Log(taskResults[type][i].sort);
        }
        // Repositioning waits 0.1 s, by which time the children destroyed above have been removed.
        Invoke("SortPanel",0.1f);
    }
    public void SortPanel() {
       panel[0].GetComponent<UIGrid>().RepositionByAll();
    }
}
