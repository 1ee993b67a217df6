/*
 * Checks for client updates and downloads them, stepping through a state machine kept in
 * mLoadState. startCheck fetches a version file, a file-version file or both, in an order set by
 * isFirstCheckVersion. loadDone reads each result through VersionCheck and then requests the next
 * resource, a binary patch or a full APK, or calls endLoading. The PatchWebClient callbacks only
 * set flags and byte counts; Update turns these into loadDone, loadError or a timed retry, and
 * into progress text on LaucherUI. A higher major.minor version ends with installing an APK and
 * quitting, and a changed file version leads to per-file resource downloads.
 */
using UnityEngine;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel;
using System;

public class Launcher : MonoBehaviour
{
    public string mUrl;

    public LaucherUI mUI = null;

    /// <summary>
    /// Names the download in flight. loadDone, loadError and reload all branch on it, so it must be
    /// set with each request, as loadFile does.
    /// </summary>
    enum loadState
    {
        _Load_None_,
        _Load_Version_,
        _Load_FileVersion_,
        _Load_FileList,
        _Load_Patch_,
        _Load_File,
        _Load_FullApk_,
    };

    loadState mLoadState;

    string mAddPath;

    VersionCheck mVersionCheck;

    FileCheck mFileCheck;

    PatchWebClient mLoader;

    bool mIsStartLoad;

    public bool isCheckVersion = true;
    public bool isCheckFile = true;

    string mFullApkSavePath;
    string mFullApkUrl;

    string mPatchSavePath;
    string mPatchUrl;

    int mHasSize;                                           // 已经下载的大小
    int mTotalSize;                                     // 总大小
    /// <summary>
    /// mAddSize and mAddTotal cover only the current download. mHasSize sums the finished ones, so
    /// mHasSize + mAddSize is the overall figure shown.
    /// </summary>
    int mAddSize;                                       // 当前下载进度大小
    int mAddTotal;                                      // 当前下载进度总大小

    string mNetSpeed;                                           // 网速显示

    sFileInfo mCurDownLoadFile;                         //当前下载文件

    public bool isUseBspatchSync;                             //是否使用bspatchSync
    public bool isFirstCheckVersion;

    int mLastFileSize;
    float mLastTime;

    bool mIsLoadDone;
    bool mIsLoadError;
    int mErrorHashCode;

    int mReloadCount;

    /// <summary>
    /// Set by loadError and consumed once by Update to start the retry countdown.
    /// </summary>
    bool mNeedReLoadFile;

    bool mIsShowProgress;
	void Start()
	{
        if (UnityDevice.isSDCardActive())
        {
            mAddPath = UnityDevice.getSDCardPath();
        }
        else
        {
            mAddPath = Application.persistentDataPath;
        }

        // mPatchUrl is built before "android/" is appended, so patches sit beside that folder: a
        // base of "X/" gives "X/Patch/" and "X/android/".
        mPatchUrl = mUrl + "Patch/";
        mPatchSavePath = mAddPath + "/patch.patch";

        mUrl += "android/";
        mFullApkSavePath = mAddPath + "/install.apk";

        // VersionCheck gets the android URL, so version and resource files are fetched under it.
        // Its init must run before getVersionShow, which otherwise returns its initial "1.0".
        mVersionCheck = new VersionCheck(mUrl);
        mVersionCheck.init();
        GamePatchLoadSystem.sVersion = mVersionCheck.getVersionShow();

        mLoader = new PatchWebClient();
        mLoader.init();
        mLoader.mDownloadComplateCall = webClient_DownloadCompleted;
        mLoader.mProgressChangeCall = webClient_DownloadProgressChanged;

        if (mUI != null)
        {
            mUI.showVersion(mVersionCheck.getVersionShow());
            mUI.startLoad();
        }
	}

