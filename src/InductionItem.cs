/*
 * Holds one beginner-guide step read from JSON and turns its string fields into what IdtManager
 * uses. SetData parses "x,y" positions and the hole size, and raises the objects named in
 * modelName. SetBtnAndPanel raises or lowers those objects in one of two ways: it remaps the Unity
 * layers of a whole subtree through SetPanel, SetItemLayer and SetLayer, or it forces every object
 * in the subtree to layer 30 through SetStereo and SetStereoLayer. The original layers and any
 * UIPanel added while raising are remembered in this instance, so the lowering call must be made
 * on the same object that raised.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 指引对象数据
/// </summary>
public class InductionItem : EEJsonObjectInterface
{
    public int id;
    public int stepId;
    public int maxStepId;
    public string modelName;
    public string heroName;
    public string heroTxt;
    public string heroImgName;
    public string heroImgPath;
    /// <summary>
    /// Raw int read from JSON. The type property casts it unchanged to the arrowsType enum.
    /// </summary>
    public int arrowsType;
    public string arrowsPoint;
    public string winPoint;
    public string secenName;
    public string throughPoint;
    public string throughSize;
    public int arrowsCount;
    public int rotation;

    /// <summary>
    /// The fields from isBtn through isThrough are filled by SetData, not by fromJson. isBtn is
    /// true when secenName is non-empty.
    /// </summary>
    public bool isBtn;
    public Vector3 arrowsVec;
    public Vector3 winVec;
    public Vector3 throughVec;
    public int throughWidth;
    public int throughHeight;
    public bool isThrough;
    public int pointTo;
    public UIPanel[] panels;
    /// <summary>
    /// Holds the UIPanel components added while raising, so lowering destroys only these and leaves
    /// panels the object already had.
    /// </summary>
    private List<UIPanel> addedPanels = new List<UIPanel>();
    /// <summary>
    /// Holds the layer each object had before its first raise through SetStereoLayer.
    /// </summary>
    private Dictionary<GameObject, int> stereoLayers = new Dictionary<GameObject, int>();
    private HashSet<GameObject> layer16Objs = new HashSet<GameObject>();

    public arrowsType type
    {
        get
        {
            return (arrowsType)this.arrowsType;
        }
    }
    /// <summary>
    /// 解析JSON
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("stepId", out this.stepId);
        json.getValue("maxStepId", out this.maxStepId);
        json.getValue("modelName", out this.modelName);
        json.getValue("heroName", out this.heroName);
        json.getValue("heroTxt", out this.heroTxt);
        json.getValue("heroImgName", out this.heroImgName);
        json.getValue("heroImgPath", out this.heroImgPath);
        json.getValue("arrowsType", out this.arrowsType);
        json.getValue("arrowsPoint", out this.arrowsPoint);
        json.getValue("rotation", out this.rotation);
        json.getValue("winPoint", out this.winPoint);
        json.getValue("secenName", out this.secenName);
        json.getValue("throughPoint", out this.throughPoint);
        json.getValue("throughSize", out this.throughSize);
        json.getValue("arrowsCount", out this.arrowsCount);
        json.getValue("pointTo", out this.pointTo);
        // Returns true whichever keys were present.
        return true;
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    public void SetData()
    {
        this.SetBtnAndPanel(true);
        //解析箭头显示位置
        if (arrowsPoint.Length > 0)
        {
            // Example: "120,-80" becomes (120,-80,0). Only the first two parts are read, and each
            // must parse as an int.
            string[] arr = arrowsPoint.Split(',');
            arrowsVec = new Vector3(int.Parse(arr[0]), int.Parse(arr[1]));
        }

        //解析弹出窗口显示位置
        if (winPoint.Length > 0)
        {
            string[] arr = winPoint.Split(',');
            winVec = new Vector3(int.Parse(arr[0]), int.Parse(arr[1]));
        }

        //解析透明窗口位置和宽高
        isThrough = throughPoint.Length > 0;
        // A non-empty throughPoint turns the hole on. throughSize must then also hold
        // "width,height", for example "400,100".
        if (isThrough)
        {
            string[] arr = throughPoint.Split(',');
            throughVec = new Vector3(int.Parse(arr[0]), int.Parse(arr[1]));

            arr = throughSize.Split(',');

            throughWidth = int.Parse(arr[0]);
            throughHeight = int.Parse(arr[1]);
        }

        //设置按钮是否可用
        isBtn = secenName.Length > 0;
    }

    /// <summary>
    /// 设置按钮是否可用 / 能点击
    /// </summary>
    public void SetBtnAndPanel(bool isUp)
    {
        
        // An empty modelName means the step raises nothing.
        if (modelName.Length == 0)
        {
            return;
        }
        // modelName lists targets as "name;type" pairs joined by '|', and the type part is cast to
        // IdtSpType.
        string[] arr = modelName.Split('|');
        foreach (var arr01 in arr)
        {       //对数组遍历，拆分提层的模块的对象名和对象类型
            string[] arr02 = arr01.Split(';');
            // GameObject.Find only returns active objects, so an inactive target is reported as
            // missing and skipped.
            GameObject gameObj = GameObject.Find(arr02[0]);
            IdtSpType type = (IdtSpType)int.Parse(arr02[1]);
            if (gameObj == null)
            {
                // A missing object is an error when raising but is expected when lowering, because
                // the scene object may have been destroyed in the meantime.
                if (isUp)
                {
                    UnityEngine.Debug.LogError(string.Format("没有找到需要提层的对象.对象名：{0},引导ID：{1},步骤ID：{2}", arr02[0], id, stepId));
                }
                else
                {
                    UnityEngine.Debug.Log("降层对象已被销毁");
                }
                continue;
            }
            switch (type)       //判断提层对象类型，分别设置
            {
                case IdtSpType.none:
                    UIPanel UIP = gameObj.GetComponent<UIPanel>();          //复杂UI层级
                    if (isUp)
                    {
                        if (UIP == null)//为对象添加组建
                        {
                            addedPanels.Add(gameObj.AddComponent<UIPanel>());
                        }
                        this.SetPanel(gameObj, isUp);   
                    }
                    else
                    {
                        if (UIP != null)
                        {
                            this.SetPanel(gameObj, isUp);
                            // When lowering, the UIPanel is removed after the layers are restored,
                            // but only if it was added when raising.
                            if (addedPanels.Remove(UIP))
                            {
                                GameObject.Destroy(UIP);
                            }
                        }
                    }
                    break;
                case IdtSpType.delPanel:
                    // The object is switched off and back on around the change, so it ends up
                    // active even if it was inactive before.
                    gameObj.SetActive(false);
                    this.SetStereo(gameObj, isUp);//简单UI层级
                    gameObj.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// Used for the none type. The object is deactivated for the subtree change and reactivated
    /// afterwards, so it ends up active.
    /// </summary>
    public void SetPanel(GameObject panel, bool isUp)
    {
        if (panel == null)
        {
            UnityEngine.Debug.LogError(string.Format("错误：没有找到需要提层的对象,引导ID：{0},步骤ID：{1}", id, stepId));
            return;
        }
        panel.gameObject.SetActive(false);
        SetItemLayer(panel.gameObject.transform, isUp);
        panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置对象及子对象层级别
    /// </summary>
    /// <param name="obj"></param>
    public void SetStereo(GameObject obj, bool isUp)
    {
        //如果包含子对象
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            // Children are handled before their parent, so the whole subtree reaches layer 30 or
            // its saved layer.
            GameObject gObj = obj.transform.GetChild(i).gameObject;
            UnityEngine.Debug.Log(gObj.name);
            SetStereo(gObj, isUp);
        }
        SetStereoLayer(obj, isUp);

    }

    /// <summary>
    /// 设置游戏对象层级
    /// </summary>
    /// <param name="obj"></param>
    public void SetStereoLayer(GameObject obj, bool isUp)
    {
        if (obj == null)
        {
            return;
        }

        if (isUp)
        {
            // Lowering restores the layer the object had before it was raised, or 0 if unknown.
            if (!stereoLayers.ContainsKey(obj))
            {
                // Only the first raise records a layer, so raising twice still restores the layer
                // from before the first raise.
                stereoLayers[obj] = obj.layer;
            }
            obj.layer = 30;     //提层
        }
        else
        {
            int layer;
            obj.layer = stereoLayers.TryGetValue(obj, out layer) ? layer : 0;      //降层
            stereoLayers.Remove(obj);
        }

    }

    /// <summary>
    /// 设置提层模块
    /// </summary>
    public void SetItemLayer(Transform tf, bool isUp)
    {
        //遍历子节点提层
        foreach (Transform tf2 in tf)
        {
            // The recursion is depth-first, handling children before the node itself, as in
            // SetStereo.
            this.SetItemLayer(tf2, isUp);
        }
        this.SetLayer(tf.gameObject, isUp);

    }

    /// <summary>
    /// 设置对象层级
    /// </summary>
    /// <param name="obj"></param>
    public void SetLayer(GameObject obj, bool isUp)
    {
        if (obj == null)
        {
            return;
        }

        if (isUp)   //提层
        {

            // The raise map (0→25, 13→24, 14→28, 15/16→26, 17→27, 20→29) must stay the inverse of
            // the lower map. Both 15 and 16 map to 26; layer-16 objects are remembered so 26
            // lowers them back to 16, and others to 15.
            switch (obj.layer)
            {
                // Layers outside the map are left unchanged, both when raising and when lowering.
                case 0:         //默认
                    obj.layer = 25;
                    break;
                case 13:
                    obj.layer = 24;
                    break;
                case 14:
                    obj.layer = 28;
                    break;
                case 15:
                    obj.layer = 26;
                    break;
                case 16:
                    layer16Objs.Add(obj);
                    obj.layer = 26;
                    break;
                case 17:
                    obj.layer = 27;
                    break;
                case 20:
                    obj.layer = 29;
                    break;
                default:
                    break;
            }
        }
        else        //降层
        {
            switch (obj.layer)
            {
                case 24:
                    obj.layer = 13;
                    break;
                case 25:
                    obj.layer = 0;
                    break;
                case 26:
                    // Example: an object raised from 16 is in layer16Objs and returns to 16. One
                    // raised from 15 is not in the set and returns to 15.
                    obj.layer = layer16Objs.Remove(obj) ? 16 : 15;
                    break;
                case 27:
                    obj.layer = 17;
                    break;
                case 28:
                    obj.layer = 14;
                    break;
                case 29:
                    obj.layer = 20;
                    break;
                default:
                    break;
            }

        }


        
    }

}
