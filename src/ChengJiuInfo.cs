/*
 * Keeps sprite, label and button references for one task row.
 */
using UnityEngine;

public class ChengJiuInfo : MonoBehaviour
{
    public UISprite[] Image;
    public UILabel2[] label;
    public GameObject[] button;

    public void show(TaskTemplateData task)
    {
    }

    

}
