using UnityEngine;

public class PoCopy : MonoBehaviour
{

	public Transform poTransform;
	public Camera mainCamera;
	public Camera myCamera;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
			
		// Each frame, projects the target through the main camera into this camera's world space.
		Vector3 pp = mainCamera.WorldToScreenPoint(poTransform.position);
		Vector3 temp = myCamera.ScreenToWorldPoint (pp);
		transform.position = temp;
	}
}
