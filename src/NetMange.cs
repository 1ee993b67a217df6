/*
 * Sends messages and converts text to and from gzip bytes. Send serializes an EEJson and passes it
 * to nano, which the constructor leaves unset, so it must be assigned before the first Send.
 * ZipString and UnzipString reverse each other using SharpZipLib with UTF-8 encoding.
 */
using System.IO;
using UnityEngine;

public class NetMange {

	public Nano nano;

	public NetMange(){

	}

	public void Allot(string jsonStr){

		if (jsonStr.Length > 0) {

		}

	}

	public void Send(EEJson json){

		nano.send(json.ToJson());

	}





	public static byte[] ZipString(string sBuffer)  {
		MemoryStream ms = null;
		ICSharpCode.SharpZipLib.GZip.GZipOutputStream gZipStream = null;
		try
		{
			ms = new MemoryStream();
			int length = sBuffer.Length;
			gZipStream = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(ms);
			byte[] data = System.Text.Encoding.UTF8.GetBytes(sBuffer);
			gZipStream.Write(data, 0, data.Length);
			// Closing the gzip stream writes its final block and trailer; reading ms before this
			// gives incomplete output.
			gZipStream.Close();
			byte[] buffer = ms.ToArray();
			ms.Close();
			return buffer;
		}
		finally
		{
			if (gZipStream != null)
				gZipStream.Dispose();
			if (ms != null)
				ms.Dispose();
		}
	}


	public static string UnzipString(byte[] compbytes)
	{
		string szStr;
		MemoryStream ms = null;
		MemoryStream bytes = new MemoryStream();
		ICSharpCode.SharpZipLib.GZip.GZipInputStream gZipStream = null;

		try
		{
			ms = new MemoryStream(compbytes);
			using (BinaryReader UnzReader = new BinaryReader(ms, System.Text.Encoding.UTF8))
			{
				gZipStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(ms);
				byte[] bytBuffer = new byte[1024];
				int i = 0;
				// Copies decompressed data in 1024-byte chunks until Read returns 0, so output of
				// any length builds up in bytes.
				while ((i = gZipStream.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
				{
					bytes.Write(bytBuffer, 0, i);
				}
				gZipStream.Close();
				ms.Close();
				// Decoding after all chunks are joined keeps a multi-byte UTF-8 character split
				// across chunks intact.
				szStr = System.Text.Encoding.UTF8.GetString(bytes.ToArray());
				Debug.Log(szStr);
				UnzReader.Close();
			}
		}
		finally
		{
			if (gZipStream != null)
				gZipStream.Dispose();
			if (ms != null)
				ms.Dispose();
		}
		return szStr;
	}



}
