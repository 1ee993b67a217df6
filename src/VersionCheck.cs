/*
 * Keeps the local app version (major.minor) and resource file version, and compares them with
 * copies downloaded from the server. The constructor sets the URLs and the local paths of both XML
 * files under a WXQY folder. init then reads the local values and completes the file-version URL,
 * so it must run before the checks or getPatchName. Each check reads the ver attribute of the
 * first version element in the downloaded XML, and saveVersion or saveFileVersion accepts it by
 * copying that file over the local one.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class VersionCheck
{
    string mVersion = "1.0";
    int mFileVersion;

    public string mFileResourcesDictionoryName;

    public string mVersionUrl;
    public string mFileVersionUrl;

    public string mVersionDownloadSavePath;
    public string mVersionClientSavePath;

    public string mFileVersionClientSavePath;
    public string mFileVersionDownloadSavePath;

    public string mFullApkUrl;

    public int mVerMajor;
    public int mVerMinor;
    public string mFullApkSavePath;
    string mNeedPatchName;

    public VersionCheck(string verUrl)
    {
        // mFileVersionUrl holds only the base here; init appends the resource folder and FVer.xml.
        mVersionUrl = verUrl +"Ver.xml";
        mFileVersionUrl = verUrl;

        string path;
        if (UnityDevice.isSDCardActive())
        {
            path = UnityDevice.getSDCardPath();
        }
        else
        {
            path = Application.persistentDataPath;
        }

        if (!Directory.Exists(path + "/WXQY"))
        {
            Directory.CreateDirectory(path + "/WXQY");
        }

        mVersionDownloadSavePath = path + "/WXQY/ver_save.xml";
        mVersionClientSavePath = path + "/WXQY/ver.xml";
        
        mFileVersionDownloadSavePath = path + "/WXQY/fver_save.xml";
        mFileVersionClientSavePath = path + "/WXQY/fver.xml";
    }

    public void init()
    {
        // The APK's own version comes first. ver.xml is read only when that version is null or
        // empty, and "1.0" is used when the file is missing.
        mVersion = UnityDevice.getApkVersion();

        if (string.IsNullOrEmpty(mVersion))
        {
            FileInfo fi = new FileInfo(mVersionClientSavePath);
            if (fi.Exists)
            { //是否存在客户端版本文件
                XmlTextReader xmlReader = new XmlTextReader(mVersionClientSavePath);
                xmlReader.XmlResolver = null;
                if (xmlReader.ReadToFollowing("version"))
                {   //寻找第一个节点为version的
                    mVersion = xmlReader.GetAttribute("ver");  // 获得他的ver属性
                }
                xmlReader.Close();
            }
            else
            {
                mVersion = "1.0";
            }
        }
        // mVersion needs at least two dot-separated integers. "1.2.5" gives major 1 and minor 2;
        // the extra part is kept only in mVersion and the patch name.
        string[] list = mVersion.Split('.');
        mVerMajor = int.Parse(list[0]);
        mVerMinor = int.Parse(list[1]);


        FileInfo fi2 = new FileInfo(mFileVersionClientSavePath);
        if (fi2.Exists)
        {
            //是否存在客户端文件
            XmlTextReader xmlReader2 = new XmlTextReader(mFileVersionClientSavePath);
            xmlReader2.XmlResolver = null;
            if (xmlReader2.ReadToFollowing("version"))
            {   //寻找第一个节点为version的
                mFileVersion = int.Parse(xmlReader2.GetAttribute("ver"));  // 获得他的ver属性
            }
            xmlReader2.Close();
        }
        else
        {
            // With no local fver.xml the file version is 0, so any other server value counts as
            // changed.
            mFileVersion = 0;
        }

        // For example, version 1.2 gives "Resource_1_2/" and a file-version URL ending in
        // "Resource_1_2/FVer.xml".
        mFileResourcesDictionoryName = "Resource_" + mVerMajor.ToString() + "_" + mVerMinor.ToString() + "/";
        mFileVersionUrl = mFileVersionUrl + mFileResourcesDictionoryName + "FVer.xml";
    }

    public bool checkVersion()
    {        
        FileInfo fi = new FileInfo(mVersionDownloadSavePath);
        if (fi.Exists)
        { 
            XmlTextReader xmlReader = new XmlTextReader(mVersionDownloadSavePath);
            xmlReader.XmlResolver = null;
            if (xmlReader.ReadToFollowing("version"))
            {   //寻找第一个节点为version的
                string verText = xmlReader.GetAttribute("ver");  // 获得他的ver属性

                string[] list = verText.Split('.');
                int major = int.Parse(list[0]);
                int mior = int.Parse(list[1]);

                // Parts are compared as integers, so local 1.9 against server 1.10 is an update.
                // The patch name is then the local string, a dash and the server string, as in
                // "1.9-1.10.patch".
                if (mVerMajor < major || (mVerMajor == major && mVerMinor < mior))
                {
                    string fullApk = xmlReader.GetAttribute("apk");                    
                    mFullApkUrl = fullApk;

                    mNeedPatchName = mVersion + "-" + verText + ".patch";

                    return true;
                }
            }
            
            xmlReader.Close();
        }
        
        return false;
    }

    public bool checkFile()
    {
        FileInfo fi = new FileInfo(mFileVersionDownloadSavePath);
        if (fi.Exists)
        {
            XmlTextReader xmlReader = new XmlTextReader(mFileVersionDownloadSavePath);
            xmlReader.XmlResolver = null;
            if (xmlReader.ReadToFollowing("version"))
            {   //寻找第一个节点为version的
                int fileVer = int.Parse(xmlReader.GetAttribute("ver"));  // 获得他的ver属性

                // Any difference counts, so a lower server file version also triggers a download.
                if (fileVer != mFileVersion)
                {
                    return true;
                }
            }

            xmlReader.Close();
        }

        return false;
    }

    public void saveVersion()
    {
        if (File.Exists(mVersionDownloadSavePath))
        {
            // Overwrites the local copy so later checks compare against the accepted version;
            // ver.xml is read back only when getApkVersion returns nothing.
            File.Copy(mVersionDownloadSavePath, mVersionClientSavePath, true);
        }
    }

    public void saveFileVersion()
    {
        if (File.Exists(mFileVersionDownloadSavePath))
        {
            File.Copy(mFileVersionDownloadSavePath, mFileVersionClientSavePath, true);
        }
    }

    public string getVersionShow()
    {
        return mVersion;
    }
    public string getPatchName()
    {
        return mNeedPatchName;
    }
}
