using UnityEngine;

/// <summary>
/// Component with empty lifecycle and click handlers.
/// </summary>
public class BuildObject : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	#region IMonoBehaviour implementation

	void OnMouseDown ()
	{
	}

	#endregion
}
