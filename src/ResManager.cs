/*
 * Caches asset bundles by path and hands named assets to callbacks. createRes registers a callback
 * on a ResData entry and queues it. The LoadBundle coroutine reads each queued pack from the SD
 * card or streaming assets, stores the bundle and runs the callbacks, with each callback falling
 * back to Resources.Load. An entry's release rule comes from the manager's strategy and its file
 * extension. A once-per-second timer counts timed entries down and queues expired ones, which the
 * coroutine unloads when no load is pending.
 */
using UnityEngine;using System.Collections;
using System;
using System.Collections.Generic;


//资源信息包，保存资源加载进度、卸除时间等信息
public class ResData
{
    //资源的生命周期
    public enum ResReleaseType
    {
        _Never_Release_,//永远不卸载
        _Release_always_,//立刻卸载
        _Release_by_life,//周期卸载
        _Release_OtherWays,// 其他方式卸载，不要登记到资源管理器
    }
    //资源名
    public string path=string.Empty;
    //是否加载完成
    public bool isDone;
    //load的结果
    public AssetBundle bundle;
    //生命周期
    public float lifeTime=0;
    //存活长短
    bool isLongLife=true;
    /// <summary>
    /// These are static, so the strategy set by any initResType call changes the lifetimes every
    /// entry receives on its next load.
    /// </summary>
    public static float ResLifeTime_Long=10f;
    public static float ResLifeTime_Short=5f;
    //加载成功后回调函数和参数
    public List<CreateOKData> mCallFunc=new List<CreateOKData>();
    /// <summary>
    /// 判断错误情况，ETC压缩格式和其他
    /// </summary>
    public int Error=0;
    /// <summary>
    /// 资源释放类型
    /// </summary>
    public ResReleaseType resType=0;
    public ResReleaseType getResType()
    {
        return resType;
    }
    /// <summary>
    /// 根据资源管理策略初始化加载数据
    /// </summary>
    /// <param name="mngType">管理策略</param>
    public void initResType(ResManager.ResManageType mngType)
    {
        // Picks the release rule from the path's extension under the given strategy. For example,
        // under low memory "a.model" is unloaded right after its callbacks run and "public.data"
        // is never unloaded. Under normal memory "public.data" is timed with the short 10-second
        // life. A ".gd" path gets _Release_OtherWays under every strategy, and doUnload, the timer
        // and clearReal all leave it loaded.
        switch (mngType)
        {
            case ResManager.ResManageType._Manage_For_LowMemory_:
                ResLifeTime_Long = 8f;
                ResLifeTime_Short = 3f;
                if (path.EndsWith(".scene") || path.EndsWith(".model") || path.EndsWith(".build") || path.EndsWith(".screen") )
                {
                    resType = ResReleaseType._Release_always_;
                }
                else if (path.EndsWith(".data") || path.Equals("PublicPrefab.ui") )
                {
                    resType = ResReleaseType._Never_Release_;
                    isLongLife=false;
                }
                else if (path.EndsWith(".gd") )
                {
                    resType = ResReleaseType._Release_OtherWays;
                }
                else
                {
                    resType = ResReleaseType._Release_always_;
                }
                break;
            case ResManager.ResManageType._Manage_For_NormalMemory_:
                ResLifeTime_Long = 30f;
                ResLifeTime_Short = 10f;
                if (path.EndsWith(".scene") )
                {
                    resType = ResReleaseType._Release_always_;
                }
                else if (path.EndsWith(".data") || path.Equals("PublicPrefab.ui") )
                {
                    resType = ResReleaseType._Release_by_life;
                    isLongLife=false;
                }
                else if (path.EndsWith(".gd") )
                {
                    resType = ResReleaseType._Release_OtherWays;
                }
                else
                {
                    isLongLife = true;
                    resType = ResReleaseType._Release_by_life;
                }
                break;
            case ResManager.ResManageType._Manage_For_HighMemory:
                ResLifeTime_Long = 180f;
                ResLifeTime_Short = 30f;
                if (path.EndsWith(".scene") )
                {
                    isLongLife = false;
                    resType = ResReleaseType._Release_by_life;
                }
                else if (path.EndsWith(".data") || path.Equals("PublicPrefab.ui") )
                {
                    resType = ResReleaseType._Never_Release_;
                }
                else if (path.EndsWith(".gd") )
                {
                    resType = ResReleaseType._Release_OtherWays;
                }
                else
                {
                    isLongLife = true;
                    resType = ResReleaseType._Release_by_life;
                }
                break;
            case ResManager.ResManageType._Manage_For_Special:
                ResLifeTime_Long = 30f;
                ResLifeTime_Short = 10f;
                if (path.EndsWith(".scene") || path.EndsWith(".model") || path.EndsWith(".build") || path.EndsWith(".screen"))
                {
                    resType = ResReleaseType._Release_always_;
                }
                else if (path.EndsWith(".data") || path.Equals("PublicPrefab.ui"))
                {
                    isLongLife = true;
                    resType = ResReleaseType._Release_by_life;
                }
                else if (path.EndsWith(".gd"))
                {
                    resType = ResReleaseType._Release_OtherWays;
                }
                else
                {
                    isLongLife = false;
                    resType = ResReleaseType._Release_by_life;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Refreshes the countdown on every fetch to ResLifeTime_Long or ResLifeTime_Short, chosen by
    /// isLongLife. For example, a .data pack under normal memory is reset to 10 each time and is
    /// queued for unload after 10 idle seconds. Returns null when the pack has no bundle, such as
    /// after a failed download.
    /// </summary>
    public UnityEngine.Object load(string name) 
    {
	    if (bundle != null)
	    {
            lifeTime = isLongLife?ResLifeTime_Long:ResLifeTime_Short;
            return bundle.Load(name);
        }
        return null;
    }

    /// <summary>
    /// 某文件加载完成，调用回调函数
    /// </summary>
    public void loadOK()
    {
        // Runs every callback queued while the pack was loading. When the bundle lacks the asset
        // or failed to load, the callback gets Resources.Load(localPath) instead; if that also
        // fails, an error is logged and the callback is still called, with null.
        foreach(CreateOKData data in mCallFunc)
        {
            Debug.Log("ResData.LoadOK: load : " + data.resName);
            UnityEngine.Object o = load(data.resName);
            if (o)
                data.call(o, data.parm);
            else {
                if (o == null) {
                    Debug.Log("外部资源加载失败,采用内部加载!: " + data.localPath);
                    o = Resources.Load(data.localPath);
                    if(o == null) {
                        Debug.LogError("资源加载错误： " + data.localPath);
                    }

                    data.call(o, data.parm);
                }
            }
        }
        // Emptied so each callback runs exactly once; later requests for a finished pack are
        // answered directly by createRes.
        mCallFunc.Clear();
    }
}

//单例模式(Singleton Pattern)
//加载外部资源类，主要用于load ab包4k
public class ResManager : MonoBehaviour {

	public enum ResManageType
	{
		_Manage_For_LowMemory_,
		_Manage_For_NormalMemory_,
		_Manage_For_HighMemory,
		_Manage_For_Special,
	}
    /// <summary>
    /// Set in Awake. In disk mode the static helpers use it without a null check (only getData
    /// checks it), so the manager must have woken before createRes is called.
    /// </summary>
    public static ResManager instance;
    /// <summary>
    /// When false, every request goes straight to Resources.Load, getRes returns null and the
    /// unload timer does nothing.
    /// </summary>
    public static bool sIsUseDiskResources = true;
    //测试专用
    private int isLoad=0;
    //标识资源释放策略
    public ResManageType mResManageType=ResManageType._Manage_For_Special;
    //存放资源名与资源信息包
    private Dictionary<string, ResData> mLoadedAssetMap = new Dictionary<string, ResData>();
    //存放等待加载的资源
    private List<ResData> mLoadList=new List<ResData>();
    //存放等待卸除的资源
    private List<ResData> mUnLoadList = new List<ResData>();
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
		// Switching strategy runs clearReal, which also starts the LoadBundle coroutine, so queued
		// loads wait until this Start has run.
		switchResReleaseType (ResManageType._Manage_For_LowMemory_);
        // Ticks once a second, so lifetimes are counted in seconds.
        InvokeRepeating("RomoveUnusedRes", 0f, 1f);
    }
	/// <summary>
	/// 切换资源释放策略
	/// </summary>
	public void switchResReleaseType(ResManageType t)
	{
		// Entries left in the map, those still loading and the .gd packs, keep the rule they
		// already have; only entries created later by addRes use t.
		clearReal (false);
		mResManageType = t;
	}
    //加入到等待队列
    public void addToLoad(ResData data)
    {
        // findRes also takes the entry off the unload list. The entry is added only if the one
        // stored under its path is not already queued, so repeated requests do not duplicate it.
        ResData odata = findRes(data.path);
        if(!mLoadList.Contains(odata))
            mLoadList.Add(data);
    }
    //加载data.gd 下载配置文件
    public static TextAsset getData(string name)
    {
        // In disk mode this returns null until data.gd has finished loading; the first call queues
        // that load. When disk mode is off, or no manager exists yet, the text is read from
        // Resources/Data instead.
        if (sIsUseDiskResources && instance)
        {
            const string path = "WXQY/assets/data.gd";
            ResData res = instance.getRes(path, 99999);
            if (res != null && res.isDone)
            {
                return res.bundle.Load(name) as TextAsset;
            }
        }
        else
        {
            return Resources.Load("Data/" + name) as TextAsset;
        }
        return null;
    }

    /// <summary>
    /// 加载未压缩资源，如ui音乐视频
    /// </summary>
    /// <returns>The uncompress res.</returns>
    /// <param name="path">Path.</param>
    public static UnityEngine.Object createUnCompressRes(string fileName, string resName)
    {
        UnityEngine.Object obj = null;
        AssetBundle ab = null;
        // A copy on the SD card takes priority over the streaming assets one.
        String path=UnityDevice.getSDCardPath()+"/"+ fileName;
        if (!System.IO.File.Exists(path))
        {
            path = Application.streamingAssetsPath + "/" + fileName;
            
        }
        // Loads synchronously and returns null when no bundle can be opened. Unload(false) then
        // frees the bundle but keeps the returned object usable.
        ab = AssetBundle.CreateFromFile(path);
        if (ab)
        {
            obj = ab.Load(resName);
            ab.Unload(false);
        }
        return obj;
    }

    /// <summary>
    /// 增加一个ResData对象
    /// </summary>
    /// <returns>The res.</returns>
    /// <param name="path">Path.</param>
    public ResData addRes(string path)
    {
        ResData data=null;
        // Returns the existing entry for a known path. A new entry starts not done, takes its
        // release rule from the current strategy and is not queued here.
        if (!mLoadedAssetMap.ContainsKey(path))
        {
            data = new ResData();
            data.isDone = false;
            data.bundle = null;
            data.path = path;
            data.initResType(mResManageType);
            mLoadedAssetMap.Add(path, data);
        }
        else
        {
            data = mLoadedAssetMap[path];
        }
        return data;
    }
    /// <summary>
    /// 根据名称查找ResData
    /// </summary>
    /// <returns>The res.</returns>
    /// <param name="path">Res文件</param>
    public ResData findRes(string path)
    {
        ResData res=null;
        if (!mLoadedAssetMap.ContainsKey(path))
            return null;
        res = mLoadedAssetMap [path];
        // This cancels a queued unload; the timer queues the entry again on its next tick unless
        // load() has raised its lifeTime in the meantime.
        this.mUnLoadList.Remove (res);
        return res;
    }
    /// <summary>
    /// 根据名称查找ResData,没有则进行增加
    /// </summary>
    /// <returns>The res.</returns>
    public ResData getRes(string path,float lifeTime=-1)
    {
        // Unlike createRes, this registers no callback, so callers poll isDone. A done entry with
        // no bundle, meaning a failed load, is reset and queued again on each call.
        if (!sIsUseDiskResources)
            return null;
        var res = findRes(path);
        if (res == null)
        {
            res = instance.addRes(path);
            instance.addToLoad(res);
        }
        if (res.isDone)
        {
            if (res.bundle == null)
            {
                res.isDone = false;
                instance.addToLoad(res);
                Debug.Log("重新加载：" + isLoad.ToString()+ "  "+path);
            }
        }
        return res;
    }
    /// <summary>
    /// 加载包内资源，加载完成回调，如果没有资源，则采用内部加载
    /// </summary>
    /// <returns>The res OK call.</returns>
    /// <param name="path">Path.</param>
    /// <param name="name">Name.</param>
    /// <param name="okCall">Ok call.</param>
    /// <param name="parm">Parm.</param>
	public static void createRes(string path,string name,string localPath,onCreateOK okCall,params object[] parm)
    {
	    // Without a callback, nothing is loaded or registered.
	    if (okCall == null)
	        return;

	    if (sIsUseDiskResources)
	    {
		    CreateOKData d = new CreateOKData();
		    d.call = okCall;
		    d.resName = name;
		    d.parm = parm;
		    d.localPath = localPath;
		    ResData res = instance.findRes(path);
		    // There are three cases. An unknown path is created, gets the callback and is queued.
		    // A finished or failed pack is answered at once, before createRes returns. A pack
		    // still loading keeps the callback for loadOK.
		    if (res == null)
		    {
			    res = instance.addRes(path);
			    res.mCallFunc.Add(d);
			    instance.addToLoad(res);
		    }
		    else if (res.isDone)
		    {
			    // load() also refreshes the entry's lifetime.
			    UnityEngine.Object o = res.load(name);
			    if (o) 
			    {
				    okCall(o, parm);
			    }
                else
                {
                    Debug.Log("外部加载失败,使用内部加载!!");
                    okCall(Resources.Load(localPath), parm);    
                }
		    }
		    else
		    {
			    res.mCallFunc.Add(d);
		    }
	    }
	    else
	    {
		    // Synchronous here, so the callback runs before createRes returns.
		    okCall(Resources.Load(localPath), parm);
	    }
    }
    /// <summary>
    /// 协程方式读取ResData
    /// </summary>
    /// <returns>The bundle.</returns>
    public IEnumerator LoadBundle()
    {
        // Runs for the life of the manager, handling one queue head per pass and yielding a frame
        // when there is nothing to load.
        while (true)
        {
			//处理卸除队列
			if (mLoadList.Count==0 && mUnLoadList.Count > 0) 
			{
				foreach (ResData g in mUnLoadList) 
				{
					if (g.lifeTime <= 0) 
					{
						if (g.bundle != null)
							g.bundle.Unload (false);
						mLoadedAssetMap.Remove (g.path);
						Debug.Log("~~~~~~卸除空资源:"+g.path+"剩余资源:"+mLoadedAssetMap.Count);
					}	
				}
				mUnLoadList.Clear ();
			}
			//等待队列有资源，直接加载			
            if (mLoadList.Count > 0)
            {
                ResData data = mLoadList[0];
                // Drops heads that are no longer in the map or are already loaded, such as a path
                // queued twice; continue moves to the next head without yielding.
                if ((!mLoadedAssetMap.ContainsKey(data.path) || data.isDone))
                {
                    mLoadList.RemoveAt(0);
                    continue;
                }

                string path=UnityDevice.getSDCardPath()+"/"+ data.path;
                if (System.IO.File.Exists(UnityDevice.getSDCardPath()+"/"+data.path))
                {
                    Debug.Log(mLoadList.Count + "资源管理器,从外部SD卡文件加载资源~~~~--" + path);
                    path = "file://" + path;
                }
                else
                {
                    path =Application.streamingAssetsPath + "/" + data.path;
                    Debug.Log(mLoadList.Count + "资源管理器,从内部包中文件加载资源~~~~--" + path);
                }
                AssetBundle bundle = null;

                WWW www = new WWW(path);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    // When WWW gives no bundle directly, one is built asynchronously from the
                    // downloaded bytes.
                    if (www.assetBundle == null)
                    {
                        byte[] bim = www.bytes;
                        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(bim);
                        yield return acr;
                        bim = null;
                        bundle = acr.assetBundle;
                    }
                    else
                    {
                        
                        bundle = www.assetBundle;
                    }
                  
               
                    data.bundle = bundle;
                    data.isDone = true;
                    // Callbacks run before doUnload, so a _Release_always_ pack first serves its
                    // waiting callbacks and is then dropped.
                    data.loadOK();
                    www.Dispose();
                    www = null;
	                doUnload(data);
                }
                else
                {
                    isLoad--;
                    // A failed download still counts as done with no bundle, so loadOK gives each
                    // waiting callback the Resources fallback.
                    data.isDone = true;
                    data.Error = 1;
                    data.loadOK();
                }
                // Removed only after the download, so addToLoad sees the entry as queued for the
                // whole time it is loading.
                mLoadList.RemoveAt(0);
            }
            else
            {
                yield return null;
            }
        }
    }
	/// <summary>
	/// 根据策略释放资源
	/// </summary>
	/// <param name="data">资源数据.</param>
	void doUnload(ResData data)
	{
		// Unload(false) keeps assets already taken from the pack; removing the entry makes the
		// next createRes download the pack again.
		if (data.resType == ResData.ResReleaseType._Release_always_) {
			Debug.Log ("清除资源: " + data.path);
			if (data.bundle != null)
				data.bundle.Unload (false);
			mLoadedAssetMap.Remove (data.path);
		}
	}
    /// <summary>
    /// 每秒检测一次,将所有lifetime-1,到0则直接release,虚拟函数release
    /// </summary>
    void RomoveUnusedRes()
    {
        if (!sIsUseDiskResources)
            return;

        ResData[] keys = new ResData[mLoadedAssetMap.Count];
        int i = 0;
        foreach (string k in mLoadedAssetMap.Keys)
        {
            mLoadedAssetMap.TryGetValue(k, out keys[i]);
            i++;
        }
        i--;
        for (int j = 0; j < keys.Length; j++)
        {
            ResData temp = keys[j];

            // Only finished timed entries count down. The pass stops at the first one that reaches
            // 0, so entries after it in the snapshot are not decremented that second, and at most
            // one entry is newly queued per tick.
            if (temp.isDone && temp.resType == ResData.ResReleaseType._Release_by_life)
            {
                temp.lifeTime--;
                if (temp.lifeTime <= 0)
                {
					if(mUnLoadList.Contains(temp)==false)
                    	mUnLoadList.Add(temp);
					return;
                }
            }
        }
    }

    /// <summary>
    /// 释放所有资源
    /// </summary>
    public void clear()
    {
        // Tears down the scene loader and any open panels first; the bundles themselves are kept
        // under the high-memory strategy.
        SceneLoad temp = (SceneLoad)GameObject.FindObjectOfType(typeof(SceneLoad));
        if (temp != null)
        {
            DestroyImmediate(temp.gameObject);
        }
        SZBuildingManager.CloseDownPanel();
        ToolManager.ClosePrefabUI();
        ToolManager.CloseAllMsgPanel();
        Debug.Log("释放资源!!!!!");
        if(mResManageType!=ResManager.ResManageType._Manage_For_HighMemory)
            clearReal(true);
    }
    /// <summary>
    /// Unloads every pack except .gd ones, including loaded objects when isUnloadTrue is set,
    /// empties the unload queue, keeps unfinished packs queued and restarts the loader coroutine.
    /// </summary>
    public void clearReal(bool isUnloadTrue)
    {
        // Stopping the coroutine abandons any download in progress; that entry is not done, so it
        // is queued again below.
        StopAllCoroutines();
        mLoadList.Clear();
        mUnLoadList.Clear();
        // Keys are copied to an array because entries are removed from the map inside the loop.
        ResData[] keys = new ResData[mLoadedAssetMap.Count];
        int i = 0;
        foreach (string k in mLoadedAssetMap.Keys)
        {
            mLoadedAssetMap.TryGetValue(k, out keys[i]);
            i++;
        }
        i--;
        for (int j = 0; j < keys.Length; j++)
        {
            ResData temp = keys[j];
            if (!temp.isDone)
                mLoadList.Add(temp);
            if (temp.bundle != null && temp.resType != ResData.ResReleaseType._Release_OtherWays)
            {
                temp.bundle.Unload(isUnloadTrue);
                Debug.Log("释放资源!!!!! name" + temp.path);
                mLoadedAssetMap.Remove(temp.path);
            }
        }
        Resources.UnloadUnusedAssets();
        // Loads queued above resume from the head of mLoadList.
        StartCoroutine(LoadBundle());
    }
    /// <summary>
    /// Looks the entry up by path and leaves timed entries to the countdown. Any other pack with a
    /// bundle is unloaded together with its loaded objects and forgotten, while entries still
    /// loading stay.
    /// </summary>
    public void clear(string name)
    {
        Debug.Log("释放资源!!!!! " + name);
        if (mLoadedAssetMap.ContainsKey(name))
        {
            ResData temp = mLoadedAssetMap[name];
            if (temp.resType == ResData.ResReleaseType._Release_by_life)
            {
                return;
            }
            if (temp.bundle != null)
            {
                temp.bundle.Unload(true);
                mLoadedAssetMap.Remove(temp.path);
            }
        }
    }
    /// <summary>
    /// 程序退出时调用
    /// </summary>
    void OnApplicationQuit()
    {
        clearReal(true);
    }
    
}
