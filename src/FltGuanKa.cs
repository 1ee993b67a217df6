/*
 * Sets the object's x scale to screen width over bX and its y scale to a 16:9 height from that
 * width over bY, leaving z at 1.
 */
using UnityEngine;

public class FltGuanKa : MonoBehaviour {

    public float nowX;
    public float nowY;
    public float bX;
    public float bY;
    private float tempX;
    private float tempY;

	// Use this for initialization
	void Start () {
        nowX = Screen.width;
        float unitY = nowX / 16f;
        nowY = unitY * 9f;
        tempX = Mathf.Abs(nowX / bX);
        tempY = Mathf.Abs(nowY / bY);
		Vector3 temp=Vector3.one;
		temp.x=tempX;
		temp.y=tempY;
		transform.localScale=temp;
        
	}
	
	// Update is called once per frame
	void Update () {
	}
}
