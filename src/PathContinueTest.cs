using UnityEngine;

public class PathContinueTest : MonoBehaviour {
	// Use this for initialization
    private Animation anim;
	void Start () {
        anim = gameObject.GetComponent<Animation>();
        // Logs whether "quan1" is playing; this needs an Animation component, or anim is null and
        // the calls fail.
        Debug.Log(anim.IsPlaying("quan1"));
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log(anim.IsPlaying("quan1"));
	}
}
