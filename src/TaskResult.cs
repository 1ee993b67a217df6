/*
 * Holds one task's progress parsed from JSON. Setting id attaches the matching TaskTemplateData,
 * and setting state derives sort, which CompareTo orders from high to low. TaskManager stores
 * these under their type and sorts them for display.
 */
using UnityEngine;
using System;
using System.Linq;

public class TaskResult : EEJsonObjectInterface, IComparable
{
    public int CompareTo(object obj)
    {
        TaskResult task = obj as TaskResult;
        // Compares the other task's value against this one, so sort 2 comes before 1 and 1 before
        // 0.
        return task.sort.CompareTo(sort);
    }
    #region EEJsonObjectInterface 成员

    public bool fromJson(EEJson json)
    {
        // Values are assigned through the properties rather than the fields, so the template
        // lookup and the sort calculation run during parsing.
        int temp;
        json.getValue("id", out temp);
        id = temp;
        json.getValue("type", out temp);
        type = temp;
        json.getValue("state", out temp);
        state = temp;
        json.getValue("maxValue", out maxValue);
        json.getValue("nowValue", out nowValue);
        return true;
    }

    #endregion

    private int _id;
    private int _type;
    private int _state;
    public int sort;
    private TaskTemplateData data;
    public string maxValue;
    public string nowValue;

    public int id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
            if (GameData.taskTemplateData.ContainsKey(value))
            {
                Data = GameData.taskTemplateData[_id];
            }
        }
    }

    public int type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public int state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            // States 0 and 1 swap places: state 1 gets sort 0 and state 0 gets sort 1. Any other
            // state keeps its own value, so state 2 sorts first with 2.
            switch (_state)
            {
                case 1: sort = 0;
                    break;
                case 0: sort = 1;
                    break;
                default:sort = _state; 
                    break;
            }
        }
    }
    public taskType TaskType
    {
        get
        {
            return (taskType)state;
        }
    }
    public TaskTemplateData Data
    {
        get
        {
            return data;
        }

        set
        {
            data = value;
        }
    }
    public bool IsHavValue{
        get{
            // True only when both progress strings are non-empty.
            return maxValue.Length>0&&nowValue.Length>0;
        }
    }
    public static TaskResult[] GetArray(EEJson json, string key)
    {
        EEJson jsonTemp = null;
        json.getValue(key, out jsonTemp);
        return GetArray(jsonTemp);
    }

    public static TaskResult[] GetArray(EEJson json)
    {
        if (json == null)
        {
            // A missing array gives an empty array rather than null.
            return new TaskResult[0];
        }
        TaskResult[] an = new TaskResult[json.Count()];
        for (int i = 0; i < an.Length; i++)
        {
            an[i] = new TaskResult();
            an[i].fromJson(json.getAt(i));
        }

        return an;
    }
}
