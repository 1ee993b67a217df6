using UnityEngine;
/// <summary>
/// 箭头及箭头物体
/// </summary>
public class ArrowsItem : MonoBehaviour {

    public UISprite sprite;

    public GameObject obj;
    /// <summary>
    /// 运作
    /// </summary>
    public bool isRun;

    /// <summary>
    /// 移动十次后回返
    /// </summary>
    public int number;
    
    public int max = 10;
    /// <summary>
    /// 向下移动  +
    /// </summary>
    private bool isDown = true;
	// Use this for initialization
	void Start () {
        // About 30 ticks a second; SetPic reschedules itself, so it keeps running while the object
        // is enabled.
        Invoke("SetPic", 0.033f);
	}
	
    #region 优化 物体管理
	// Update is called once per frame
	void Update () {
	}
    #endregion

    public void Show(InductionItem idt)
    {
        obj.transform.localPosition = new Vector3(56 + idt.arrowsVec.x, idt.arrowsVec.y - 75);
        obj.SetActive(true);
        sprite.gameObject.transform.localRotation = Quaternion.identity;
        if (idt.pointTo == (int)Point.Left)
        {
            // Pointing left mirrors the sprite; the rotation is reset first, so repeated Show
            // calls start from the same angle.
            sprite.gameObject.transform.Rotate(Vector3.up * 180);
        }
        isRun = true;
    }

    public void Show(Vector3 vec,int pointTo)
    {
        obj.transform.localPosition = vec;
        obj.SetActive(true);
        if (pointTo == (int)Point.Left)
        {
            sprite.gameObject.transform.Rotate(Vector3.up * 180);
        }
        isRun = true;
    }

    public void Hide()
    {
        isRun = false;
        obj.SetActive(false);
    }

    //注册每帧调用
    public void SetPic() 
    {
        if (isRun)
        {
            // number swings between max and -max and the direction flips at each end, so the
            // sprite bobs 2*max units each way; with max 10 that is a period of about 40 ticks.
            if (number >= max)
            {
                isDown = true;
            }

            if (number <= -max)
            {
                isDown = false;
            }

            SetPoint(isDown ? 1 : -1);

            if (isDown)
                number--;
            else
                number++;
        }
        Invoke("SetPic",0.033f);
    }

    /// <summary>
    /// 运行
    /// </summary>
    /// <param name="y">移动量</param>
    private void SetPoint(float y)
    {
        Vector3 current = sprite.gameObject.transform.localPosition;

        current.y += y;

        sprite.gameObject.transform.localPosition = current;
    }
}
