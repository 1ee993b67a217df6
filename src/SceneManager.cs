/*
 * Holds scene configuration rows parsed from the "SceneInfoTemplate" data and switches scenes by
 * name. SceneManager is a lazily created singleton that indexes SceneData by sceneName.
 * changeToScene sets the static curScene, which SceneLoad later reads, and passes the file name
 * taken from resPath to QuickLoadSystem. When disk resources are in use, two named scenes whose
 * files are absent open an update popup first, and the same scene is requested again when the
 * popup reports its end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// One scene row; lighting, fog and camera values stay as raw strings until SceneLoad parses them.
/// </summary>
public class SceneData : EEJsonObjectInterface
{
    public int id
    {
        set;
        get;
    }
    public string sceneName
    {
        set;
        get;
    }
    public string resPath
    {
        set;
        get;
    }
    public string ambientLight
    {
        set;
        get;
    }
    public string fogColor
    {
        set;
        get;
    }
    public string fogStartDistance
    {
        set;
        get;
    }
    public string fogEndDistance
    {
        set;
        get;
    }
    public int isNeedQuickLoad
    {
        set;
        get;
    }
    public string cameraState
    {
        set;
        get;
    }
    public string cameraBackground
    {
        set;
        get;
    }
    public string skyBox
    {
        set;
        get;
    }
    public string fogDensity
    {
        set;
        get;
    }
    public string modelScale
    {
        set;
        get;
    }
    public int battleScene
    {
        set;
        get;
    }
    public int sceneType
    {
        set;
        get;
    }
    /// <summary>
    /// Reads every key into the matching property and always returns true.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        string vStr = string.Empty;
        int vInt = 0;
        json.getValue("id", out vInt); id = vInt;
        json.getValue("sceneName", out vStr); sceneName = vStr;
        json.getValue("resPath", out vStr); resPath = vStr;
        json.getValue("ambientLight", out vStr); ambientLight = vStr;
        json.getValue("fogColor", out vStr); fogColor = vStr;
        json.getValue("fogStartDistance", out vStr); fogStartDistance = vStr;
        json.getValue("fogEndDistance", out vStr); fogEndDistance = vStr;
        json.getValue("isNeedQuickLoad", out vInt); isNeedQuickLoad = vInt;
        json.getValue("cameraState", out vStr); cameraState = vStr;
        json.getValue("cameraBackground", out vStr); cameraBackground = vStr;
        json.getValue("skyBox", out vStr); skyBox = vStr;
        json.getValue("fogDensity", out vStr); fogDensity = vStr;
        json.getValue("modelScale", out vStr); modelScale = vStr;
        json.getValue("battleScene", out vInt); battleScene = vInt;
        json.getValue("sceneType", out vInt);sceneType = vInt;
        return true;
    }

    /// <summary>
    /// Looks up the array stored under key and converts it with the other overload.
    /// </summary>
    public static SceneData[] GetArray(EEJson json, string key)
    {
        EEJson pJson = null;
        json.getValue(key, out pJson);
        return GetArray(pJson);
    }

    /// <summary>
    /// Returns null for a null array; otherwise returns one SceneData per element, in the same
    /// order.
    /// </summary>
    public static SceneData[] GetArray(EEJson json)
    {
        if (json == null) return null;
        SceneData[] infos = new SceneData[json.Count()];
        for (int i = 0; i < infos.Length; ++i)
        {
            infos[i] = new SceneData();
            infos[i].fromJson(json.getAt(i));
        }
        return infos;
    }
}

public class SceneManager
{
    private static SceneManager mInstance = null;
    /// <summary>
    /// Scene chosen by the last changeToScene call; SceneLoad reads it, and reLoadScene reuses its
    /// sceneName.
    /// </summary>
    public static SceneData curScene = null;
    public static GameObject mSceneNode;

    private bool mIsInitData = false;
    private Dictionary<string, SceneData> mSceneData = new Dictionary<string, SceneData>();

    /// <summary>
    /// The first call creates the instance and loads its data.
    /// </summary>
    public static SceneManager getInstance()
    {
        if (mInstance == null)
        {
            mInstance = new SceneManager();
            mInstance.initData();
        }

        return mInstance;
    }

    /// <summary>
    /// Rebuilds the index; Dictionary.Add throws ArgumentException on a repeated sceneName, so
    /// scene names must be unique.
    /// </summary>
    public void initData()
    {
        mSceneData.Clear();
        TextAsset txt = ResManager.getData("SceneInfoTemplate");
        SceneData[] datas = SceneData.GetArray(EEJsonCreator.parse(txt.text));
        foreach (SceneData dat in datas)
        {
            mSceneData.Add(dat.sceneName, dat);
        }
    }

    public void changeToScene(int id)
    {

    }

    public void changeToScene(string name, int type = -1)
    {
        Debug.Log("跳跳跳跳跳跳跳跳跳跳跳跳跳跳跳跳场景name:" + name);
        // Without disk resources, any name can be loaded; with them, only names listed in the
        // table.
        if (!ResManager.sIsUseDiskResources)
        {
            //根据名称读取场景
            SceneData scene = null; ;
            if (mSceneData.ContainsKey(name))
            {
                scene = mSceneData[name];
            }
            // An unknown name gets a bare SceneData whose resPath is the name itself, so it is
            // loaded by that name when a load type is given; type -1 loads nothing.
            if (scene == null)
            {
                scene = new SceneData();
                scene.sceneName = name;
                scene.isNeedQuickLoad = -1;
                scene.resPath = name;
            }

            curScene = scene;

            // The load name is the last path segment up to its first dot, e.g.
            // "WXQY/assets/scene/shijie.scene" gives "shijie"; a bare name with no slash or dot is
            // used as it is.
            string[] paths = curScene.resPath.Split('/');
            string[] names = paths[paths.Length - 1].Split('.');
            // Type -1 lets the row's isNeedQuickLoad choose the load type, and a bare SceneData
            // carries -1 there.
            if (type == -1)
            {
                QuickLoadSystem.getInstance().startLoad(names[0], curScene.isNeedQuickLoad);
            }
            else
            {
                QuickLoadSystem.getInstance().startLoad(names[0], type);
            }
        }
        else
        {
            SceneData scene = null;
            if (mSceneData.ContainsKey(name))
            {
                scene = mSceneData[name];
            }
            // An unknown name only logs, and curScene keeps its previous value.
            if (scene == null)
            {
                Debug.Log("场景name:" + name + "不存在~~~请核对场景配置表!");
                return;
            }
            else
            {
                // curScene is set before the file check so that reLoadScene can reuse its name
                // after the popup.
                curScene = scene;

                // If the scene file is missing under the SD card path, the update popup is shown
                // instead of loading.
                if (name.Equals("shijie") && !File.Exists(UnityDevice.getSDCardPath() + "/WXQY/assets/scene/shijie.scene"))
                {
                    ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "updatePop", "GUI/PopPanel/prefab/updatePop", createLauncherUI);
                    return;
                }
                if(name.Equals("shanZhuang") && !File.Exists(UnityDevice.getSDCardPath() + "/WXQY/assets/scene/shanZhuang.scene"))
                {
                    ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "updatePop", "GUI/PopPanel/prefab/updatePop", createLauncherUI);
                    return;
                }

                string[] paths = curScene.resPath.Split('/');
                string[] names = paths[paths.Length - 1].Split('.');
                if (type == -1)
                {
                    QuickLoadSystem.getInstance().startLoad(names[0], curScene.isNeedQuickLoad);
                }
                else
                {
                    QuickLoadSystem.getInstance().startLoad(names[0], type);
                }
            }
        }
    }

    private void createLauncherUI(UnityEngine.Object resObj, params object[] parm)
    {
        // The popup goes on UI layer 9 at z -40; without that layer it is not created.
        UILayerRoot layer = EEUIRoot.getLayer(9);
        if (layer == null)
        {
            return;
        }
        if (resObj)
        {
            GameObject go = UnityEngine.GameObject.Instantiate(resObj) as GameObject;
            if (go)
            {
                go.transform.parent = layer.transform;
                go.transform.localPosition = new Vector3(0, 0, -40);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                MiniLaucherUI launcher = go.GetComponent<MiniLaucherUI>();
                if (launcher)
                {
                    // When the launcher reports its end, reLoadScene calls changeToScene with the
                    // default type -1, so a type passed originally is not reused.
                    launcher.mOnEndCall = reLoadScene;
                }
            }
        }
    }

    private void reLoadScene()
    {
        getInstance().changeToScene(curScene.sceneName);
    }
}
