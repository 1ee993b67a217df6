/*
 * Moves a camera toward a target at constant velocity over a given time, and can return it to the
 * position recorded by setMainCamera, which must be called before any push or reset. Update steps
 * the camera each frame and snaps it onto the target once the timer falls to 0.1 s or less.
 */
using UnityEngine;

public class BattleCameraController : MonoBehaviour {

	private GameObject mMainCamera;

	/// <summary>
	/// Captured when the camera is set; both resetCameraPos overloads move the camera back here.
	/// </summary>
	private Vector3 mCameraSrcPos = new Vector3();

	private Vector3 mMainCameraNewPos = new Vector3();

	private Vector3 mCameraMoveSpeed = new Vector3();

	public float mCameraMovedTime = 0.3f;

	private float mMovedTimer = 0.3f;

	private bool mIsStartMovingCamera = false;

	public void setMainCamera (GameObject cam)
	{
		mMainCamera = cam;
		mCameraSrcPos = mMainCamera.transform.position;
	} 

	public void pushCameraIn (Vector3 destPostion)
	{
		mMainCameraNewPos = destPostion;

		// Velocity is measured from the current position: a target 3 units away with 0.3 s gives
		// 10 units per second.
		mCameraMoveSpeed = (mMainCameraNewPos - mMainCamera.transform.position) / mCameraMovedTime;

		mIsStartMovingCamera = true;

		mMovedTimer = mCameraMovedTime;
	}

	public void pushCameraIn (Vector3 destPostion, float time)
	{
		mMainCameraNewPos = destPostion;
		
		// The speed and the timer both use the time passed in.
		mCameraMoveSpeed = (mMainCameraNewPos - mMainCamera.transform.position) / time;
		
		mIsStartMovingCamera = true;
		
		mMovedTimer = time;
	}

	public void resetCameraPos ()
	{
		pushCameraIn (mCameraSrcPos);
		mMovedTimer = mCameraMovedTime;
	}
	
	public void resetCameraPos (float time)
	{
		pushCameraIn (mCameraSrcPos, time);
		mMovedTimer = time;
	}

	// Update is called once per frame
	void Update ()
	{
		if (mIsStartMovingCamera == true) {
			// The last 0.1 s is not stepped; the camera jumps straight to the target, so the final
			// stretch is a snap rather than a glide.
			if (mMovedTimer <= 0.1f) {
				mMainCamera.transform.position = mMainCameraNewPos;
				mIsStartMovingCamera = false;
				return;
			} else {
				mMainCamera.transform.position += mCameraMoveSpeed * Time.deltaTime;
				mMovedTimer -= Time.deltaTime;
			}
		}

	}
}
