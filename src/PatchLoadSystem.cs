/*
 * Checks for a client update at start-up and installs it on Android. GamePatchLoadSystem downloads
 * the server's version file, compares its version with the installed apk's, and then downloads
 * either a binary patch to merge with the current apk or a full apk, then installs it and quits.
 * WebClient callbacks only record progress and set flags; Update reads those flags each frame and
 * runs loadDone or loadError, which move a small state machine from version to patch or full apk.
 * Failed downloads are retried after a five-second countdown, and a 404 on the patch falls back to
 * the full apk. FileCheck compares a local file list with a downloaded one and hands out, one at a
 * time, the files whose version differs.
 */
using System.IO;
using System.Xml;
using System.Net;
using System.ComponentModel;
using System.Collections.Generic;
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// One entry of a file list: its directory, its name, its version number and its size.
/// </summary>
public class sFileInfo
{
    public int ver;
    public string path;
    public string name;
    public int size;
    public string getFullPath()
    {
        return path + name;
    }
}
/// <summary>
/// Works in a fixed order: init reads the local list, next lazily builds the download list on first
/// use, then returns one file per call and returns null once the list is exhausted, at which point
/// it commits the downloaded list as the new local list.
/// </summary>
public class FileCheck
{
    private int mFileListVer;

    public string mFileListUrl;
    public string mFileListClientSavePath;
    public string mFileListDownloadSavePath;
    public string mFileListProcessSavePath;

    /// <summary>
    /// Local list entries keyed by path plus name; a path repeated in the local list makes Add
    /// throw during init.
    /// </summary>
    Dictionary<string, sFileInfo> mCurFilesInfo = new Dictionary<string, sFileInfo>();
    List<sFileInfo> mDownLoadList = new List<sFileInfo>();
    private int mFileCount;
    private int mFileProcessIndex;

    private bool isInitFileList;//是否已经加载本地记录清单

    public int mTotalDownloadSize;
    public int mCurDownloadSize;

    public FileCheck(string fileUrl, VersionCheck vc)
    {
        // The remote list URL is built as the base URL, then the version check's resource folder
        // name, then FileList.xml.
        mFileListUrl = fileUrl + vc.mFileResourcesDictionoryName + "FileList.xml";

        string saveUrl;

        // Files go on the SD card when it is active, otherwise in the app's persistent data
        // folder, under a WXQY subfolder created if absent.
        if (UnityDevice.isSDCardActive())
        {
            saveUrl = UnityDevice.getSDCardPath();
        }
        else
        {
            saveUrl = Application.persistentDataPath;
        }

        if (!System.IO.Directory.Exists(saveUrl + "/WXQY"))
        {
            System.IO.Directory.CreateDirectory(saveUrl + "/WXQY");
        }
        mFileListProcessSavePath = saveUrl + "/WXQY/c";
        mFileListDownloadSavePath = saveUrl + "/WXQY/file_save.xml";
        mFileListClientSavePath = saveUrl + "/WXQY/fileList.xml";

        mFileListVer = 0;

        mFileProcessIndex = 0;

        mTotalDownloadSize = 0;
        mCurDownloadSize = 0;
    }

    public void init()
    {
        mFileProcessIndex = 0;
        mTotalDownloadSize = 0;
        mCurDownloadSize = 0;
        isInitFileList = false;

        FileInfo fi = new FileInfo(mFileListProcessSavePath);
        if (fi.Exists)
        {
            mFileProcessIndex = 0;
        }

        fi = new FileInfo(mFileListClientSavePath);
        if (fi.Exists)
        {
            XmlTextReader xtr = new XmlTextReader(mFileListClientSavePath);
            xtr.XmlResolver = null;

            // Reads every dir element's path and then the file elements that follow it, using
            // XmlTextReader; any missing or non-numeric ver or size attribute makes int.Parse
            // throw.
            if (xtr.ReadToFollowing("dir"))
            {
                do
                {
                    string path = xtr.GetAttribute("path");
                    if (xtr.ReadToFollowing("file"))
                    {
                        do
                        {
                            string fName = xtr.GetAttribute("name");
                            int fVer = int.Parse(xtr.GetAttribute("ver"));
                            int fSize = int.Parse(xtr.GetAttribute("size"));

                            sFileInfo sfi = new sFileInfo();

                            sfi.path = path;
                            sfi.name = fName;
                            sfi.size = fSize;
                            sfi.ver = fVer;

                            // The key is the path and name joined with no separator, matching how
                            // getLoadList builds its lookup key.
                            mCurFilesInfo.Add(sfi.getFullPath(), sfi);
                        }
                        while (xtr.ReadToNextSibling("file"));
                    }
                }
                while (xtr.ReadToNextSibling("dir"));
            }
            xtr.Close();
        }
    }

