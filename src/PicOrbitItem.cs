/*
 * Switches a marker between two sprites. true shows the first and hides the second, false does the
 * reverse, and nothing changes unless exactly two sprites are assigned.
 */
using UnityEngine;

public class PicOrbitItem : MonoBehaviour 
{
    public UISprite[] sprite;

	void Start () 
    {
	    
	}
	
	void Update () 
    {
	    
	}

    /// <summary>
    /// 设置对象图片
    /// </summary>
    public void SetSprite(bool isNone)
    {
        if (sprite != null && sprite.Length == 2)
        {
            if (isNone)
            {
                sprite[0].gameObject.SetActive(true);
                sprite[1].gameObject.SetActive(false);
            }
            else
            {
                sprite[0].gameObject.SetActive(false);
                sprite[1].gameObject.SetActive(true);
            }
            print(this.gameObject.name);
        }
    }
}
