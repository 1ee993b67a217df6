/*
 * Keeps a numeric counter in now.txt under Application.persistentDataPath. SaveNew raises it by
 * one and GetHao returns it, and both first create the file holding "1" if it is absent. Reading
 * goes through LoadFile, which returns every line. Writing goes through CreateFile, which appends
 * a line, so SaveNew deletes the file before writing the new value.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class ChangeHao
{
	public ChangeHao ()
	{
	}
	//保存版本号
	public static void SaveNew()
	{
		FileInfo f = new FileInfo(Application.persistentDataPath + "//now.txt");
		if (!f.Exists) {
			CreateFile(Application.persistentDataPath, "now.txt", "1");
		}
		// Only the first line is used. For example, a file holding "1" becomes "2" after one call;
		// int.Parse throws if that line is not an integer.
		List<string>info=LoadFile(Application.persistentDataPath, "now.txt");
		int num=int.Parse(info[0]);
		num++;
		// Without this delete, CreateFile would append the new value after the old one and info[0]
		// would keep returning the old number.
		File.Delete(Application.persistentDataPath+"/now.txt");
		CreateFile(Application.persistentDataPath, "now.txt", num.ToString());


	}
  //得到版本
	public  static string GetHao()
	{
		FileInfo f = new FileInfo(Application.persistentDataPath + "//now.txt");
		if (!f.Exists) {
			CreateFile(Application.persistentDataPath, "now.txt", "1");
		}
		// The value comes back as the raw first line, without being parsed, so a first-time call
		// returns "1".
		List<string>info=LoadFile(Application.persistentDataPath, "now.txt");
		return info[0];
	}



	/// <summary>
	/// Returns null when File.OpenText throws for any reason; otherwise it returns all lines
	/// without their terminators.
	/// </summary>
	public static List<string> LoadFile(string path, string name)
	{
		//使用流的形式读取
		StreamReader sr = null;
		try{
			Debug.Log(path + "/" + name);
			sr = File.OpenText(path +"/"+ name);
		}catch(System.Exception)
		{
			//路径与名称未找到文件则直接返回空
			return null;
		}
		string line;
		List<string> temp=new List<string>();
		while ((line = sr.ReadLine()) != null)
		{      
			temp.Add(line);
		}
		sr.Close();
		sr.Dispose();
		return temp;
	}




	private static void CreateFile( string path, string name, string info)
	{
		//文件流信息
		StreamWriter sw;
		byte[] startByte = System.Text.Encoding.Default.GetBytes(info);
		info = System.Text.Encoding.Default.GetString(startByte);
		FileInfo t = new FileInfo(path +"//"+ name);
		// An existing file is appended to rather than overwritten, so callers that want a single
		// value must delete first.
		if(!t.Exists)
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




	private static void DeleteFile(string path, string name)
	{
		File.Delete(path +"//"+ name);
		
	}



}
