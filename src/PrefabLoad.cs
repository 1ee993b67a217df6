/*
 * On Start, requests prefabName from the bundle at prefabResPath, with testPrefabName as the
 * Resources fallback path. When disk resources are off, it loads only if isTest is set. The result
 * is instantiated under this object with an identity local transform, and then reciver, if it is
 * set and functionName is non-empty, gets that message with this GameObject as its argument.
 */
using UnityEngine;
using System;

/// <summary>
/// 加载prefab,可以直接是ngui的prefab
/// </summary>
public class PrefabLoad : MonoBehaviour
{
    public string prefabResPath;
    public string prefabName;

#region --加载后再执行回调--
    public GameObject reciver;
    public string functionName;
#endregion
    public bool isTest = false;
    public string testPrefabName = null;   
    void Start() 
    {
        if (ResManager.sIsUseDiskResources)
            ResManager.createRes(prefabResPath, prefabName, testPrefabName, onLoadOK);
        else
        {
            if (isTest)
            {
                ResManager.createRes(prefabResPath, prefabName, testPrefabName, onLoadOK);
            }
        }
    }

    void onLoadOK(UnityEngine.Object resObj, params object[] parm)
    {
        Debug.Log("PrefabLoad 加载完成");
        Debug.Log(resObj);
        if (resObj)
        {
            GameObject item = Instantiate(resObj) as GameObject;
            if (item)
            {
                item.transform.parent = transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.transform.localRotation = Quaternion.identity;
                
                if (reciver != null && ! string.IsNullOrEmpty(functionName))
                {
                    // DontRequireReceiver means a reciver without a matching method raises no
                    // error.
                    reciver.SendMessage(functionName,this.gameObject,SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
