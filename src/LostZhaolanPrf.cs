/*
 * Keeps one popup instance in the static lostZhaolanPrf field and stores the event handlers passed
 * to Show. CloseLostZhaolanPrf clears the field before destroying the object, so the static
 * reference is null from that call on.
 */
using UnityEngine;

public class LostZhaolanPrf : MonoBehaviour
{
    private System.EventHandler[] handlers;
    public static GameObject lostZhaolanPrf;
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
    public static void CreateLostZhaolanPrf()
    {
        if (lostZhaolanPrf == null)
        {
        }
    }
    public static void CloseLostZhaolanPrf()
    {
        if (lostZhaolanPrf != null)
        {
            GameObject waitForDestory = lostZhaolanPrf;
            lostZhaolanPrf = null;
            DestroyObject(waitForDestory);
        }
    }
}
