using UnityEngine;

public class TestBut : MonoBehaviour {

    public GameObject destoryObj;
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Destroys the target object if one is assigned.
    /// </summary>
    public void Close()
    {
        if (destoryObj != null)
        {
            Debug.Log("kankanlalala");
            Destroy(destoryObj);
        }
    }
    public void OnMouseDown()
    {
        Debug.Log("123LLkASD12");
    }
}
