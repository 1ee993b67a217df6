using UnityEngine;

/// <summary>
/// Holds inspector references. panelsId is static, so all instances share it.
/// </summary>
public class WorldBoomtData : MonoBehaviour {
	
	public GameObject BuildingMenu;
	public FuncUpData funcUpData;

	public GameObject[] panels;
	public GameObject[] background;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static int panelsId;
}
