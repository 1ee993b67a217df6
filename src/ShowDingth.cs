using UnityEngine;

public class ShowDingth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void setLayer(int layer)
    {
        // Includes this object's own transform; inactive children are not returned, so they keep
        // their layer.
        Transform[] all = GetComponentsInChildren<Transform>();

        for(int i = 0;i<all.Length;i++){
            all[i].gameObject.layer = layer;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
