using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the persistent UI: its children are the UILayerRoot layers 0 to 9 that systems open
/// their windows into. It also ticks the UI systems registered with addTicksCall, once a frame.
/// </summary>
public class EEUIRoot : MonoBehaviour
{
	public static EEUIRoot sInstance;

	/// <summary>
	/// Static, so systems created before the root exists are ticked once it does.
	/// </summary>
	private static List<UIInterface> sTicksCalls = new List<UIInterface>();

	void Awake()
	{
		sInstance = this;
	}

	void Update()
	{
		for (int i = 0; i < sTicksCalls.Count; i++)
		{
			sTicksCalls[i].onUpdate(Time.deltaTime);
		}
	}

	/// <summary>
	/// The layer with this index, or null when there is no root or no such layer.
	/// </summary>
	public static UILayerRoot getLayer(int index)
	{
		if (sInstance == null)
		{
			return null;
		}
		foreach (UILayerRoot layer in sInstance.GetComponentsInChildren<UILayerRoot>(true))
		{
			if (layer.layerIndex == index)
			{
				return layer;
			}
		}
		return null;
	}

	/// <summary>
	/// The layer that holds go, or null when go is under none.
	/// </summary>
	public static UILayerRoot getUILayer(GameObject go)
	{
		if (go == null)
		{
			return null;
		}
		Transform t = go.transform;
		while (t != null)
		{
			UILayerRoot layer = t.GetComponent<UILayerRoot>();
			if (layer != null)
			{
				return layer;
			}
			t = t.parent;
		}
		return null;
	}

	public static void addTicksCall(UIInterface ui)
	{
		if (!sTicksCalls.Contains(ui))
		{
			sTicksCalls.Add(ui);
		}
	}

	/// <summary>
	/// Destroys every window left in the layers; the layers themselves stay.
	/// </summary>
	public static void clear()
	{
		if (sInstance == null)
		{
			return;
		}
		foreach (UILayerRoot layer in sInstance.GetComponentsInChildren<UILayerRoot>(true))
		{
			for (int i = layer.transform.childCount - 1; i >= 0; i--)
			{
				Destroy(layer.transform.GetChild(i).gameObject);
			}
		}
	}
}
