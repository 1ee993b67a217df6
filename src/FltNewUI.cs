using UnityEngine;

public class FltNewUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Only screens taller than 720 are capped, to windowed 1280×720 at 60 Hz.
        if (Screen.height > 720)
        {
            Screen.SetResolution(1280, 720, false, 60);
        }
        Application.LoadLevel("Login1");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
