/*
 * Routes a prompt to one of two dialogs by message type, activating that dialog and deactivating
 * the other.
 */
using UnityEngine;

public class PromptDialogBoxManager : MonoBehaviour {
	
	public GameObject[] managers;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show(MsgItem msg, string mv)
	{
		// Pay and yuanbao prompts use managers[0] and also clear MsgRoot.isTips, which lets
		// MsgRoot.Tips run; every other type uses managers[1].
		if (msg.Type == MsgType.pay || msg.Type == MsgType.yuanbao)
		{
            managers[0].GetComponent<FirsCongzhiManager>().Show(msg, mv);
            managers[0].SetActive(true);
            managers[1].SetActive(false);
            MsgRoot.isTips = false;
		}
        else
        {
            managers[1].GetComponent<JingliTiliManager>().Show(msg, mv);
            managers[1].SetActive(true);
            managers[0].SetActive(false);
        }
	}
}
