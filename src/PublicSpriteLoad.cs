/*
 * Loads the atlas resName from the public.data bundle, falling back to Resources under
 * GUI/Public/resName, and assigns it to this object's UISprite. It also sets spriteName when that
 * is non-empty. No request is made when the object has no UISprite.
 */
using UnityEngine;using System;using System.Collections.Generic;

/// <summary>
/// 加载UISprite图集,所有的图集位于Resources/GUI
/// </summary>
public class PublicSpriteLoad : MonoBehaviour
{
    public string resName;

    public string spriteName;
    
    private UISprite sprite;
    
    // Use this for initialization
    void Start()
    {
        sprite = gameObject.GetComponent<UISprite>();
        if(sprite)
            ResManager.createRes("WXQY/assets/public.data", resName, "GUI/Public/"+resName, onLoadOK);
    }
    
    /// <summary>  
    /// 资源加载完成回调 
    /// </summary>  
    void onLoadOK(UnityEngine.Object resObj,params object[] parm)
    {
        if (resObj)
        {
            Debug.Log(resName);
            if (sprite != null)
            {
                // The cast expects the loaded object to be a GameObject carrying a UIAtlas.
                sprite.atlas = ((GameObject) (resObj)).GetComponent<UIAtlas>();
                if (spriteName != null && spriteName.Length > 0)
                {
                    sprite.spriteName = spriteName;
                }
            }
        }
    }
}
