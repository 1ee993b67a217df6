/*
 * Lays out a row of UISprite copies of mInitObj under a "nodeRoot" child, one per character,
 * naming each sprite addStr plus that character. init builds the row from mNumberValue and creates
 * nodeRoot when it is missing. resetNumber rebuilds the row with a given slot count, right-aligns
 * a string in it and hides the leading slots, but it only does so when nodeRoot already exists.
 * changeToNumber starts an effect that Update runs: slots flicker through random digits and settle
 * from right to left, each after mEveryNumberChangeTime, and then onEndCall fires. mCtrlObject
 * holds the slots in left-to-right order and is shared by all of these methods.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class NumberController : MonoBehaviour
{
    /// <summary>
    /// Sets where the row's anchor sits. The switch at the end of init and resetNumber uses this
    /// choice to move nodeRoot.
    /// </summary>
    public enum PivotType
    {
        _Pivot_Left_,
        _Pivot_Center_,
        _Pivot_Right_
    }

    //计数结束回调
    public delegate void onChangeEnd();

    public GameObject mInitObj;
    public PivotType mPivot;
    /// <summary>
    /// Gap between neighbouring slots, in the same local units as the slot scale.
    /// </summary>
    public int mInsertWidth;
    /// <summary>
    /// String that init lays out; changeToNumber compares the target's length with it.
    /// </summary>
    public string mNumberValue;
    /// <summary>
    /// Local scale given to each digit slot; its x is also used as the digit width in all spacing
    /// maths.
    /// </summary>
    public Vector2 mNumberSize = new Vector2(1.0f, 1.0f);

    /// <summary>
    /// Slots in left-to-right order; clear destroys and empties them, and Update's animation
    /// indexes them.
    /// </summary>
    private List<UISprite> mCtrlObject = new List<UISprite>();
    //数字占用区域大小
    public Vector2 mNumberBounds = new Vector2(1.0f, 1.0f);
    /// <summary>
    /// Scale used instead of mNumberSize for a '+' slot; mDisFlagSize does the same for a '-' slot.
    /// </summary>
    public Vector2 mAddFlagSize = new Vector2();
    public Vector2 mDisFlagSize = new Vector2();
    /// <summary>
    /// Parent of all slots; the pivot step moves this node and leaves the slots where they are.
    /// </summary>
    private Transform mNodeRoot;
    /// <summary>
    /// Setting this true makes the next Update call init once and clear the flag.
    /// </summary>
    public bool test = false;
    /// <summary>
    /// Chooses the sprite-name prefix. Values 1, 2 and 3 set addStr; 0 or any other value leaves
    /// addStr as it was.
    /// </summary>
    public int mNumberType = 0;

    /// <summary>
    /// Target string of the running effect, read from its last character backwards.
    /// </summary>
    private string mDestNumber;
    //变化数字时，每个数字改变的时间
    public float mEveryNumberChangeTime = 0.3f;


    //开始变化数字特效
    private bool mChangeEffect = false;
    //当前变化数字时间
    private float mCurTime = 0.0f;

    /// <summary>
    /// 1-based index of the slot currently animating; it counts down from the slot count to 0.
    /// </summary>
    private int mChangeCount = 0;

    //上层请求数据中回调方法
    public onChangeEnd onEndCall;
    /// <summary>
    /// Prefix joined to each character to form a sprite name, e.g. "g" and '7' give "g7".
    /// </summary>
    private string addStr = string.Empty;

	void Start () {
		
	}
    public void init()
    {
        // Destroys the previous slots first so repeated calls do not stack copies.
        clear();
        mNodeRoot = transform.FindChild("nodeRoot");
        if (mNodeRoot == null)
        {
            mNodeRoot = NGUITools.AddChild(gameObject).transform;
            mNodeRoot.name = "nodeRoot";
        }
        int len = mNumberValue.Length;
        // Width before sign flags are counted: 3 characters of width 20 and gap 2 give 3*20 + 2*2
        // = 64.
        mNumberBounds.x = len * mNumberSize.x + (len - 1) * mInsertWidth;
        mNumberBounds.y = mNumberSize.y;
        switch (mNumberType)
        {
            case 0:
              
                break;
            case 1:
                addStr = "2-";
                break;
            case 2:
                addStr = "g";
                break;
            case 3:
                addStr = "sVip";
                break;
        }

            // isNot records that the last slot was a '+' (1) or a '-' (2), so the next slot is
            // placed by the flag rule; vvNum keeps the flag's extra width for later digits.
            int isNot =0  ;
        float vvNum = 0.0f;
            for (int i = 0; i < len; ++i)
            {
                UnityEngine.Object img = mInitObj;
                if (img)
                {

                    GameObject obj = GameObject.Instantiate(img) as GameObject;
                    if (obj)
                    {
                        obj.SetActive(true);
                        obj.transform.parent = mNodeRoot;
                        // Every slot starts at digit scale; the flag branches below override it.
                        obj.transform.localScale = new Vector3(mNumberSize.x, mNumberSize.y, 1.0f);
                        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

                        //挂上数字显示
                        UISprite sp = obj.GetComponent<UISprite>();
                        mCtrlObject.Add(sp);
                        sp.spriteName = addStr + mNumberValue[i];

                        // A '+' or '-' slot takes its own size, and its width difference from a
                        // digit is added to the bounds, e.g. a flag of width 30 beside digits of
                        // width 20 adds 10.
                        if ((mNumberValue[i] == '+'))
                        {
                            obj.transform.localScale = new Vector3(mAddFlagSize.x, mAddFlagSize.y, 1.0f);
                            isNot = 1;
                            obj.transform.localPosition = new Vector3(i * (obj.transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            vvNum = obj.transform.localScale.x - mNumberSize.x;
                            mNumberBounds.x += vvNum;
                        }
                        else if ((mNumberValue[i] == '-'))
                        {
                            obj.transform.localScale = new Vector3(mDisFlagSize.x, mDisFlagSize.y, 1.0f);
                            isNot = 2;
                            obj.transform.localPosition = new Vector3(i * (obj.transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            vvNum = obj.transform.localScale.x - mNumberSize.x;
                            mNumberBounds.x += vvNum;
                        }
                        else if (isNot > 0)
                        {
                            // The slot right after a flag is placed at i times the first slot's
                            // width plus the gap.
                            obj.transform.localPosition = new Vector3(i * (mCtrlObject[0].transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            isNot = 0;
                        }
                        else
                        {
                            // Later digits are shifted by vvNum to clear a wider or narrower flag;
                            // e.g. with flag 30, digits 20 and gap 2, index 2 sits at 2*22 + 10 =
                            // 54.
                            obj.transform.localPosition = new Vector3(i * (mNumberSize.x + mInsertWidth) + vvNum, 0.0f, 0.0f);
                        }


                    }
                }
            }
            // Moves nodeRoot so the row hangs off the chosen side; with bounds 64 and digit width
            // 20, center gives -64/2 + 20/2 = -22, which puts three digits at -22, 0 and 22.
            switch (mPivot)
            {
                case PivotType._Pivot_Left_:
                    {
                        // Uses half of the first slot's width, so mCtrlObject must hold at least
                        // one slot here.
                        mNodeRoot.transform.localPosition = new Vector3(mCtrlObject[0].transform.localScale.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
                case PivotType._Pivot_Right_:
                    {
                        // With the same numbers, -64 + 10 = -54, so the last digit's centre ends
                        // at -10.
                        mNodeRoot.transform.localPosition = new Vector3(-mNumberBounds.x + mNumberSize.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
                case PivotType._Pivot_Center_:
                    {
                        mNodeRoot.transform.localPosition = new Vector3(-mNumberBounds.x / 2.0f + mNumberSize.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
            }
    }

    /// <summary>
    /// Destroys each slot's GameObject and empties the list; nodeRoot itself is kept.
    /// </summary>
    public void clear()
    {
        foreach (UISprite obj in mCtrlObject)
        {
            Destroy(obj.gameObject);
        }
        mCtrlObject.Clear();
    }

    void Update()
    {
        if (test)
        {
            test = false;
            init();
        }
        // The effect needs a row already built by init or resetNumber, because it indexes
        // mCtrlObject[mChangeCount - 1].
        if (mChangeEffect)
        {
            // When the current slot's time has run out it settles; otherwise the else branch keeps
            // it flickering.
            if (mCurTime <= 0.0f)
            {
                //挂上数字显示
                 int toIndex = mCtrlObject.Count - mChangeCount;
                 Debug.Log("=========toIndex: "+ toIndex);
                // Slots to the left of the target's first character are hidden; e.g. 3 slots and
                // target "45" give '5', then '4', and then the leftmost slot is hidden.
                if (toIndex < mDestNumber.Length)
                {
                    mCtrlObject[mChangeCount - 1].enabled = true;
                    mCtrlObject[mChangeCount - 1].spriteName = addStr + mDestNumber[mDestNumber.Length - 1 - toIndex];
                }
                else
                {
                    mCtrlObject[mChangeCount - 1].enabled = false;
                }
                
                // Moves to the next slot on the left; after the leftmost slot the callback fires
                // and the effect stops.
                mChangeCount--;
                if (mChangeCount <= 0)
                {
                    if (onEndCall != null)
                    {
                        onEndCall();
                    }
                    mChangeEffect = false;
                }
                else
                {
                    mCurTime = mEveryNumberChangeTime;
                }
            }
            else
            {
                // mCurTime can drop below zero here; the settle happens on the next frame that
                // finds it at or below zero.
                mCurTime -= Time.deltaTime;
                // Range(1, 1001) yields 1 to 1000, so % 10 gives a flicker digit from 0 to 9.
                int iNum = UnityEngine.Random.Range(1, 1001);
                int iMode = iNum % 10;
                mCtrlObject[mChangeCount - 1].enabled = true;
                mCtrlObject[mChangeCount - 1].spriteName = addStr + iMode.ToString();
            }
        }
    }

    /// <summary>
    /// Builds len slots and right-aligns number in them, hiding the leading ones. Unlike init, it
    /// returns without building anything when nodeRoot is absent, so init must have run first.
    /// </summary>
    public void resetNumber(int len, string number)
    {
        clear();
        mNodeRoot = transform.FindChild("nodeRoot");
        if (mNodeRoot == null)
        {
            return;
        }
        // Bounds come from len, the slot count, not from number.Length.
        mNumberBounds.x = len * mNumberSize.x + (len - 1) * mInsertWidth;
        mNumberBounds.y = mNumberSize.y;
        switch (mNumberType)
        {
            case 0:

                break;
            case 1:
                addStr = "2-";
                break;
            case 2:
                addStr = "g";
                break;
            case 3:
                addStr = "sVip";
                break;
        }

                int isNot =0 ;
        float vvNum = 0.0f;
            for (int i = 0; i < len; ++i)
            {
                UnityEngine.Object img = mInitObj;
                if (img)
                {

                    GameObject obj = GameObject.Instantiate(img) as GameObject;
                    if (obj)
                    {
                        obj.SetActive(true);
                        obj.transform.parent = mNodeRoot;
                        obj.transform.localScale = new Vector3(mNumberSize.x, mNumberSize.y, 1.0f);
                        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

                        //挂上数字显示
                        UISprite sp = obj.GetComponent<UISprite>();
                        mCtrlObject.Add(sp);

                        int tempI = 0;

                        // Example with len 5 and "123": slots 0 and 1 are hidden, and slots 2, 3
                        // and 4 get '1', '2' and '3' through tempI = i - 2.
                        if (len - i > number.Length)
                        {
                            // A hidden slot still goes through the flag checks below, using the
                            // last character of number.
                            tempI = number.Length - 1;
                            sp.enabled = false;
                        }
                        else
                        {
                            tempI = i - (len - number.Length);
                            sp.spriteName = addStr + number[tempI];
                        }


                        if ((number[tempI] == '+'))
                        {
                            obj.transform.localScale = new Vector3(mAddFlagSize.x, mAddFlagSize.y, 1.0f);
                            isNot = 1;
                            obj.transform.localPosition = new Vector3(i * (obj.transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            vvNum = obj.transform.localScale.x - mNumberSize.x;
                            mNumberBounds.x += vvNum;
                        }
                        else if ((number[tempI] == '-'))
                        {
                            obj.transform.localScale = new Vector3(mDisFlagSize.x, mDisFlagSize.y, 1.0f);
                            isNot = 2;
                            obj.transform.localPosition = new Vector3(i * (obj.transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            vvNum = obj.transform.localScale.x - mNumberSize.x;
                            mNumberBounds.x += vvNum;
                        }
                        else if (isNot > 0)
                        {
                            // Here the slot after a flag is spaced by the previous slot's width,
                            // mCtrlObject[i - 1], rather than by the first slot's width as in
                            // init.
                            obj.transform.localPosition = new Vector3(i * (mCtrlObject[i - 1].transform.localScale.x + mInsertWidth), 0.0f, 0.0f);
                            isNot = 0;
                        }
                        else
                        {
                            obj.transform.localPosition = new Vector3(i * (mNumberSize.x + mInsertWidth) + vvNum, 0.0f, 0.0f);
                        }


                    }
                }
            }
            // Same anchoring as in init, using bounds computed from len.
            switch (mPivot)
            {
                case PivotType._Pivot_Left_:
                    {
                        mNodeRoot.transform.localPosition = new Vector3(mCtrlObject[0].transform.localScale.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
                case PivotType._Pivot_Right_:
                    {
                        mNodeRoot.transform.localPosition = new Vector3(-mNumberBounds.x + mNumberSize.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
                case PivotType._Pivot_Center_:
                    {
                        mNodeRoot.transform.localPosition = new Vector3(-mNumberBounds.x / 2.0f + mNumberSize.x / 2.0f, 0.0f, 0.0f);
                    }
                    break;
            }
    }

    /// <summary>
    /// A target longer than mNumberValue first rebuilds the row with one slot per target character,
    /// with mNumberValue right-aligned; a shorter or equal target animates the existing slots and
    /// hides the extra ones as it reaches them.
    /// </summary>
    public void changeToNumber(string number)
    {
        //开启变化开关
        mChangeEffect = true;
        mDestNumber = number;
        int len = mDestNumber.Length;

        if (len > mNumberValue.Length)
        {
            resetNumber(len, mNumberValue);
        }

        //开始变化的最后一数字
        mChangeCount = mCtrlObject.Count;

        // The first slot flickers for a full mEveryNumberChangeTime before it settles.
        mCurTime = mEveryNumberChangeTime;
    }
}
