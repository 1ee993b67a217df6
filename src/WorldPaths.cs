/*
 * A Unity component whose mouse-drag handler is empty, so dragging it has no effect.
 */
using UnityEngine;

public class WorldPaths : MonoBehaviour {

    void OnMouseDrag()
    {
    }
}
