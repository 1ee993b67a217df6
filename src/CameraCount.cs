using UnityEngine;

/// <summary>
/// Exposes the transform of the last CameraCount to run Start. It stays null until then.
/// </summary>
public class CameraCount : MonoBehaviour {
    public static Transform camera1 = null;
	// Use this for initialization
	void Start () {
        camera1 = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
