using UnityEngine;
/// <summary>
/// 动态创建UI的Manager 销毁
/// </summary>
public class DestroyPrefabUIManager : MonoBehaviour {
    /// <summary>
    /// 界面类型
    /// </summary>
    public BtnTypeInfo BtnType;
	public string uiPath=string.Empty;

	/// <summary>
	/// 删除缓存中已经加载的资源。
	/// </summary>
	/// <param name="uiPath">Ui path.</param>
	public static void DestroyRes(string uiPath){
		// An empty path is ignored so nothing is cleared from the cache.
		if(uiPath==string.Empty) return;
		ResManager.instance.clear(uiPath);
	}
}
