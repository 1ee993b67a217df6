/*
 * Loads the current scene's root resource when the component starts. Once the resource arrives, it
 * is parented here and the lighting settings from SceneManager.curScene are applied. Lightmaps
 * come from the same resource's bundle, and ambient, fog and camera values are parsed from the
 * row's comma-separated strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneLoad : MonoBehaviour
{
	private void Start()
	{
        // Without a current scene nothing is requested.
        if (SceneManager.curScene != null)
        {
            string resPath = SceneManager.curScene.resPath;
            ResManager.createRes(resPath, "sceneRoot", string.Empty, onLoadOK, null);
        }
	}

	private void onLoadOK(UnityEngine.Object resObj, params object[] parm)
	{
		// Lightmaps, fog and camera are only applied when a resource arrived.
		if (resObj != null)
		{
			if (resObj)
			{
				GameObject go = UnityEngine.GameObject.Instantiate(resObj) as GameObject;
				if(go)
				{
					go.transform.parent = transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
				}
			}

            ResData res = ResManager.instance.getRes(SceneManager.curScene.resPath);
            List<Texture2D> texs = new List<Texture2D>();
            // Lightmaps are loaded by name, "LightmapFar-0", "LightmapFar-1" and so on, stopping
            // at the first missing one or after 100.
            for (int i = 0; i < 100; ++i)
            {
                Texture2D tex = (res.bundle.Load("LightmapFar-" + i)) as Texture2D;
                if (tex)
                {
                    texs.Add(tex);
                }
                else
                {
                    break;
                }
            }

            int count = texs.Count;
            LightmapData[] dats = new LightmapData[count];
            for (int i = 0; i < count; ++i)
            {
                LightmapData dat = new LightmapData();
                dat.lightmapFar = texs[i];

                dats[i] = dat;
            }
            // Replaces the lightmap list with the far maps found, which may be none.
            LightmapSettings.lightmaps = dats;

            // Colour strings are "r,g,b" with values from 0 to 255, e.g. "255,128,0" becomes (1,
            // 0.502, 0).
            string[] vecs = SceneManager.curScene.ambientLight.Split(',');
            RenderSettings.ambientLight = new Color(float.Parse(vecs[0]) / 255.0f, float.Parse(vecs[1]) / 255.0f, float.Parse(vecs[2]) / 255.0f);

            vecs = SceneManager.curScene.fogColor.Split(',');
            RenderSettings.fogColor = new Color(float.Parse(vecs[0]) / 255.0f, float.Parse(vecs[1]) / 255.0f, float.Parse(vecs[2]) / 255.0f);
            RenderSettings.fogStartDistance = float.Parse(SceneManager.curScene.fogStartDistance);
            RenderSettings.fogEndDistance = float.Parse(SceneManager.curScene.fogEndDistance);
            RenderSettings.fogDensity = float.Parse(SceneManager.curScene.fogDensity);

            // cameraState is "distance,height,angle", where the angle must be an integer; it is
            // only applied when a SmoothFollow exists.
            if (!string.IsNullOrEmpty(SceneManager.curScene.cameraState))
            {
                SmoothFollow sFs = FindObjectOfType(typeof(SmoothFollow)) as SmoothFollow;
                if (sFs)
                {
                    vecs = SceneManager.curScene.cameraState.Split(',');
                    sFs.distance = float.Parse(vecs[0]);
                    sFs.height = float.Parse(vecs[1]);
                    sFs.followAngle = int.Parse(vecs[2]);
                }
            }
		}
	}

}
