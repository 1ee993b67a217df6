using UnityEngine;

public class EmptyLoding : MonoBehaviour {
	//目标场景
	public static string toScene = string.Empty;
	// Use this for initialization
	void Start () {
		//跳转场景
		if(toScene!=null && toScene.Length>0)
		{
			Application.LoadLevel(toScene);
			// Cleared after loading so a later start of this scene does not jump again.
			toScene = string.Empty;
		}
	}
}
