using UnityEngine;

/// <summary>
/// The gate-cleared mark of the gate screen; CensorshipSet shows it when the gate is cleared.
/// </summary>
public class StageComplateView : MonoBehaviour
{
	public void close()
	{
		gameObject.SetActive(false);
	}
}
