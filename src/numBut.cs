using UnityEngine;

public class numBut : MonoBehaviour {
    public int num;
    public butC butc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Selects this button's index in the shared selector.
    /// </summary>
    public void doBut()
    {
        butc.selectBut(num);
    }
}
