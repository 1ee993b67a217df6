/*
 * Keeps one popup instance in the static revoltPrf field and stores the handlers passed to Show.
 * CloseRevoltPrf clears the field before destroying the object, so the static reference is null
 * from that call on.
 */
using UnityEngine;

public class RevoltPrf : MonoBehaviour
{
    private System.EventHandler[] handlers;
    public static GameObject revoltPrf;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Show(params System.EventHandler[] handlers)
    {
        this.handlers = handlers;
    }
    public static void CreateRevoltPrf()
    {
        if (revoltPrf == null)
        {
        }
    }
    public static void CloseRevoltPrf()
    {
        if (revoltPrf != null)
        {
            GameObject waitForDestory = revoltPrf;
            revoltPrf = null;
            DestroyObject(waitForDestory);
        }
    }
}