    /// <summary>
    /// Reads the downloaded list, which must already exist on disk, and keeps only files that are
    /// new or whose version differs from the local entry. Example: local a.txt at version 3 and
    /// downloaded a.txt at version 4 adds it; version 3 on both skips it.
    /// </summary>
    public List<sFileInfo> getLoadList()
    {
        int curIndex = 0;
        mDownLoadList.Clear();

        XmlTextReader xtr = new XmlTextReader(mFileListDownloadSavePath);
        xtr.XmlResolver = null;

        if (xtr.ReadToFollowing("dir"))
        {
            do
            {
                string path = xtr.GetAttribute("path");
                if (xtr.ReadToFollowing("file"))
                {
                    do
                    {
                        string fName = xtr.GetAttribute("name");
                        int fVer = int.Parse(xtr.GetAttribute("ver"));
                        int fSize = int.Parse(xtr.GetAttribute("size"));

                        string ffp = path + fName;

                        if (mCurFilesInfo.ContainsKey(ffp))
                        {
                            if (mCurFilesInfo[ffp].ver == fVer)
                            {
                                continue;
                            }
                        }

                        sFileInfo sfi = new sFileInfo();

                        sfi.path = path;
                        sfi.name = fName;
                        sfi.size = fSize;
                        sfi.ver = fVer;

                        mDownLoadList.Add(sfi);
                        // The total counts every file to fetch; mCurDownloadSize counts only those
                        // before the resume index, which init sets to zero.
                        mTotalDownloadSize += fSize;
                        if (curIndex < mFileProcessIndex)
                        {
                            mCurDownloadSize += fSize;
                        }
                        curIndex++;
                    }
                    while (xtr.ReadToNextSibling("file"));
                }
            }
            while (xtr.ReadToNextSibling("dir"));
        }
        xtr.Close();
        mFileCount = mDownLoadList.Count;

        return mDownLoadList;
    }

    /// <summary>
    /// The first call builds the list; each later call advances the index. After the last file, one
    /// more call returns null, deletes the progress file and copies the downloaded list over the
    /// local one.
    /// </summary>
    public sFileInfo next()
    {
        sFileInfo fi = null;
        if (!isInitFileList)
        {
            getLoadList();

            isInitFileList = true;
        }
        if (mFileProcessIndex < mDownLoadList.Count)
        {
            fi = mDownLoadList[mFileProcessIndex];
            mFileProcessIndex++;
            saveProcess();
        }
        else
        {
            deleteSaveProcess();
            saveFile();
        }
        return fi;
    }

    public void saveProcess()
    {
    }

    public void deleteSaveProcess()
    {
        if (File.Exists(mFileListProcessSavePath))
        {
            File.Delete(mFileListProcessSavePath);
        }

    }

    public void saveFile()
    {
        if (File.Exists(mFileListDownloadSavePath))
        {
            // Overwrites the local list, so the next init compares against the versions just
            // fetched.
            File.Copy(mFileListDownloadSavePath, mFileListClientSavePath, true);
        }
    }

    public int getTotalCount()
    {
        return mFileCount;
    }

    public int getProcess()
    {
        return mFileProcessIndex;
    }
}
/// <summary>
/// Runs the update check on this object; mUrl must be set before Start, since the version, patch
/// and full apk URLs are derived from it there.
/// </summary>
public class GamePatchLoadSystem : MonoBehaviour
{
    public static string sVersion;
    string mVersion;

    WebClient webClient;
    public string mUrl;
    string mVersionUrl;
    string mPatchUrl;
    string mApkUrl;
    public GamePatchLoadUI mUI;
    string mAddPath;

    bool startLoad;

    string mVerSavePath;
    string mPatchSavePath;
    string mFullApkSavePath;

    bool mNeedReLoadFile;

    int mApkFileSize;

    /// <summary>
    /// Which download is in flight; loadDone, loadError and reload all branch on it.
    /// </summary>
    enum loadState
    {
        _Load_None_,
        _Load_Version_,
        _Load_Patch_,
        _Load_FullApk_,
    };
    loadState mLoadState;

    string mTempPatchUrl;

    private float mProgress;
    int mLastFileSize;
    int mCurFileSize;

    float mLastTime;

    string mProceStr;

    /// <summary>
    /// Set once a download starts so Update keeps refreshing the progress display; loadError clears
    /// it.
    /// </summary>
    private bool mIsBeginLoader = false;

