/*
 * Each frame copies the anchor's x and z while keeping the height captured at Start.
 */
using UnityEngine;

public class RoleShadow : MonoBehaviour
{
    //挂在父物体上，父物体的更新在子物体之前，创建父子关系为了方便调整位置
    public Transform mAchorTrans;
    public float mOffsetY;

    private Vector3 pos;

	void Start () {
        // This overwrites any inspector value of mOffsetY.
        mOffsetY = transform.position.y;
	}
	
	void Update () {
        pos = mAchorTrans.position;
        pos.y = mOffsetY;
        transform.position = pos;
	}
}
