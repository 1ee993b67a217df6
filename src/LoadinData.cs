using UnityEngine;

public class LoadinData : MonoBehaviour
{
    public string ptah;
	// Use this for initialization
	void Start ()
	{
       
        
	    try
	    {
            GameObject go = Instantiate(Resources.Load(ptah)) as GameObject;
	        // Walks children backwards because unparenting each one shrinks the child list.
	        for (int i = go.transform.GetChildCount() - 1; i >= 0; i--)
	        {
	            go.transform.GetChild(i).parent = null;
	        }
	    }
	    catch (System.Exception e)
	    {
	        // Failures are only logged, so a bad path leaves the scene without the map.
	        Debug.LogError(e.Message);
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
