using UnityEngine;

/// <summary>
/// npcObject
/// </summary>
public class NPCObject : MonoBehaviour {
	// Use this for initialization
	void Start () { 
	}
	// Update is called once per frame
	void Update () {
    }
}
