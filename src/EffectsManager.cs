/*
 * Static helpers that instantiate a prefab loaded with Resources.Load from a path. Depending on
 * the overload, they also parent it under a transform at its local origin with unit scale, and
 * attach AutoReleaseObject with a release time. Each overload returns the new GameObject, or null
 * when the loaded asset cannot be cast to GameObject.
 */
using System;
using UnityEngine;
public class EffectsManager
{
	public static GameObject createEffect(string str)
	{
		// Unlike the other overloads, this one neither checks the result nor configures it.
		GameObject game = UnityEngine.Object.Instantiate(Resources.Load(str)) as GameObject;
		return game;
	}

	/// <summary>
	/// Creates the effect.
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="releaseTime">Release time.</param>
	public static GameObject createEffect(string str,float releaseTime)
	{
		GameObject game = UnityEngine.Object.Instantiate(Resources.Load(str)) as GameObject;
		if(game != null)
		{
			// The release time is passed straight to AutoReleaseSelf, which handles the removal.
			AutoReleaseObject autoScript = game.AddComponent<AutoReleaseObject>();
			if(autoScript != null)
				autoScript.AutoReleaseSelf(releaseTime);
		}
		return game;
	}

	public static GameObject createEffect(string str,Transform perant)
	{
		GameObject game = UnityEngine.Object.Instantiate(Resources.Load(str)) as GameObject;
		if(game != null)
		{
			// Setting parent this way keeps the world pose, so the local position and scale are
			// reset afterwards to sit exactly at the parent's origin.
			game.transform.parent = perant;
			game.transform.localPosition = Vector3.zero;
			game.transform.localScale = Vector3.one;
		}
		return game;
	}

	/// <summary>
	/// Creates the effect.
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="str">String.渲染对象</param>
	/// <param name="perant">Perant父对象</param>
	/// <param name="releaseTime">Release time释放时间</param>
	public static GameObject createEffect(string str,Transform perant,float releaseTime)
	{
		// Combines both extras: parenting with a local reset first, then the timed release.
		GameObject game = null;
		game = UnityEngine.Object.Instantiate(Resources.Load(str)) as GameObject;
		if(game != null)
		{
			game.transform.parent = perant;
			game.transform.localPosition = Vector3.zero;
			game.transform.localScale = Vector3.one;
			AutoReleaseObject autoScript = game.AddComponent<AutoReleaseObject>();
			if(autoScript != null)
				autoScript.AutoReleaseSelf(releaseTime);
		}
		return game;
	}

}
