using UnityEngine;
using System.Collections;

/// <summary>
/// Starts loading the scene named by cj asynchronously.
/// </summary>
public class WarStart : MonoBehaviour {

	//是否已经开始加载场景
	private AsyncOperation async = null;
	public string cj;

	public FlyMange mange;
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartWar() {
	
		StartCoroutine(loadScene());
	}
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator loadScene() {
	
		
		// The operation handle is stored but the scene switches on its own once loading finishes.
		async = Application.LoadLevelAsync(cj);
		yield return 1;
	}
}
