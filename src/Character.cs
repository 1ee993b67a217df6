using UnityEngine;

/// <summary>
/// Adds nothing to UnityObject.
/// </summary>
public class Character : UnityObject {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
