// Stand-in for NGUI's UIPanel, UIDrawCall.Clipping, UIGrid, UIDraggablePanel and UIDragPanelContents: panels keep their values, grids lay children out, drags move the panel.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Where the stand-in would draw; only the clipping kind is used.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        HardClip,
    }
}

/// <summary>
/// Groups widgets. clipRange is the visible window: centre in x and y, size in z and w.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 clipRange = Vector4.zero;
    public Vector2 clipSoftness = new Vector2(40f, 40f);

    float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// Lays its children out in cells of cellWidth by cellHeight, maxPerLine to a line (0: one line).
/// The game's own additions (isCutObjects and the mDragTo* settings) are held as set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool isCutObjects = false;
    public bool mDragToEndFlag = false;
    public bool mDragToIndexFlag = false;
    public int mDragMaxCountInOnePage = 3;
    public int mDragToIndex = 0;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Places the active children (all of them when hideInactive is off), by name when sorted.
    /// </summary>
    public void Reposition()
    {
        Place(hideInactive);
    }

    /// <summary>
    /// Places every child, active or not.
    /// </summary>
    public void RepositionByAll()
    {
        Place(false);
    }

    void Place(bool skipInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!skipInactive || NGUITools.GetActive(t.gameObject))
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

/// <summary>
/// A panel whose contents are dragged: moving it shifts its local position and moves the panel's clipRange the other way,
/// so the visible window follows. With no content bounds (nothing is drawn) it never springs back by itself.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
    UIPanel mPanel;
    bool mHaveStart;
    Vector3 mStartPos;

    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        mStartPos = transform.localPosition;
        mHaveStart = true;
    }

    void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (mPanel != null)
        {
            Vector4 clip = mPanel.clipRange;
            clip.x -= relative.x;
            clip.y -= relative.y;
            mPanel.clipRange = clip;
        }
    }

    /// <summary>
    /// Moves the contents to local position pos.
    /// </summary>
    public virtual void springToPos(Vector3 pos)
    {
        MoveRelative(pos - transform.localPosition);
    }

    public void dragToPos(Vector3 pos)
    {
        springToPos(pos);
    }

    /// <summary>
    /// Moves the contents to local height y.
    /// </summary>
    public void dragToPos(float y)
    {
        Vector3 pos = transform.localPosition;
        pos.y = y;
        springToPos(pos);
    }

    /// <summary>
    /// Back to where the contents began.
    /// </summary>
    public void dragToFront()
    {
        if (mHaveStart)
        {
            springToPos(mStartPos);
        }
    }

    /// <summary>
    /// The end is the far edge of the contents' bounds, which the stand-in does not have: this stays put.
    /// </summary>
    public void dragToEnd()
    {
    }

    /// <summary>
    /// The stand-in has no scroll bars to refresh.
    /// </summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
    }

    /// <summary>
    /// Press and release have no spring to start or stop in the stand-in.
    /// </summary>
    public virtual void Press(bool pressed)
    {
    }

    public virtual void Drag(Vector2 delta)
    {
        if (enabled)
        {
            MoveRelative(new Vector3(delta.x, delta.y, 0f));
        }
    }

    /// <summary>
    /// A mouse wheel scroll; there is no wheel in the stand-in.
    /// </summary>
    public virtual void Scroll(float delta)
    {
    }
}

/// <summary>
/// Passes presses and drags on an item to the UIDraggablePanel that holds it.
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null)
        {
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Drag(delta);
        }
    }
}
