using UnityEngine;

/// <summary>
/// 游戏基础对象
/// </summary>
public class UnityObject : MonoBehaviour
{

    #region 动画控制

    /// <summary>
    /// Animation controller set in the editor; nothing in this class reads it.
    /// </summary>
    public AnimctionMange animction;

    #endregion

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // data is always 0, so Update does no work on any frame.
        int data = 0;
        switch (data) {
            case 0:
                break;
            case 1:
                break;
            default:
                break;
        }
	}
}
