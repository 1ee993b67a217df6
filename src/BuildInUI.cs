/*
 * Base component for building panels, holding the shared detail panel, a toast popup and the same
 * queue of method names that Update drains through Invoke with a 0.1 second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public  class BuildInUI : MonoBehaviour {
    public BuildConten buildConten;
    public Building build;
    public ArrayList mothd = new ArrayList();
    public GameObject toast;
    // Use this for initialization
    void Start () {
	    
	}
    
    public void Update()
    {
        for (int i = 0; i < mothd.Count; )
        {
            string str = (string)mothd[i];
            mothd.Remove(str);
            Invoke(str, 0.1f);
        }
    }

    public void useMothd(string mothdName)
    {
        this.mothd.Add(mothdName);
    }

    public void Upgrade()
    {

    }
    public void Toast(string str)
    {
        toast.SetActive(true);
        // The text goes to the first UILabel found under the toast object.
        toast.GetComponentInChildren<UILabel>().text = str;
    }

    public void VisibleToast()
    {
        toast.SetActive(false);
    }
}