	public void begin()
	{
		Invoke("startCheck", 0.1f );
	}
    /// <summary>
    /// 开始检查
    /// </summary>
	public void startCheck()
	{
        showTitle("正在检测更新.....");
        showProgress(0);
        // With both checks off, nothing is downloaded and the UI goes straight to SDK login.
        if (!isCheckVersion && !isCheckFile)
        {
            endLoading();
            return;
        }
        if (isCheckVersion && isCheckFile)
        {
            // With both checks on, a missing file at this fixed path under the SD card path also
            // ends loading without any download.
            if (!File.Exists(UnityDevice.getSDCardPath() + "/WXQY/assets/scene/shijie.scene"))
            {
                endLoading();
                return;
            }
        }

        mIsStartLoad = true;
        showUI();

        // isFirstCheckVersion picks which file is fetched first, and loadDone moves on to the
        // other one later. For example, with it false and both checks on, the file-version file
        // and any resources come first and the version file follows.
        if (isFirstCheckVersion)
        {
            if (isCheckVersion)
            {
                loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
            }
            else if (isCheckFile)
            {
                loadFile(loadState._Load_FileVersion_, mVersionCheck.mFileVersionUrl, mVersionCheck.mFileVersionDownloadSavePath);
            }
        }
        else
        {
            if (isCheckFile)
            {
                loadFile(loadState._Load_FileVersion_, mVersionCheck.mFileVersionUrl, mVersionCheck.mFileVersionDownloadSavePath);
            }
            else if (isCheckVersion)
            {
                loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
            }
        }
	}


    void loadFile(loadState state, string url, string savePath)
    {
        mLoadState = state;
        mLoader.downLoadFile(url, savePath);
    }

