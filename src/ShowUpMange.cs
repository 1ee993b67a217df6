using UnityEngine;
/// <summary>
/// Holds a SpaceTowy reference and has no behaviour of its own.
/// </summary>
public class ShowUpMange : MonoBehaviour {
	public SpaceTowy space;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
