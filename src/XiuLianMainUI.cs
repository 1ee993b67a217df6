using UnityEngine;

/// <summary>
/// Shows and hides the hint and timer pop-ups on this screen.
/// </summary>
public class XiuLianMainUI : MonoBehaviour {
	public UnityEngine.GameObject toast;
	public UnityEngine.GameObject timeToast;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void InVisibleToast()
	{
		toast.SetActive(false);
	}
	public void VisibleToast()
	{
		Debug.Log("kais");
		toast.SetActive (true);
	}

	public void InVisibleTime()
	{
		timeToast.SetActive(false);
	}
	public void VisibleTime()
	{
		timeToast.SetActive(true);
	}
}
