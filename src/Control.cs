/*
 * Enables multi-touch on start; every frame it sets state to 6, then checks the first touch's
 * phase and the left mouse button's press and release.
 */
using UnityEngine;

public class Control : MonoBehaviour {
public int state=0;
	void Start () {
		Input.multiTouchEnabled=true;
	}
	
	void Update () {
		#region 移动端触摸处理
		state=6;
		if(Input.touchCount>0)
		{
			Touch one=Input.GetTouch(0);
			if(one.phase==TouchPhase.Ended)
			{
				
			}
		}
		#endregion
		#region pc端处理
		if(Input.GetMouseButton(0))
		{
			if(Input.GetMouseButtonDown(0))
			{
			}
			if(Input.GetMouseButtonUp(0))
			{
			}
		}
		#endregion
		
	}
}
