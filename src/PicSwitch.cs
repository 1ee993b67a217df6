/*
 * Animates a guide hint sprite on a 0.1-second timer started in Start. While isRun is true, SetPic
 * swaps in the next atlas and sprite name from imgPath and imgNames about every max ticks. If
 * isMove is set, it also nudges the sprite one unit along moveType. Setting type adjusts max and
 * moveMax for flashing or moving hints.
 */
using UnityEngine;

public class PicSwitch : MonoBehaviour 
{
    public int max = 10;            //最大显示次数
    public int moveMax = 20;        //最大移动长度
    public UISprite sprite;
    public string[] imgNames;       //切换图片名数组
    /// <summary>
    /// Indexes both imgNames and imgPath, so imgPath needs at least as many entries as imgNames.
    /// </summary>
    private int imgNameNumber;

    public string[] imgPath;        //图片存储路径的数组

    public bool isMove;             //是否进行移动
    public MoveType moveType;

    private bool _isRun;
    public bool isRun               //设置是否执行
    {
        get { return _isRun; }
        // Turning this off moves the sprite back by moveLength along moveType. moveLength counts
        // the steps taken in the current direction.
        set 
        { 
            _isRun = value;
            if (!_isRun)
            {
                //未执行还原位置
                SetPoint(-moveLength);
            }
        }
    }
    private arrowsType _type;
    public arrowsType type          //设置闪动类型
    {
        get { return _type; }
        set 
        { 
            _type = value;
            //设置参数
            switch (_type)
            {
                case arrowsType.flash:
                    max = 5;
                    break;
                case arrowsType.move:
                    max = 10;
                    moveMax = 20;
                    break;
                default:
                    break;
            }
        }
    }

    public int number;              //累计显示次数
    public int moveLength;          //图片已移动长度
    private bool isDown = true;     //上下运动判断

	void Start () 
    {
        this.Invoke("SetPic", 0.1f);
	}
	
	void Update () 
    {
	
	}

    /// <summary>
    /// 改变图片和移动图片
    /// </summary>
    public void SetPic()
    {
        if (isRun)
        {
            // With max 10, the first swap comes on the 11th tick because number starts at 0. After
            // that it comes every 10th tick, because number is reset to 0 and incremented again in
            // the same call.
            if (number >= max)
            {
                number = 0;

                sprite.atlas = Resources.Load(imgPath[imgNameNumber]) as UIAtlas;
                sprite.spriteName = imgNames[imgNameNumber];

                if (imgNameNumber < imgNames.Length - 1)
                {
                    imgNameNumber++;
                }
                else
                {
                    imgNameNumber = 0;
                }

                //如果需要往上移动
                if (isMove)
                {
                    // moveLength grows by one per step, and the direction flips when it reaches
                    // moveMax.
                    if (moveLength >= moveMax)
                    {
                        isDown = !isDown;
                        moveLength = 0;
                    }
                    // isDown true passes +1 to SetPoint and false passes -1, so with moveMax 20
                    // the sprite travels 20 units one way and then 20 back.
                    SetPoint(isDown ? 1 : -1);
                    moveLength++;
                }
            }
            number++;
        }
        
        this.Invoke("SetPic", 0.1f);
    }

    /// <summary>
    /// 设置图片的位置
    /// </summary>
    /// <param name="y">移动的长度</param>
    private void SetPoint(float y)
    {
        Vector3 vec = this.sprite.gameObject.transform.localPosition;

        // A positive y lowers y for top, raises x for right, raises y for down and lowers x for
        // left.
        switch (moveType)
        {
            case MoveType.top:
                vec.y -= y;
                break;
            case MoveType.right:
                vec.x += y;
                break;
            case MoveType.down:
                vec.y += y;

                break;
            case MoveType.left:
                vec.x -= y;

                break;
            default:
                break;
        }
        this.sprite.gameObject.transform.localPosition = vec;  
    }
}
/// <summary>
/// The members are declared top, right, left, down, so their int values are 0 to 3 in that order.
/// </summary>
public enum MoveType
{
    top,        //往上移动
    right,      //往右移动
    left,       //往左移动
    down,       //往下移动
}
