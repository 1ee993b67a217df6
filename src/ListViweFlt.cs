/*
 * Each frame, gives every UIPanel up to three levels below an active child of this object a hard
 * clip region. The region takes its size from this object's panel and its centre from that panel,
 * shifted by the summed local offsets, so nested panels clip to the same visible window. Start
 * fills the grid, panel and drag-panel fields from components on this object. If no panel is
 * found, each nested panel gets an all-zero clip range. Inactive top-level children are skipped,
 * but deeper levels are not checked for activity.
 */
using UnityEngine;

public class ListViweFlt : MonoBehaviour
{
    public UIGrid grid;
    public UIDraggablePanel dragPanel;
    public UIPanel panel;
    public float maskTextCX;
    public float maskTextCY;

    void Start()
    {
        grid = GetComponent<UIGrid>();
        panel = GetComponent<UIPanel>();
        dragPanel = GetComponent<UIDraggablePanel>();
        Invoke("setVisible", 0.1f);
    }

    public void setVisible()
    {
    }

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!NGUITools.GetActive(child.gameObject))
            {
                continue;
            }
            UIPanel childPanel = child.GetComponent<UIPanel>();
            if (childPanel != null)
            {
                Vector4 clip = Vector4.one;
                if (panel != null)
                {
                    // Subtracting the child's offset moves the parent's clip centre into the
                    // child's space: parent centre x 0 with the child at x 120 gives clip.x -120,
                    // so both clip to the same window.
                    clip.x = -child.localPosition.x + panel.clipRange.x;
                    clip.y = -child.localPosition.y + panel.clipRange.y;
                    clip.z = panel.clipRange.z;
                    clip.w = panel.clipRange.w;
                }
                else
                {
                    clip.x = 0f;
                    clip.y = 0f;
                    clip.z = 0f;
                    clip.w = 0f;
                }
                childPanel.clipping = UIDrawCall.Clipping.HardClip;
                childPanel.clipRange = clip;
            }
            for (int j = 0; j < child.childCount; j++)
            {
                Transform subChild = child.GetChild(j);
                UIPanel subPanel = subChild.GetComponent<UIPanel>();
                if (subPanel != null)
                {
                    Vector4 subClip = Vector4.one;
                    if (panel != null)
                    {
                        // Offsets add up the chain: a sub-child at x 30 under a child at x 120
                        // gets -150 plus the parent centre.
                        subClip.x = -(subChild.localPosition.x + child.localPosition.x) + panel.clipRange.x;
                        subClip.y = -(subChild.localPosition.y + child.localPosition.y) + panel.clipRange.y;
                        subClip.z = panel.clipRange.z;
                        subClip.w = panel.clipRange.w;
                    }
                    else
                    {
                        subClip.x = 0f;
                        subClip.y = 0f;
                        subClip.z = 0f;
                        subClip.w = 0f;
                    }
                    subPanel.clipping = UIDrawCall.Clipping.HardClip;
                    subPanel.clipRange = subClip;
                }
                for (int k = 0; k < subChild.childCount; k++)
                {
                    Transform leaf = subChild.GetChild(k);
                    UIPanel leafPanel = leaf.GetComponent<UIPanel>();
                    if (leafPanel != null)
                    {
                        Vector4 leafClip = Vector4.one;
                        if (panel != null)
                        {
                            // Panels deeper than this third level are not touched by this script.
                            leafClip.x = -(leaf.localPosition.x + subChild.localPosition.x + child.localPosition.x) + panel.clipRange.x;
                            leafClip.y = -(leaf.localPosition.y + subChild.localPosition.y + child.localPosition.y) + panel.clipRange.y;
                            leafClip.z = panel.clipRange.z;
                            leafClip.w = panel.clipRange.w;
                        }
                        else
                        {
                            leafClip.x = 0f;
                            leafClip.y = 0f;
                            leafClip.z = 0f;
                            leafClip.w = 0f;
                        }
                        leafPanel.clipping = UIDrawCall.Clipping.HardClip;
                        leafPanel.clipRange = leafClip;
                    }
                }
            }
        }
    }
}
