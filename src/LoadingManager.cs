using UnityEngine;

public class LoadingManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Turns on the child named "Effect". FindChild returns null if it is missing, and this line
    /// then throws.
    /// </summary>
    public void loadingOver()
    {
        transform.FindChild("Effect").gameObject.SetActive(true);
    }
}
