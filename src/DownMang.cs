/*
 * MonoBehaviour whose Start coroutine fetches text from the URL in banBen and stores it in
 * PeiZhi.txt under Application.dataPath when that file is missing. It then fetches the URL again
 * into d. It compares the inspector-set arrays befor and now by name, queues into downName each
 * befor entry whose numeric values is lower than its match, and downloads every queued path to
 * persistentDataPath as name plus ".txt". The downloads run through the blocking downfile one
 * after another, inside a single frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;
using System.Net;




public class DownMang : MonoBehaviour {
    public string localTexturePath;

    private List<string> keys = new List<string>();

    private List<string> lv = new List<string>();

    private List<string> keys2 = new List<string>();


    private List<string> lv2 = new List<string>();

    public string banBen;
    public BanBen[] befor;

    //存储修改项目后的内容
    public BanBen[] now;



    GameManges mange;

    public string d;

    /// <summary>
    /// Shown by OnGUI as the text after "fps:".
    /// </summary>
    string fps;
    //存储需要下载的列表
    public List<BanBen> downName = new List<BanBen>();
    //主程序逻辑
    IEnumerator Start()
    {
        
        mange = this.GetComponent<GameManges>();


		Debug.Log(Application.dataPath);
		FileInfo f = new FileInfo (Application.dataPath + "//PeiZhi.txt");
		if (!f.Exists) {

			// Yielding the WWW suspends the coroutine until the request finishes, and the trimmed
			// body becomes the file content.
			WWW  wow=new WWW(banBen);

			yield return  wow;
			CreateFile (Application.dataPath, "PeiZhi.txt", wow.text.Trim());
		}










        //获取服务器资源配置文件
        WWW www = new WWW(banBen);
        // This request runs on every Start, whether or not the file above already existed.
        yield return www;
        d = www.text;


        ///////////////1.对内容和进行比较

        for (int j = 0; j < befor.Length; j++)
        {
            // Only the first now entry with the same name is compared, because of the break below.
            // A befor entry with no match is never queued.
            for (int k = 0; k < now.Length; k++)
            {
                if (befor[j].name.Equals(now[k].name))

                {
                    // Values are parsed as floats. For example, "1.0" against "1.2" is queued,
                    // while "1.2" against "1.2" is not; a non-numeric value throws and ends the
                    // coroutine.
                    if (float.Parse(befor[j].values) < float.Parse(now[k].values))
                    {
                        downName.Add(befor[j]);
                    }

                    break;


                }


            }




        }

        foreach (BanBen bb in downName)
        {
            // The bool result of each download is ignored, and each call blocks until its file is
            // fully written.
            downfile(bb.path, Application.persistentDataPath, bb.name + ".txt");
        }

        // Yielding a non-null value only waits one frame before the coroutine ends.
        yield return 1;





    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Appends when the file exists; Start calls it only after checking that PeiZhi.txt is missing.
    /// </summary>
    private void CreateFile(string path, string name, string info)
    {
        //文件流信息
        StreamWriter sw;
        byte[] startByte = System.Text.Encoding.Default.GetBytes(info);
        info = System.Text.Encoding.Default.GetString(startByte);
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则打开
            sw = t.AppendText();
        }
        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }
    private void CreateFile(string path, string name, byte[] info)
    {


        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则打开
            sw = t.AppendText();
        }
        //以行的形式写入信息
        sw.Write(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }



    void OnGUI()
    {
        // Drawn at a fixed screen rectangle, 500 pixels from the left and top.
        GUI.Label(new Rect(500, 500, 100, 100), "fps:" + fps);



    }

	private List<string> LoadFile(string path, string name)
    {
        //使用流的形式读取
        StreamReader sr = null;
        try
        {
            Debug.Log(path + "/" + name);
            sr = File.OpenText(path + "/" + name);
        }
        catch (System.Exception)
        {
            //路径与名称未找到文件则直接返回空
            return null;
        }
        string line;
        List<string> temp = new List<string>();
        while ((line = sr.ReadLine()) != null)
        {
            temp.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return temp;
    }
    //读取json文件，转换为字符串
    private string LoadFile(string path, string name, bool isShow)
    {
        //使用流的形式读取
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (System.Exception)
        {
            //路径与名称未找到文件则直接返回空
            return null;
        }
        string line;
        string temp = string.Empty;
        while ((line = sr.ReadLine()) != null)
        {
            temp += line;

        }
        sr.Close();
        sr.Dispose();
        return temp;

    }
    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    private void DeleteFile(string path, string name)
    {
        // File.Delete does not throw when the file is already absent.
        File.Delete(path + "//" + name);

    }

    /// <summary>
    /// 下载指定的文件;
    /// </summary>
    /// <returns></returns>
    public bool downfile(string url, string LocalPath)
    {
        // Any exception during the request or copy is swallowed and reported as false.
        try
        {


            System.Uri httpUrl = new System.Uri(url);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(httpUrl);
            webRequest.Method = "GET";
            webRequest.ContentType = "application/x-www-form-urlencoded";

            // GetResponse is synchronous and holds the calling thread until the server answers.
            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();

            //获取数据流
            Stream stream = webResponse.GetResponseStream();
            // Create truncates any existing file before writing.
            FileStream fileStream = new FileStream(LocalPath, FileMode.Create, FileAccess.ReadWrite);

            //每次读取的数据还和总长度

            long FileLength = webResponse.ContentLength;
            // Running count of bytes written so far, used both for the loop bound and for the
            // percentage.
            long startIndex = 0;

            decimal mmm = new decimal(0);

            // A response without a ContentLength reports -1, so the loop reads until the stream ends.
            while (FileLength < 0 || startIndex < FileLength)
            {


                // Up to 1024 bytes are read per pass; a read of zero means the stream ended, which
                // also ends downloads with unknown length.
                byte[] b = new byte[1024];
                int read = stream.Read(b, 0, b.Length);
                if (read <= 0)
                {
                    break;
                }
                startIndex = startIndex + (long)read;

                fileStream.Write(b, 0, read);


                //进度数据延时记入

                if (startIndex % 1024 == 0)
                {


                    // Percentage rounded to four places, refreshed only when the byte count is a
                    // multiple of 1024; for example, 2048 of 4096 bytes gives 50.
                    mmm = System.Math.Round(System.Convert.ToDecimal(System.Convert.ToDouble(startIndex) / System.Convert.ToDouble(FileLength) * 100),4);

                }
                else
                {

                }

            }



            stream.Close();
            webResponse.Close();
            fileStream.Close();
            return true;
        }
        catch
        {
            return false;
        }

    }




	/// <summary>
	/// The file path is LocalPath and name joined by "/".
	/// </summary>
	public bool downfile(string url, string LocalPath,string name)
	{
		return downfile (url,LocalPath+"/"+name);
	}


}
