/*
 * On Start, switches to 1280x720 full screen when the screen is taller than 720 pixels. On the
 * second Update it sets 30 fps, collects child cameras and sets their orthographic size to |bX /
 * screen width|. In the same frame it instantiates the prefab at path taph. frames then stops at
 * 2, so that setup runs once.
 */
using System;
using UnityEngine;
/*
    加载后给予环境
 */
public class XuanRanLoad : MonoBehaviour
{
    public string taph;
    private int frames = 0;
    public float bX;
    public float bY;
    public float nowX;
    public float nowY;
    public float tempX;
    float tempY;
    public Camera[] cameras;
    private bool isFist = true;

    void Start()
    {

        if (Screen.height > 720)
        {
            Screen.SetResolution(1280, 720, true, 30);
        }
    }
    public void SetCamera()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].orthographicSize = tempX;
        }
    }
    void Update()
    {

        // frames starts at 0, so this block runs on the second Update and never again.
        if (frames == 1)
        {
            Application.targetFrameRate = 30;
            cameras = this.GetComponentsInChildren<Camera>();
            nowX = Screen.width;
            // nowY is width times 9/16, e.g. width 1280 gives 720.
            float temp = nowX / 16f;
            nowY = temp * 9f;
            // E.g. bX 640 and screen width 1280 give an orthographic size of 0.5 for every child
            // camera.
            tempX = Mathf.Abs(bX / nowX);
            SetCamera();

            try
            {
                // An error from a missing or non-GameObject resource is logged instead of stopping
                // Update.
                GameObject.Instantiate(Resources.Load(taph) as GameObject);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        if (frames < 2)
        {
            frames += 1;
        }
    }
}
