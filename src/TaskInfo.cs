/*
 * On success, rebuilds task lists from "tasks". Each task is filed under its own type rather than
 * the constructor's type. Both finished flags and the main screen flag are then recomputed.
 */
using System.Collections.Generic;


//任务
public class TaskInfo : DataBase {
    
    private int type;

  public TaskInfo(EEJson data,int type) : base(data){
    	this.type = type;
	}
    
    public override void SetData()
    {
        if (IsResultTrue())
        {
            if (TaskManager.taskResults.ContainsKey(type))
            {
                // Only the list for the constructor's type is cleared. Lists of other types get
                // the new tasks appended to what they already held.
                TaskManager.taskResults[type].Clear();
            }
            EEJson json = null;
            if (Json.getValue("tasks", out json))
            {
                TaskResult[] tasks = TaskResult.GetArray(json);
                for (int i = 0; i < tasks.Length; i++)
                {
                    // A list is created on first use for any task type that appears.
                    if (!TaskManager.taskResults.ContainsKey(tasks[i].type))
                    {
                        TaskManager.taskResults.Add(tasks[i].type, new List<TaskResult>());
                    }
                    TaskManager.taskResults[tasks[i].type].Add(tasks[i]);
                }
            }
            // TaskResultType is created with two slots when missing: slot 0 holds type 1 and slot
            // 1 holds type 2.
            if (TaskManager.TaskResultType == null)
            {
                TaskManager.TaskResultType = new int[2];
            }
            TaskManager.TaskResultType[0] = (TaskManager.GetDicTaskResultFinished(1) ? 1 : 0);
            TaskManager.TaskResultType[1] = (TaskManager.GetDicTaskResultFinished(2) ? 1 : 0);
            ShowNameUI2.IsShowMainEndSprite = TaskManager.GetTaskResultFinished();
        }
    }
}
