/*
 * A static list of FunctionData, parsed from a JSON text asset, is shared by every instance of
 * this component. Each instance filters that list down to functions the role has opened. Then,
 * every frame, it creates or destroys a button as each entry's check() result changes. Buttons
 * stack vertically buttonWidth apart in creation order, and removing one re-tweens those after it.
 * InitFunctionData must run before Start for entries to show up, and setting needUpdateUI makes
 * the next Update filter the list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FunctionButtonSystem : MonoBehaviour {
    static private List<FunctionData> sFuncData = new List<FunctionData>();
    static public bool needUpdateUI = false;
    /// <summary>
    /// Replaces the shared list completely. Each element of the parsed JSON becomes one
    /// FunctionData, in order.
    /// </summary>
    static public void InitFunctionData(TextAsset text)
    {
        sFuncData.Clear();
        EEJson json = EEJsonCreator.parse(text.text);
        int count = json.Count();
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                FunctionData data = new FunctionData();
                data.fromJson(json.getAt(i));
                sFuncData.Add(data);
            }
        }
    }
    
    private List<FunctionData> mFuncData = new List<FunctionData>();
    private List<FunctionButton> mFuncButton = new List<FunctionButton>();
    private int dataCount = 0;
    public int buttonWidth = 200;
    public GameObject[] mBtObj;
	void Start () {
        refrushFunctionData();
	}

    void refrushFunctionData()
    {
        needUpdateUI = false;
        mFuncData.Clear();
        for (int i = 0; i < sFuncData.Count; ++i )
        {
            // The function id is passed to isOpenBuild as a string.
            if (GameData.role.isOpenBuild(sFuncData[i].functionId.ToString()))
                mFuncData.Add(sFuncData[i]);
        }
        
    }


	void Update () {
        if (needUpdateUI)
            refrushFunctionData();
        // Buttons are never removed for entries that drop out of mFuncData when the list is
        // re-filtered; only check() failures remove them.
        dataCount = mFuncData.Count;
        for (int i = 0; i < dataCount; ++i)
        {
            FunctionData data = mFuncData[i];
            if (data.check())
            {
                if (!isHaveFunctionButton(data))
                {
                    addFunctionButton(data);
                }
            }
            else
            {
                if (isHaveFunctionButton(data))
                {
                    removeFunctionButton(data);
                }
            }
        }
	}
    
    /// <summary>
    /// Appends every shared entry whose id matches, even if it is already in mFuncData. For each
    /// one it creates a button unless a button of that type exists.
    /// </summary>
    private void addFunctionButton(int funId)
    {
        for (int i = 0; i < sFuncData.Count; ++i)
        {
            if (sFuncData[i].functionId == funId)
            {
                FunctionData data = sFuncData[i];
                mFuncData.Add(data);
                if (!isHaveFunctionButton(data))
                {
                    addFunctionButton(data);
                }
            }

        }

    }

    private bool isHaveFunctionButton(FunctionData data)
    {
        // Buttons are matched by type, not by data object, so two entries sharing a type share one
        // button.
        FunctionButton _btn = mFuncButton.Find((FunctionButton x) =>
        {
            return x.mData.type == data.type;
        });
        return _btn != null;
    }
    
    private void addFunctionButton(FunctionData data)
    {
		// The type selects the prefab from mBtObj, and any type at or beyond the array length
		// falls back to prefab 0.
		int index = (int)data.type;
		if(index >= mBtObj.Length)
		{
			index = 0;
		}
        UnityEngine.Object obj = mBtObj[index];
        if (obj == null)
        {
            Debug.LogError("功能按钮表,资源prefabName填错了.");
            return;
        }
        GameObject func = Instantiate(obj) as GameObject;
        if (func)
        {
            func.transform.parent = this.transform;
            func.transform.localPosition = Vector3.zero;
            func.transform.localScale = Vector3.one;
            func.transform.localRotation = Quaternion.Euler(Vector3.zero);
            FunctionButton func_but = func.GetComponent<FunctionButton>();
            if (func_but)
            {
                func_but.mData = data;
                // The offset is buttonWidth times the number of existing buttons. For example,
                // with width 200, the third button slides from 0 to 400.
                float offy = buttonWidth * mFuncButton.Count;
                func_but.move(0f, offy);
                mFuncButton.Add(func_but);
            }
            func.SetActive(true);
        }
    }

    private void removeFunctionButton(FunctionData data)
    {
        // index ends up at the last matching position, and buttons from there onward are re-laid
        // out.
        int index = 0;
        for (int i = 0; i < mFuncButton.Count;++i )
        {
            if (mFuncButton[i].mData.type == data.type)
            {
                index = i;
                Destroy(mFuncButton[i].gameObject);
                mFuncButton.RemoveAt(i);
            }
        }
        for (int i = index; i < mFuncButton.Count; ++i)
        {
            FunctionButton func_but = mFuncButton[i];
            if (func_but)
            {
                // Each remaining button re-tweens from y 0 to its new slot. For example, after
                // removing slot 1 of 3, the old third button becomes index 1 and moves to 200.
                float offy = buttonWidth * i;
                func_but.move(0f, offy);
            }
        }
    }
}
