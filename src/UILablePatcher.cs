/*
 * Adjusts a UILabel. At Start, also in edit mode, it copies Xspacing and Yspacing onto the label's
 * spacing. centerUILablePos moves the object so its text sits centred or right-aligned on the
 * anchor stored in reX and reY.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UILablePatcher : MonoBehaviour {

	public UILabel thisUILabel;

    public int Xspacing;
    public int Yspacing;

    /// <summary>
    /// 是否为 中上对齐文字框
    /// </summary>
    public bool isMidTL = false;

    /// <summary>
    /// 是否为 右上对齐文字框
    /// </summary>
	public bool isRightTL = false;

	/// <summary>
	/// Anchor x for centerUILablePos. The position is recomputed from it on every call, so it must
	/// hold the unshifted position.
	/// </summary>
	public float reX = 0; //记录原来text的x值

	public float reY = 0;//记录原来text的y值
	// Use this for initialization
	void Start () 
    {
		thisUILabel = this.GetComponent<UILabel>();
		if (thisUILabel != null)
		{
			thisUILabel.mSpacingX = Xspacing;
			thisUILabel.mSpacingY = Yspacing;
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void centerUILablePos() 
    {
        if (isMidTL || isRightTL)
        {
            UILabel thislabel = this.gameObject.GetComponent<UILabel>();
            thislabel.OnUpdate();
            string text = this.gameObject.GetComponent<UILabel>().text;
            if (string.IsNullOrEmpty(text))
                return;
            float totalWidth = 0;
            char[] chars = text.ToCharArray();
            CharacterInfo cInfo;
            for (int i = 0; i < chars.Length; i++)
            {
                // Width is the sum of each glyph's width plus the font's horizontalSpacing. A
                // glyph reporting width 0 is estimated: characters 0x4E00 to 0x9EAF count as the
                // full font size, others as half. For example, with size 20 and spacing 1, two
                // such ASCII glyphs give (1+0+10)×2 = 22.
                thislabel.font.dynamicFont.GetCharacterInfo(chars[i], out cInfo, thislabel.font.dynamicFontSize, thislabel.font.dynamicFontStyle);
                totalWidth += thislabel.font.horizontalSpacing + cInfo.width;

                if (cInfo.width == 0)
                {
                    if (chars[i] >= 0x4E00 && chars[i] <= 0x9EAF)
                        totalWidth += thislabel.font.dynamicFontSize;
                    else
                        totalWidth += thislabel.font.dynamicFontSize / 2;
                }
            }

            // A positive lineWidth caps the width. Mid alignment then sets x to reX − width/2 and
            // right alignment to reX − width; for example, reX 100 and width 40 give 80 and 60.
            if (thislabel.lineWidth > 0)
                totalWidth = Mathf.Min(thislabel.lineWidth, totalWidth);

            Vector3 vel = new Vector3(reX, reY, this.transform.localPosition.z);
            if (isMidTL == true)
            {
                this.gameObject.transform.localPosition = new Vector3( ( vel.x - (totalWidth/2) ), vel.y, vel.z);
            }
            else if (isRightTL == true )
            {
                this.gameObject.transform.localPosition = new Vector3((vel.x - totalWidth), vel.y, vel.z);
            }
        }

    }
}
