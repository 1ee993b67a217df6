/*
 * Pulses the object's scale forever: Invoke calls add mySC to localScale every witeTime seconds
 * for max steps, then subtract it for max steps, with count reset to 0 at each switch.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {

	public int count;
	public float witeTime=0.03f;
	public Vector3 mySC=new Vector3(0.5f,0.5f,0f);
	public int max=30;

	// Use this for initialization
	void Start () {
		Invoke("StarScleMax",witeTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void StarScleMax(){
		if(count<max){
			count++;
			Vector3 temp=transform.localScale;
			temp+=mySC;
			transform.localScale=temp;
			// Invoke finds the method by its name string, so renaming it breaks the loop.
			Invoke("StarScleMax",witeTime);
		}else{
			count=0;
			Invoke("StarScleMin",witeTime);
		}
	}
	public void StarScleMin(){
		if(count<max){
			count++;
			Vector3 temp=transform.localScale;
			temp-=mySC;
			transform.localScale=temp;
			Invoke("StarScleMin",witeTime);
		}else{
			count=0;
			Invoke("StarScleMax",witeTime);
		}
	}
}
