/*
 * Shows the one entry of panles whose index equals the integer value of a TiGuanType and hides the
 * rest, so a value outside the array hides every page.
 */
using UnityEngine;

public class Navigation : MonoBehaviour
{

    // Use this for initialization
    public GameObject[] panles;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void NavToPage(TiGuanType type)
    {
        if (panles != null)
        {
            for (int i = 0; i < panles.Length; i++)
            {
                if ((int)type == i)
                {
                    panles[i].SetActive(true);
                }
                else
                {
                    panles[i].SetActive(false);
                }
            }
        }
    }
}
