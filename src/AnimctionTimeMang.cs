/*
 * Drives the AnimctionHpler fades from one Update loop. Start numbers the helpers 1, 2, 3… by
 * array slot. Each of Frist through Five flags the helper with the matching number, and Update
 * then calls that helper's UpdateCpoy every frame from then on.
 */
using UnityEngine;

public class AnimctionTimeMang : MonoBehaviour {


	public AnimctionHpler[] hpler = new AnimctionHpler[5];
	// Use this for initialization
	void Start () {
		// Every slot must hold a helper, because Start and Update index the array without null
		// checks.
		for(int i =0;i<hpler.Length;i++){
			hpler[i].tagAnimction = i+1;
		}

		// Logs the length of the clip named "sd" on the object's Animation component.
		Debug.Log(animation["sd"].length+"");

	}
	
	// Update is called once per frame
	void Update () {
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].isAnimction){
				hpler[i].UpdateCpoy();
			}
		}


	}

	public void Frist(){
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].tagAnimction == 1)
			hpler[i].isAnimction = true;
		}
	}

	public void Two(){
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].tagAnimction == 2)
				hpler[i].isAnimction = true;
		}
	}

	public void Three(){
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].tagAnimction == 3)
				hpler[i].isAnimction = true;
		}
	}

	public void Fore(){
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].tagAnimction == 4)
				hpler[i].isAnimction = true;
		}
	}

	public void Five(){
		for(int i =0;i<hpler.Length;i++){
			if(hpler[i].tagAnimction == 5)
				hpler[i].isAnimction = true;
		}
	}
}
