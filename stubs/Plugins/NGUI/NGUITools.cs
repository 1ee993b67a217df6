// Stand-in for NGUI's NGUITools, UICamera and BetterList<T>: the helpers and statics the game calls.
using UnityEngine;

/// <summary>
/// Static helpers over GameObjects.
/// </summary>
public static class NGUITools
{
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// A new empty child of parent, on parent's layer, at local position 0 and scale 1.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// The first T on go or on one of its parents, or null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts go and all its children on layer.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// Tells go's widgets that their panel may have changed; the stand-in draws nothing, so there is nothing to tell.
    /// </summary>
    public static void MarkParentAsChanged(GameObject go)
    {
    }
}

/// <summary>
/// The camera that turns touches into NGUI events; lastHit is what the last touch hit (nothing, with no input).
/// </summary>
public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
}

/// <summary>
/// NGUI's list: size items in an array that grows.
/// </summary>
public class BetterList<T>
{
    T[] buffer = new T[0];
    public int size = 0;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length)
        {
            System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
        }
        buffer[size++] = item;
    }
}
