// Stand-in for NGUI's widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture) and their UIAtlas and UIFont: they hold what the game sets; nothing is drawn.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of everything NGUI draws; alpha is the alpha of color.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>
    /// Sizes the widget to its art; the stand-in has no art, so this changes nothing.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }

    /// <summary>
    /// Rebuilds the widget's geometry when it changed; the stand-in builds none, so this reports no change.
    /// </summary>
    public virtual bool OnUpdate()
    {
        return false;
    }
}

/// <summary>
/// A sprite named spriteName from atlas; fillAmount is the filled part, from 0 to 1.
/// </summary>
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A UISprite drawn with stretched borders.
/// </summary>
public class UISlicedSprite : UISprite
{
}

/// <summary>
/// Text in font. relativeSize is the text's size in font units: the longest line's length in characters by the number of lines.
/// </summary>
public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    public UIFont font;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public int lineWidth = 0;
    public int mSpacingX = 0;
    public int mSpacingY = 0;

    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Vector2 relativeSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            return new Vector2(longest, lines.Length);
        }
    }
}

/// <summary>
/// A texture. aynascMainTexture is the game's own addition: the texture's location as IconManager returns it
/// (a string array), kept as set; loading it is left out, since nothing is drawn.
/// </summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;
    public string[] aynascMainTexture;
}

/// <summary>
/// A sprite sheet; spriteList holds its sprite names.
/// </summary>
public class UIAtlas : MonoBehaviour
{
    public List<string> spriteList = new List<string>();

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> list = new BetterList<string>();
        foreach (string name in spriteList)
        {
            list.Add(name);
        }
        return list;
    }
}

/// <summary>
/// A font for UILabel; the game's labels use its dynamic (system) font form.
/// </summary>
public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
    public int dynamicFontSize = 16;
    public FontStyle dynamicFontStyle = FontStyle.Normal;
    public int horizontalSpacing = 0;
}
