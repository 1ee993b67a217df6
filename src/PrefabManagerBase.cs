using UnityEngine;

/// <summary>
/// Base for prefab UIs; Open and Close are overridable and do nothing.
/// </summary>
public class PrefabManagerBase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public virtual void Open()
    {

    }

    public virtual void Close()
    {

    }
}
