/*
 * Holds one asset bundle. The bundle is loaded either at once from a file path or by a coroutine
 * that reads the file's bytes and builds the bundle from memory. Load then fetches named objects
 * from it.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AttachResource {

	private AssetBundle bundle;

	public delegate void delegateForLoadBundleOk(AssetBundle bun);

	public bool InitResStream(string fileName){
		if(!File.Exists(fileName)){
			return false;
		}
		bundle = AssetBundle.CreateFromFile(fileName);
		return bundle != null;
	}

	public IEnumerator LoadBundle(string fileName, delegateForLoadBundleOk okCall){
		if(File.Exists(fileName)){
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(fs);
			byte[] bim = br.ReadBytes((int)fs.Length);
			br.Close();
			AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(bim);
			// Yielding the create request suspends the coroutine until the bundle is built.
			yield return acr;
			bundle = acr.assetBundle;
		}
		// The callback runs even when the file is missing, and then receives the bundle held
		// before, possibly null.
		if(okCall != null){
			okCall(bundle);
		}
	}

	public void clearBundle(){
		if(bundle){
			// Unload(false) keeps objects already loaded from the bundle alive, while unload below
			// passes true and destroys them as well.
			bundle.Unload(false);
		}
	}

	public void unload(){
		if(bundle){
			bundle.Unload(true);
		}
	}

	public Object Load(string name){
		if(bundle){
			return bundle.Load(name);
		}
		return null;
	}
}
