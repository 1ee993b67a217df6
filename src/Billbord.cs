using UnityEngine;

/// <summary>
/// Each frame turns this object by the negated local angles of the main camera.
/// </summary>
public class Billbord : MonoBehaviour {
	
    public Transform cameraToLookAt;
	
	// Use this for initialization
	void Start () 
	{
		// Looked up by tag once; a camera tagged later is not picked up.
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        cameraToLookAt = camera.transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.rotation = Quaternion.Euler(-cameraToLookAt.localRotation.eulerAngles);
	}
}
