/*
 * Sets every child camera's orthographic size to the absolute value of bX divided by the screen
 * width. This runs in Start, or, when isLateUpdate is 1, once on the second Update, which also
 * caps the frame rate at 30. Update counts frames per second into fps.
 */
using UnityEngine;

public class FltCamera : MonoBehaviour {

	public float bX;
	public float bY;
	public float nowX;
	public float nowY;
	public float tempX;
	private float tempY;
	public Camera[] cameras;
	int frames;
	public int isLateUpdate;

	// Use this for initialization
    void Start () {
		if(isLateUpdate!=1){
	        cameras =gameObject.GetComponentsInChildren<Camera>();
	        nowX=Screen.width;
	        float tempY=nowX/16f;
	        nowY=tempY*9f;
	        // For example, a bX of 1000 on a 1280-pixel-wide screen gives a size of 0.78125.
	        tempX=Mathf.Abs(bX/nowX);
	        SetCamera();
		}
		lastTime=Time.time;
    }
	
    public void SetCamera(){
        for (int i=0;i<cameras.Length;i++ )
        {
            cameras[i].orthographicSize = tempX;
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(isLateUpdate==1&&frames==1){
			Application.targetFrameRate=30;
	        cameras =gameObject.GetComponentsInChildren<Camera>();
	        nowX=Screen.width;
	        float tempY=nowX/16f;
	        nowY=tempY*9f;
	        tempX=Mathf.Abs(bX/nowX);
	        SetCamera();
		}
		// frames stops at 2, so the branch above runs only once.
		if(frames<2){
			frames++;
		}
        count ++;
        if (Time.time - lastTime >= 1f) {
            lastTime = Time.time;
            fps = count;
            count = 0;
        }
		
	}
    private int fps;
    private float lastTime = 0f;
    private int count;
}
