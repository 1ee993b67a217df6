/*
 * Instantiates the MsgRoot prefab once per run, on the first Start of any instance, and gives its
 * HTTPNano this component's serverId.
 */
using UnityEngine;

public class preLoadMsgRootAndNano : MonoBehaviour {

    public int serverId=1;
    /// <summary>
    /// Static, so later instances and scene reloads skip the load.
    /// </summary>
    static bool isLoadMsgRoot = true;
	// Use this for initialization
	void Start () {
        if (isLoadMsgRoot)
        {
            GameObject go = Instantiate(Resources.Load("Tools/MsgRoot")) as GameObject;
            if (go)
            {
                HTTPNano mNano = go.GetComponentInChildren<HTTPNano>();
                if (mNano)
                {
                    mNano.ServerId = serverId;
                }
            }
            isLoadMsgRoot = false;
        }
	}
}
