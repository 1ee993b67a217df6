using UnityEngine;

public class DuelReward : MonoBehaviour {

    public GameObject resultPanel;

	// Use this for initialization
	void Start () {
        // Tips are suppressed while this panel is open. Close restores them.
        MsgRoot.isTips = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Close()
    {
        MsgRoot.isTips = true;
        if (resultPanel != null)
        {
            resultPanel.SetActive(true);
        }
        Destroy(this.gameObject);
    }
}
