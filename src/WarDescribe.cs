using UnityEngine;

public class WarDescribe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Schedules destruction of this object after wati seconds; Unity delays the destroy until
	/// then.
	/// </summary>
	public void WatiTimeDestroy(float wati) {
		Destroy(this.gameObject, wati);
	}


}
