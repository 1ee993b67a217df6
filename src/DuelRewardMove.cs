using UnityEngine;

/// <summary>
/// Forwards drag and press to humpSliding so this collider can scroll it.
/// </summary>
public class DuelRewardMove : MonoBehaviour {
    public HumpSliding humpSliding;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDrag(Vector2 delta)
    {
        humpSliding.OnDrag(delta);
    }
    public void OnPress(bool press)
    {
        humpSliding.OnPress(press);
    }
}
