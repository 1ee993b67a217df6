/*
 * Loads a texture into this object's UITexture when it starts. getTexture turns the configured url
 * into an IconManager resource base and resource path, then asks ResManager for url + textureName.
 * onLoadOK assigns the result.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class TextureLoad : MonoBehaviour {

	public string url;
	public string textureName;
	public string resPath;
	
	private UITexture texture;
	private bool isGet;


	// Use this for initialization
	void Start () {
		
		// Without a UITexture, getTexture does nothing.
		texture = GetComponent<UITexture>();
		getTexture();

	}
	
	private void onLoadOK(UnityEngine.Object resObj, params object[] parm)
	{
		isGet = false;
		if (resObj)
		{
			Debug.Log(textureName);
			if(texture != null)
			{
				// A loaded object that is not a Texture2D sets mainTexture to null.
				texture.mainTexture = resObj as Texture2D;
			}
		}
	}

	//获取图片
	public void getTexture()
	{
		if (texture != null)
		{
            // An empty url falls back to the other-resources paths. Known folder names map to
            // IconManager paths, and any other url keeps its value together with the inspector's
            // resPath.
            if (string.IsNullOrEmpty(url))
            {
                url = IconManager.OtherResPath;
                resPath = IconManager.getOtherIconPath();
            }
            else
            {
                // url is overwritten with the mapped value, so a later call switches on that value
                // instead.
                switch (url)
                {
                    case "GUI/Gaine/Ren1":
                        url = IconManager.RoleImgResPath;
                        resPath = IconManager.getRoleImgPath();
                        break;
                    case "2DTextures/BuildTitle":
                        url = IconManager.BuildTitleResPath;
                        resPath = IconManager.getNameTitlePath();
                        break;
                    case "2DTextures/backCopyName":
                        url = IconManager.BackcopyNameResPath;
                        resPath = IconManager.getBackCopyNamePath();
                        break;
                    case "2DTextures/other":
                        url = IconManager.OtherResPath;
                        resPath = IconManager.getOtherPath();
                        break;
                    case "2DTextures/Sp":
                        url = IconManager.SkillNameResPath;
                        resPath = IconManager.getSkillNamePath();
                        break;
                    default:
                        break;
                }
            }

            ResManager.createRes(resPath, textureName, url + textureName, onLoadOK, null);
		}
	}
}
