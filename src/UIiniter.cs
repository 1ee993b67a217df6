using UnityEngine;

public class UIiniter : MonoBehaviour {
	
	public GameObject[] Disabled_Objects,Enabled_Objects;
	
	/// <summary>
	/// Runs in Awake, so the listed objects are toggled before any Start runs; null entries are
	/// skipped.
	/// </summary>
	void Awake()
	{
		for (int i=0; i<Disabled_Objects.Length; i++) 
		{
			if(Disabled_Objects[i] != null)
			{
				Disabled_Objects[i].SetActive(false);
			}
		}
		
		
		for (int i=0; i<Enabled_Objects.Length; i++) 
		{
			if(Enabled_Objects[i] != null)
			{
				Enabled_Objects[i].SetActive(true);
			}
		}
	} 
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
