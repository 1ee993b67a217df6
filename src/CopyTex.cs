/*
 * When isCopy is set, the next Update swaps o1 for a new 20x20 texture filled with one colour. It
 * shows that texture as this object's main material texture and clears the flag, so this runs once
 * per request.
 */
using UnityEngine;

public class CopyTex : MonoBehaviour {
	public Texture2D o;
	public Texture2D o1;
	public bool isCopy=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isCopy){
			move ();
		}
	}
	
	public  void move(){
		o1.filterMode=FilterMode.Point;
		 o1 =new Texture2D(20,20);
		
		for(int i=0;i<o1.width;i++){
			for(int j=0;j<o1.height;j++){
					o1.SetPixel(i,j,new Color(215,0,0,1f));
					
					Debug.Log ("kaishi");
			}
		}
		o1.Apply();
		
		Renderer render=GetComponent<Renderer>();
		render.material.mainTexture=o1;
		isCopy=false;
		o1.filterMode=FilterMode.Bilinear;
	}
	
}