    private bool mIsLoadDone = false;

    private bool mIsLoadError = false;

    private int mErrorHashCode;

    private int mReloadCount;

    void Start()
    {
        startLoad = false;
        mIsLoadDone = false;
        mIsLoadError = false;

        mProgress = 0.0f;
        mLastFileSize = 0;
        mCurFileSize = 0;

        mLastTime = 0f;

        mNeedReLoadFile = false;

        mVersionUrl = mUrl + "Ver.xml";
        mPatchUrl = mUrl + "Patch/";
        mApkUrl = mUrl + "Full/install.apk";

        if (UnityDevice.isSDCardActive())
        {
            mAddPath = UnityDevice.getProjectSdDir();
        }
        else
        {
            mAddPath = Application.persistentDataPath;
        }

        mVersion = UnityDevice.getApkVersion();

        webClient = new WebClient();
        // Both handlers are attached here and again on every client created later, because a new
        // WebClient starts with no handlers.
        webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
        webClient.DownloadFileCompleted += webClient_DownloadCompleted;

        // Exposes the installed apk version to other code through the static field.
        sVersion = mVersion;

        if (mUI != null)
        {
            mUI.showVersion(mVersion);
        }
        mVerSavePath = mAddPath + "/ver.xml";

        mPatchSavePath = mAddPath + "/patch.patch";

        mFullApkSavePath = mAddPath + "/install.apk";
        // Starts the version check half a second later.
        Invoke("init", 0.5f);
    }

    void OnDisable()
    {
        if (webClient != null)
        {
            webClient.Dispose();
            webClient = null;
        }
    }

    private void init()
    {
        loadExistVersion();
    }


    private bool loadExistVersion()
    {
        mErrorHashCode = 0;

        // Requires mUI, which is dereferenced here without a null check.
        mUI.show();//显示”正在更新”
        // A busy client is cancelled and replaced; the cancelled download's completion returns
        // early because e.Cancelled is set, so it does not trip the done or error flags.
        if (webClient.IsBusy)
        {
            webClient.CancelAsync();
            webClient = new WebClient();
            webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted += webClient_DownloadCompleted;
        }
        //当前下载状态
        mLoadState = loadState._Load_None_;

        mLoadState = loadState._Load_Version_;

        Debug.Log("开始下载Version : " + mVersionUrl);

        // The downloaded file is saved as ver.xml; loadDone parses it when the completion flag is
        // seen.
        webClient.DownloadFileAsync(new System.Uri(mVersionUrl), mVerSavePath);
        startLoading();
        return true;
    }

    /// <summary>
    /// Starts a patch or apk download into savePath, replacing a busy client with a fresh one that
    /// has the handlers attached.
    /// </summary>
    private void webClient_DownloadFile(string url, string savePath)
    {
        mErrorHashCode = 0;

        if (webClient == null)
        {
            webClient = new WebClient();
        }
        if (webClient.IsBusy)
        {
            webClient.CancelAsync();
            webClient = new WebClient();
            webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted += webClient_DownloadCompleted;
        }

        if (mUI)
        {
            mUI.showText("开始下载");
        }

        Debug.Log("开始下载" + url);
        webClient.DownloadFileAsync(new System.Uri(url), savePath);
    }


