using UnityEngine;

/// <summary>
/// Payment callback target; OnPayResult does nothing yet.
/// </summary>
public class PayCallBack : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnPayResult()
	{

	}
}
