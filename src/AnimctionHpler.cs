/*
 * Fades the alpha of every material on this object's child renderers. Start caches the renderers
 * and works out an alpha step per second. The first UpdateCpoy call sets alpha to startAngl and
 * schedules this component's removal. Later calls move alpha by that step times the frame time.
 */
using UnityEngine;

public class AnimctionHpler : MonoBehaviour {

	public float speed;
	public float startAngl = 1;
	public float endAngl =1;
	public float minA;
	public int tagAnimction;
	public bool isAnimction;
	public int animctionTime = 1;
	private float animction=1;
	public  float maxA = 1;
	private Renderer[] rds;
	public bool isFrist = true;
	// Use this for initialization
	void Start () {
		rds = GetComponentsInChildren<Renderer>();
		// Alpha change per second. For example, startAngl 1, endAngl 0.5 and animctionTime 1 give
		// 0.5 removed per second.
		speed = (endAngl - startAngl)/animctionTime;
		// This is the delay in seconds before MyDestroy runs. For example, animctionTime 2 gives
		// 2/30, about 0.067.
		animction = animctionTime/30f;
	}
	
	public void UpdateCpoy(){

		if(isFrist){
			foreach(var r in rds){
				foreach(var c in r.materials){
					Color color = new Color(c.color.r,c.color.g,c.color.b,startAngl);
					c.color = color;
				}
			}
			isFrist = false;
			InvokeRepeating("MyDestroy",animction,1.0f);
		}else{
			
			foreach(var r in rds){
				foreach(var c in r.materials){
					// Only alphas inside minA..maxA keep changing, so a material stops fading once
					// a step pushes its alpha past either bound.
					if(c.color.a>=minA){
						if(c.color.a<=maxA){
							float t= c.color.a + speed * Time.deltaTime;
							Color color = new Color(c.color.r,c.color.g,c.color.b,t);
							c.color = color;
						}
					}
				}
			}
		}
	}

	public void MyDestroy(){
		Destroy (this);
	}
}
