using UnityEngine;

/// <summary>
/// Holds a clip only; there is no behaviour.
/// </summary>
public class SoundPlay : MonoBehaviour {

	public AudioClip open;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnMouseDown()
	{
	}
}
