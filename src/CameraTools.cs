using UnityEngine;

/// <summary>
/// 摄像机工具
/// </summary>
public class CameraTools : MonoBehaviour{
    public Shake shake;
    public Transform prent;
    /// <summary>
    /// This default is replaced in Start by the camera's position relative to prent.
    /// </summary>
    public Vector3 jl = new Vector3(1.436204f, 21.86902f, -44.60713f);
    public Vector3 beforPo;
    public bool follow;
	// Use this for initialization
	void Start () {
        beforPo = transform.localPosition;
        // Parenting briefly to prent gives the camera's offset in prent's local space. The camera
        // is then detached, keeping its world position.
        transform.parent = prent;
        jl = transform.localPosition;
        transform.parent = null;
	}
	
    public MoveCamrea followCamera;
	// Update is called once per frame
	void Update () {
        if (follow)
        {
            // Each frame the camera is placed at the stored offset from prent, then detached, so
            // it follows prent's position and rotation without staying a child.
            transform.parent = prent;
            transform.localPosition = jl;
            transform.parent = null;
        }
	}
    /// <summary>
    /// 开始跟随。传入要跟随的物体
    /// </summary>
    /// <param name="prent1"></param>
    public void StarFollow(Transform prent1) {
        prent = prent1;
        follow = true;
    }
    /// <summary>
    /// 结束跟随
    /// </summary>
    public void StopFollow() {
        follow = false;
        transform.parent = null;
        // After detaching, localPosition is a world position. It restores the position saved in
        // Start.
        transform.localPosition = beforPo;
    }
    /// <summary>
    /// 摄像机抖动
    /// </summary>
    public void ShakeStar() {
        shake.ShakeStar();
    }
    /// <summary>
    /// 摄像机抖动停止
    /// </summary>
    public void ShakeStop()
    {
        shake.ShakeStop();
    }
    /// <summary>
    /// 物体动
    /// </summary>
    /// <param name="goald"></param>
    public void StarMove(Vector3 goald) {
        followCamera.StarMove(goald);
    }
    /// <summary>
    /// 物体停止移动
    /// </summary>
    public void GoBack() {
        followCamera.GoBack();
    }
}
