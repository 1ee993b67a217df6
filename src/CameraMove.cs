using UnityEngine;

/// <summary>
/// Has only empty Start and Update, so adding it does nothing.
/// </summary>
public class CameraMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