    private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        mAddSize = (int)e.BytesReceived;
        mAddTotal = (int)e.TotalBytesToReceive;
    }

    private void webClient_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
    {
        if (e.Cancelled)
        {
            return;
        }

        if (e.Error != null)
        {
            mIsLoadError = true;

            // Only a message containing "404" sets code 404. loadError uses that code to switch a
            // failed patch download to a full APK download.
            if (e.Error.Message.Contains("404"))
            {
                mErrorHashCode = 404;
            }
            else
            {
                mErrorHashCode = 0;
            }
            

            Debug.Log( e.Error );
            return;
        }

        // Adds the finished file's size to mHasSize and clears the current count, so the overall
        // figure does not count this file twice.
        mHasSize += mAddTotal;

        mAddSize = 0;
        Debug.Log("下载完成...");
        // Only a flag is set here; Update calls loadDone on its next frame, so state changes
        // happen from Update.
        mIsLoadDone = true;
        return;
    }



    void Update()
    {
        // Starts a countdown: the message shows 5 now, then reload runs once a second and retries
        // on its fifth call, when the count reaches 0.
        if (mNeedReLoadFile)
        {
            mReloadCount = 5;
            showContent("[ff0000]更新失败..请检查网络情况.." + mReloadCount.ToString() + "秒后重试");
            Invoke("reload", 1.0f);
            mNeedReLoadFile = false;
        }

        if (mIsLoadDone)
        {
            loadDone();
            mIsLoadDone = false;
        }

        if (mIsLoadError)
        {
            loadError();
            mIsLoadError = false;
        }

        // Every 9th frame the free-memory value is shifted right by 20, which divides it by
        // 1048576, and shown as MB; for example, 314572800 shows as 300.
        if (Time.frameCount % 9 == 0)
        {
            long m = UnityDevice.getSystemFreeMenmory();
            showOtherInfo("当前缓存:" + (m >> 20).ToString() + "MB");
        }

        if (!mIsStartLoad)
        {
            return;
        }

        if (mIsShowProgress)
        {
            updateProgress();
        }

    }

    void updateProgress()
    {
        // Without a file list the total comes from the single current download, and the title
        // shows file 1 of 1.
        if (mFileCheck == null)
        {
            mTotalSize = mAddTotal;
        }

        string title = string.Format("文件总大小[00f500]{0}[ffffff]K, 文件数: {1}/{2}", (mFileCheck != null ? (mTotalSize / 1024).ToString() : (mAddTotal / 1024).ToString()), (mFileCheck != null ? (mFileCheck.getProcess() + 1).ToString() : "1"), (mFileCheck != null ? mFileCheck.getTotalCount().ToString() : "1"));
        showTitle(title);

        string content = string.Format("正在下载文件，完成进度 {0}K/{1}K [00ff00]{2}", ((mHasSize + mAddSize) / 1024), (mTotalSize / 1024), mNetSpeed);
        showContent(content);
        float pro = 0;
        if (mTotalSize != 0)
        {
            // For example, mHasSize 2048, mAddSize 1024 and mTotalSize 4096 give 0.75. A zero
            // total leaves the bar at 0.
            pro = (float)(mHasSize + mAddSize) / (float)mTotalSize;
        }
        showProgress(pro);

        // Speed is sampled about once a second. Frame deltas add up until mLastTime reaches 1,
        // then the bytes gained since the last sample are divided by that time; 1572864 bytes in
        // 1.0 s shows "1.50MB/s".
        if (mLastTime < 1.0f)
        {
            mLastTime += Time.deltaTime;
        }
        else
        {
            int speed = (int)(((mHasSize + mAddSize) - mLastFileSize) / mLastTime);
            mLastFileSize = (int)(mHasSize + mAddSize);
            mNetSpeed = getInternetSpeed(speed);
            mLastTime = 0;
        }


    }

    void loadError()
    {
        mIsStartLoad = false;
        switch (mLoadState)
        {
            case loadState._Load_Patch_:
            {
                // A 404 on the patch switches to the full APK URL stored by the version check. It
                // resets the byte count and drops the file list, so the total comes from the APK
                // download.
                if (mErrorHashCode == 404)
                {
                    Debug.Log("下载404错误 ");
                    showTitle(("当前版本过低,执行整包更新策略......."));

                    mIsStartLoad = true;

                    mFileCheck = null;
                    mHasSize = 0;
                    mLoadState = loadState._Load_FullApk_;
                    mIsShowProgress = true;
                    loadFile(loadState._Load_FullApk_, mFullApkUrl, mFullApkSavePath);
                }
                else
                {
                    mNeedReLoadFile = true;
                }
            }
            break;

            // Every other failure schedules the timed retry of the same download.
            default:
            case loadState._Load_FullApk_:
            case loadState._Load_Version_:
            
            {
                mNeedReLoadFile = true;
            }
            break;

        }
    }


    private void loadDone()
    {
        switch( mLoadState )
        {
            case loadState._Load_FileVersion_:
            {
                // checkFile is true when the downloaded file version differs from the local one,
                // and only then is the file list fetched.
                if (mVersionCheck.checkFile())
                {
                    showContent(("获取到更新信息.正在准备更新..."));
                    mFileCheck = new FileCheck(mUrl, mVersionCheck);
                    loadFile(loadState._Load_FileList, mFileCheck.mFileListUrl, mFileCheck.mFileListDownloadSavePath);
                }
                else
                {
                    // When isFirstCheckVersion is true the version check has already run, so the
                    // run ends; otherwise the version check follows if it is enabled.
                    if (isFirstCheckVersion)
                    {
                        endLoading();
                    }
                    else if (isCheckVersion)
                    {
                        loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
                    }
                    else
                    {
                        endLoading();
                    }
                }
            }
            break;

            case loadState._Load_FileList:
            {
                mIsShowProgress = true;

                mFileCheck.init();
                showContent("获取到更新信息.正在准备更新...");
                mCurDownLoadFile = mFileCheck.next();

                if (mCurDownLoadFile != null)
                {
                    //保证路径都存在

                    string path = mAddPath + "/" + mCurDownLoadFile.path;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    if (isSizeEnough(mCurDownLoadFile.size))
                    {
                        // A resource is fetched from mUrl, then the Resource_major_minor/ folder,
                        // then its full path, and saved under mAddPath at the same relative path.
                        // For example, version 1.2 and path a/b.png give
                        // ".../android/Resource_1_2/a/b.png".
                        loadFile(loadState._Load_File, mUrl + mVersionCheck.mFileResourcesDictionoryName + mCurDownLoadFile.getFullPath(), mAddPath + "/" + mCurDownLoadFile.getFullPath());
                    }
                    else
                    {
                        // With too little SD card space, isSizeEnough shows a message box and
                        // nothing is requested, so the run halts here with progress redraws
                        // stopped.
                        mIsStartLoad = false;
                    }

                    // The overall counts come from FileCheck, so progress covers all queued files
                    // rather than only this one.
                    mHasSize = mFileCheck.mCurDownloadSize;
                    mTotalSize = mFileCheck.mTotalDownloadSize;
                }
                else
                {
                    // Copying the downloaded file-version file over the local one makes the next
                    // checkFile compare against it.
                    mVersionCheck.saveFileVersion();
                    if (isFirstCheckVersion)
                    {
                        endLoading();
                    }
                    else if (isCheckVersion)
                    {
                        loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
                    }
                    else
                    {
                        endLoading();
                    }
                }
            }break;

            case loadState._Load_File:
            {
                // Runs after each finished resource, and each completion requests the next entry
                // until next returns null.
                mCurDownLoadFile = mFileCheck.next();
                if (mCurDownLoadFile != null)
                {
                    //保证路径都存在
                    string path = mAddPath + "/" + mCurDownLoadFile.path;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    if (isSizeEnough(mCurDownLoadFile.size))
                    {
                        loadFile(loadState._Load_File, mUrl + mVersionCheck.mFileResourcesDictionoryName + mCurDownLoadFile.getFullPath(), mAddPath + "/" + mCurDownLoadFile.getFullPath());
                    }
                    else
                    {
                        mIsStartLoad = false;
                    }
                }
                else
                {
                    if (isFirstCheckVersion)
                    {
                        endLoading();
                    }
                    else if (isCheckVersion)
                    {
                        loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
                    }
                    else
                    {
                        endLoading();
                    }
                    
                }
            }break;

            case loadState._Load_Version_:
            {
                mIsShowProgress = true;

                // checkVersion is true only when the server's major.minor is higher than the local
                // one. It also stores the APK URL and the patch name used below.
                if (mVersionCheck.checkVersion())
                {
                    showContent("获取到更新信息.正在准备更新...");
                    mFullApkUrl = mVersionCheck.mFullApkUrl;
                    if (useBspatchSync())
                    {
                        string url = mPatchUrl + mVersionCheck.getPatchName();
                        loadFile(loadState._Load_Patch_, url, mPatchSavePath);
                    }
                    else
                    {
                        loadFile(loadState._Load_FullApk_, mFullApkUrl, mFullApkSavePath);
                    }
                }
                else
                {
                    // With no update, the downloaded file becomes the local ver.xml. When the
                    // version check ran first, the file check follows if enabled; otherwise the
                    // run ends.
                    mVersionCheck.saveVersion();

                    if (isFirstCheckVersion)
                    {
                        if (isCheckFile)
                        {
                            loadFile(loadState._Load_FileVersion_, mVersionCheck.mFileVersionUrl, mVersionCheck.mFileVersionDownloadSavePath);
                        }
                        else
                        {
                            endLoading();
                        }
                    }
                    else
                    {
                        endLoading();
                    }
                }

            }
            break;

            case loadState._Load_Patch_:
            {
                mIsShowProgress = false;
                // Passes this object's name, the method name onBspatchOK, the installed APK's
                // path, the output path and the downloaded patch to UnityDevice. The output is
                // mFullApkSavePath, the same file that onBspatchOK installs.
                UnityDevice.bspatchSync(name, "onBspatchOK", UnityDevice.getApkPath(), mFullApkSavePath, mPatchSavePath);
                showContent("正在处理合并客户端...");

                // The version is saved as soon as merging is requested, before onBspatchOK runs.
                mVersionCheck.saveVersion();
            }
            break;

            case loadState._Load_FullApk_:
            {
                mVersionCheck.saveVersion();

                showTitle(("下载完成,程序正在后台更新中..请稍后!"));
                showContent("程序完成更新后会自动退出游戏,请重新进入游戏以完成更新!");

                // The OK button's callback is onBspatchOK, which installs the APK at
                // mFullApkSavePath and quits.
                sysMessageBox.MessageBox("更新完成,点击确定后会自动退出游戏进行新版本安装,请勿取消版本安装过程以免再次重新下载!!", sysMessageBox.BoxStyle._Button_OK_, onBspatchOK, null);
            }
            break;
            
        }
    }


    void reload()
    {
        mLastFileSize = 0;
        mLastTime = 0;
        mAddSize = 0;

        showContent("[ff0000]更新失败..请检查网络情况.." + mReloadCount.ToString() + "秒后重试");
        mReloadCount--;

        if (mReloadCount <= 0)
        {
            // Re-requests the same URL and path that the failed state used; _Load_None_ has no
            // case here and retries nothing.
            switch (mLoadState)
            {
                case loadState._Load_File:
                    {
                        loadFile(loadState._Load_File, mUrl + mVersionCheck.mFileResourcesDictionoryName + mCurDownLoadFile.getFullPath(), mAddPath + "/" + mCurDownLoadFile.getFullPath());
                    }
                    break;
                case loadState._Load_FileList:
                    {
                        loadFile(loadState._Load_FileList, mFileCheck.mFileListUrl, mFileCheck.mFileListDownloadSavePath);
                    }
                    break;
                case loadState._Load_Patch_:
                    {
                        string url = mPatchUrl + mVersionCheck.getPatchName();
                        loadFile(loadState._Load_Patch_, url, mPatchSavePath);
                    }                                
                    break;

                case loadState._Load_FullApk_:
                    {
                        loadFile(loadState._Load_FullApk_, mFullApkUrl, mFullApkSavePath);
                    }
                    break;

                case loadState._Load_Version_:
                    {
                        loadFile(loadState._Load_Version_, mVersionCheck.mVersionUrl, mVersionCheck.mVersionDownloadSavePath);
                    }
                    break;

                case loadState._Load_FileVersion_:
                    {
                        loadFile(loadState._Load_FileVersion_, mVersionCheck.mFileVersionUrl, mVersionCheck.mFileVersionDownloadSavePath);
                    }
                    break;
            }
        }
        else
        {
            Invoke("reload", 1.0f);
        }
    }

    void onBspatchOK()
    {
        UnityDevice.installApk(mFullApkSavePath);
        Application.Quit();
    }


    bool isSizeEnough(long size)
    {
        // Space is checked only when the SD card is active; otherwise it always counts as enough.
        if (UnityDevice.isSDCardActive())
        {
            long free = UnityDevice.getSDCardFreeSize();
            if (free < size)
            {
                sysMessageBox.MessageBox("[ff0000]空间不足!!![ffffff]请释放出足够的存储空间!!", sysMessageBox.BoxStyle._Button_OK_, null, null);
                return false;
            }
        }
        return true;
    }

    void showTitle(string title)
    {
        if (mUI)
        {
            mUI.showTitle(title);
        }
    }

    void showContent(string content)
    {
        if (mUI)
        {
            mUI.showContent(content);
        }
    }

    void showProgress(float pro)
    {
        if (mUI)
        {
            mUI.setProgress(pro);
        }
    }

    void showOtherInfo(string text)
    {
        if (mUI)
        {
            mUI.showOther(text);
        }
    }


    void showUI()
    {
        if (mUI)
        {
            mUI.show();
        }
    }

    void endLoading()
    {
        // Removes any leftover patch or APK file before handing over to the UI.
        if (File.Exists(mPatchSavePath))
        {
            File.Delete(mPatchSavePath);
        }
        if (File.Exists(mFullApkSavePath))
        {
            File.Delete(mFullApkSavePath);
        }
        if (mUI)
        {
            mUI.endPatchLoading();
        }
        mIsStartLoad = false;
    }


        public string getInternetSpeed(int bytesecond)
    {
        if (bytesecond <= 0)
        {
            return "0KB/s";
        }
        // 2 << 19 is 1048576 and 2 << 9 is 1024. So 512000 bytes/s gives b = 0 and "500.00KB/s",
        // while 2097152 gives "2.00MB/s".
        int b = bytesecond / (2 << 19);
        if (b > 0)
        {

            return (bytesecond / (float)(2 << 19)).ToString("F2") + "MB/s";
        }
        else
        {
            return (bytesecond / (float)(2 << 9)).ToString("F2") + "KB/s";
        }
    }

    bool useBspatchSync()
    {
        return isUseBspatchSync;
    }
}
