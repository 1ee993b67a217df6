/*
 * Radio-style button group: selectBut shows the "selected" child on the chosen button and the
 * "nomoral" child on all the others.
 */
using UnityEngine;

public class butC : MonoBehaviour {
    public Transform[] buts;
    public int num;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void selectBut( int index)
    {
        if (buts==null||buts.Length < 2)
        {
            return;
        }
        // num holds the current selection (0 unless set in the inspector), so choosing it again is
        // skipped. FindChild looks only at direct children.
        if (num != index)
        {
            num = index;
            Debug.Log(index);
            for (int i = 0; i < buts.Length; i++)
            {
                buts[i].FindChild("nomoral").gameObject.SetActive(true);
                buts[i].FindChild("selected").gameObject.SetActive(false);
            }
            buts[index].FindChild("nomoral").gameObject.SetActive(false);
            buts[index].FindChild("selected").gameObject.SetActive(true);
        }
    }
}
