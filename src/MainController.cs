/*
 * Turns a drag that covers more than two thirds of the screen width into a page change: a
 * rightward drag calls change.Left(), a leftward one calls change.Right().
 */
using UnityEngine;

public class MainController : MonoBehaviour {
	public WroldChangeScreen change;

	public float moveX =10;
	private float befor;
	// Use this for initialization
	void Start () {
		moveX=Screen.width;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0))
		{
			befor=Input.mousePosition.x;
		}
		if(Input.GetMouseButtonUp(0))
		{
			// Integer math: at a width of 1280, 1280/3*2 is 852.
			if (Input.mousePosition.x-befor>Screen.width/3*2)
			{
				change.Left();
			}
			if (Input.mousePosition.x-befor<-(Screen.width/3*2))
			{
				change.Right();

			}
		}
	}
}
