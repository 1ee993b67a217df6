using UnityEngine;

public class Item : MonoBehaviour 
{
	/// <summary>
	/// Slot number assigned by whoever creates the item.
	/// </summary>
	public int index{get;set;}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
