/*
 * Keeps the event handlers handed to Show and a static reference to one shown instance.
 * CloseSuccessZhaolanPrf destroys that instance and clears the reference.
 */
using UnityEngine;
using System;

public class SuccessZhaolanPrf : MonoBehaviour
{
   
    private EventHandler[] handlers;
    public static GameObject successZhaolanPrf;
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(params EventHandler[] handlers)
    {
        this.handlers = handlers;
    }

    #region 静态方法
    public static void CreateSuccessZhaolanPrf()
    {
        if (successZhaolanPrf == null)
        {
        }
    }

    public static void CloseSuccessZhaolanPrf()
    {
        if (successZhaolanPrf != null)
        {
            GameObject temp = successZhaolanPrf;
            // The static field is cleared before Destroy, so a later create call finds no instance
            // even though Unity removes the object only at the end of the frame.
            successZhaolanPrf = null;
            GameObject.Destroy(temp);
        }
    }

    #endregion


}
