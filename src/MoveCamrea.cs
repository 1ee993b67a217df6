/*
 * Slides this object in x and z toward a target in fixed steps, and can return it to its starting
 * position.
 */
using UnityEngine;

public class MoveCamrea : MonoBehaviour {

	public Vector3 befor;
	public float speedX;
	public float speedZ;
	public int count;
	public Vector3 golad;
	public float time=3000;

	// Use this for initialization
	void Start () {
		befor = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void StarMove(Vector3 goald){
		CancelInvoke ("Move");
		count = 0;
		golad = goald;
		Vector3 sp = goald;
		sp.x = goald.x - transform.localPosition.x;
		sp.z = goald.z - transform.localPosition.z;
		// Example: with time 3000 and a gap of 30 on x, each step adds 0.01.
		speedX = sp.x / time;
		speedZ = sp.z / time;
		// Each step schedules the next, so a move lasts time steps; CancelInvoke above ends any
		// earlier chain.
		Invoke ("Move", 0.0001f);
	}

	public void Move(){
		if (count < time) {
			count++;
			Vector3 pointSelf = transform.localPosition;
			pointSelf.x+=speedX;
			pointSelf.z+=speedZ;
			transform.localPosition=pointSelf;
			Invoke("Move",0.0001f);
		}
	}

	public void GoBack(){
		StarMove (befor);
	}
}