    /// <summary>
    /// Records progress for Update to display: a KB status string, bytes received so far for the
    /// speed calculation, and a 0 to 1 fraction, so 45 percent gives 0.45.
    /// </summary>
    void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        mProceStr = string.Format("正在下载文件，完成进度 {0}K/{1}K", e.BytesReceived / 1024L, e.TotalBytesToReceive / 1024L);
        mCurFileSize = (int)e.BytesReceived;
        mProgress = e.ProgressPercentage / 100.0f;
    }
    //文件下载完成
    void webClient_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // Cancelled downloads come from deliberately replacing a busy client, so they set no flag.
        if (e.Cancelled)
        {
            return;
        }
        if (e.Error != null)
        {
            mIsLoadError = true;
            // A 404 is detected by searching the error message text; loadError uses that code to
            // switch from patch to full apk.
            if (e.Error.Message.Contains("404") == true)
            {
                mErrorHashCode = 404;
            }
            else
            {
                mErrorHashCode = 0;
            }

            Debug.Log(e.Error);
        }
        else
        {
            mProceStr = "下载完成...";
            Debug.Log("下载完成...");
            mIsLoadDone = true;
        }
    }

    private void onBspatchOK()
    {

        // Used both for a finished full download and, by name, as the callback after the patch
        // merge; the apk at mFullApkSavePath is installed and the app quits.
        UnityDevice.installApk(mFullApkSavePath);

        Application.Quit();



    }

    /// <summary>
    /// Called once a second during the retry countdown. Update sets the count to 5, so the messages
    /// show 5, 4, 3, 2 and 1, and the call after the one that shows 1 takes the count to 0 and
    /// restarts the current state's download, about five seconds after the failure.
    /// </summary>
    private void reload()
    {
        mProgress = 0.0f;
        mLastFileSize = 0;
        mCurFileSize = 0;

        mLastTime = 0.0f;

        if (mUI)
        {
            mUI.showText("更新失败..请检查网络情况.." + mReloadCount.ToString() + "秒后重试", Color.red);
        }
        // The count is shown before decrementing, so the message matches the seconds still to
        // wait.
        mReloadCount--;

        if (mReloadCount <= 0)
        {
            switch (mLoadState)
            {
                case loadState._Load_Patch_:
                    {
                        mLoadState = loadState._Load_Patch_;
                        webClient_DownloadFile(mTempPatchUrl, mPatchSavePath);
                        break;
                    }
                case loadState._Load_FullApk_:
                    {
                        mLoadState = loadState._Load_FullApk_;
                        webClient_DownloadFile(mApkUrl, mFullApkSavePath);
                        break;
                    }

                case loadState._Load_Version_:
                    {
                        mLoadState = loadState._Load_Version_;

                        webClient.DownloadFileAsync(new System.Uri(mVersionUrl), mVerSavePath);
                        break;
                    }

                default:
                    break;
            }
        }
        else
        {
            Invoke("reload", 1.0f);
        }
    }
    private void startLoading()
    {
        if (mUI)
        {
            mUI.showText("检查更新中...");
            mUI.setProgress(0f);
            mUI.setInternetSpeed(0);
        }

        mIsBeginLoader = true;
    }

    /// <summary>
    /// Speed is measured over windows of at least one second of frame time: for example, 600000 new
    /// bytes over 1.02 seconds gives 588235 bytes per second, which shows as 574.45KB/s.
    /// </summary>
    private void updateProgress()
    {
        if (mUI)
        {
            mUI.setFileView(mProceStr);
            mUI.setProgress(mProgress);
            if (mLastTime < 1f)
            {
                mLastTime += Time.deltaTime;
            }
            else
            {
                // Uses the byte count from the progress callback; the difference is taken against
                // the previous window's end, which reload resets to zero.
                int speed = (int)((mCurFileSize - mLastFileSize) / mLastTime);

                mLastFileSize = mCurFileSize;
                mUI.setInternetSpeed(speed);
                mLastTime = 0f;
            }
        }
    }

    void Update()
    {
        // Every ninth frame the free memory value is shifted right by 20 bits for the MB label.
        if(mUI && Time.frameCount % 9 == 0)
        {
            long memory = UnityDevice.getSystemFreeMenmory();
            mUI.showFreeMenmory("当前缓存:" + (memory >> 20) + "MB", Color.yellow);
        }
        if (mIsBeginLoader)
        {
            updateProgress();
        }

        // One-shot flag set by loadError; it is cleared here so the countdown is started only once
        // per failure.
        if (mNeedReLoadFile)
        {
            mReloadCount = 5;
            if (mUI)
            {
                mUI.showText("更新失败..请检查网络情况.." + mReloadCount.ToString() + "秒后重试", Color.red);
            }
            Invoke("reload", 1.0f);
            mNeedReLoadFile = false;
        }

        // Completion and error flags are handled here on the main loop and cleared after use, so
        // each callback is acted on once.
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
    }

    private void loadError()
    {
        mIsBeginLoader = false;
        if (mUI)
        {
            // Clears the speed line, since the failed download no longer has a rate.
            mUI.setFileView(string.Empty);
            mUI.setInternetSpeed(string.Empty);
        }

        switch (mLoadState)
        {
            case loadState._Load_Patch_:
                {
                    // A 404 on the patch means no patch exists from this version to the new one,
                    // so the full apk is downloaded instead; other errors are retried.
                    if (mErrorHashCode == 404)
                    {
                        Debug.Log("下载404错误 ");

                        if (mUI)
                        {
                            mUI.showText("当前版本过低,执行整包更新策略.......");
                        }

                        mLoadState = loadState._Load_FullApk_;
                        webClient_DownloadFile(mApkUrl, mFullApkSavePath);
                    }
                    else
                    {
                        mNeedReLoadFile = true;
                    }

                    break;
                }
            case loadState._Load_FullApk_:
                {
                    mNeedReLoadFile = true;

                    break;
                }
            case loadState._Load_Version_:
                {
                    mNeedReLoadFile = true;

                    break;
                }
        }
    }

    private void loadDone()
    {
        switch (mLoadState)
        {
            case loadState._Load_Patch_:
                {
                    // Hands the merge to the device layer with this object's name and the method
                    // name onBspatchOK, plus the installed apk path, the output apk path and the
                    // downloaded patch.
                    UnityDevice.bspatchSync(base.name, "onBspatchOK",
                                                  UnityDevice.getApkPath(),
                                                  mFullApkSavePath,
                                                  mPatchSavePath);
                    if (mUI)
                    {
                        mUI.showText("正在处理合并客户端...(请确保手机储存至少有200M以上的空间)", Color.yellow);
                    }
                    break;
                }
            case loadState._Load_FullApk_:
                {
                    onBspatchOK();
                    break;
                }
            case loadState._Load_Version_:
                {
                    //解析更新
                    FileInfo fi = new FileInfo(mVerSavePath);
                    if (fi.Exists)
                    {
                        XmlTextReader xtr = new XmlTextReader(mVerSavePath);
                        xtr.XmlResolver = null;

                        // If ver.xml or its Version element is missing, nothing further happens
                        // here; a missing or non-numeric ApkSize makes int.Parse throw.
                        if (xtr.ReadToFollowing("Version"))
                        {
                            string v = xtr.GetAttribute("Ver");
                            mApkFileSize = int.Parse(xtr.GetAttribute("ApkSize"));
                            xtr.Close();

                            // The update is needed whenever the server's Ver string differs from
                            // the installed version string in any way, not only when it is
                            // greater.
                            if (!v.Equals(mVersion))
                            {
                                long mfreeMenmory = UnityDevice.getSystemFreeMenmory();

                                // Low free memory sends the client to the full apk download
                                // instead of a patch merge; with an SD card active, that card must
                                // have at least ApkSize bytes free or the update stops here until
                                // the next launch.
                                if (mfreeMenmory < 262144000)//如果内存不足
                                {
                                    mUI.showText(" 缓存不足,转为整包更新策略!当前缓存:" + (mfreeMenmory >> 10) + "KB", Color.yellow);
                                    if (UnityDevice.isSDCardActive())//如果SD卡可用
                                    {
                                        long sdFree = UnityDevice.getSDCardFreeSize();
                                        if (sdFree < mApkFileSize)
                                        {
                                            mUI.showText("空间不足,处理合并客户端至少需要SD卡有" + (mApkFileSize >> 20).ToString() + "M以上的空间.清理空间后更新将在下次启动游戏时候完成!", Color.red);
                                            return;
                                        }
                                    }
                                    mLoadState = loadState._Load_FullApk_;
                                    webClient_DownloadFile(mApkUrl, mFullApkSavePath);
                                }
                                else
                                {
                                    if (UnityDevice.isSDCardActive())//如果SD卡可用
                                    {
                                        long sdFree = UnityDevice.getSDCardFreeSize();
                                        // The patch route needs 200 << 20 bytes free on an active
                                        // SD card, matching the 200M in the message.
                                        if (sdFree < (200 << 20))
                                        {
                                            mUI.showText("空间不足,处理合并客户端至少需要SD卡有200M以上的空间.清理空间后更新将在下次启动游戏时候完成!", Color.red);
                                            return;
                                        }
                                    }

                                    mLoadState = loadState._Load_Patch_;
                                    // The patch name joins the installed and server versions, so
                                    // 1.0.3 moving to 1.0.5 fetches Patch/1.0.3-1.0.5.patch.
                                    mTempPatchUrl = mPatchUrl + mVersion + "-" + v + ".patch";

                                    //下载差异包
                                    webClient_DownloadFile(mTempPatchUrl, mPatchSavePath);
                                }
                            }
                            else
                            {
                                // When already up to date, leftover patch and apk files from
                                // earlier updates are deleted before handing over to login.
                                if (File.Exists(mPatchSavePath))
                                {
                                    File.Delete(mPatchSavePath);
                                }
                                if (File.Exists(mFullApkSavePath))
                                {
                                    File.Delete(mFullApkSavePath);
                                }

                                //结束
                                if (mUI)
                                {
                                    mUI.endPatchLoading();
                                }
                                // The client is disposed only after the update finished, so no
                                // further callbacks reach this object.
                                if (webClient != null)
                                {
                                    webClient.Dispose();
                                    webClient = null;
                                }
                            }
                        }
                    }
                    break;
                }
            default:
                break;
        }
    }
}
