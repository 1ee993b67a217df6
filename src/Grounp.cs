/*
 * Implements a tab switcher. Each GounpTitle forwards a mouse click to its Grounp. Grounp matches
 * the clicked tab by name and records the wanted index. On the next Update, Grounp resets every
 * tab to its normal look, hides every page, then selects the tab and page at that index. sps and
 * games are parallel arrays: tab i shows page i.
 */
using UnityEngine;

public class GounpTitle : MonoBehaviour
{
	/// <summary>
	/// Must be set before a click arrives, because OnMouseDown dereferences it.
	/// </summary>
	public Grounp perant = null;
	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Unity only sends OnMouseDown to objects that have a collider.
	/// </summary>
	void OnMouseDown()
	{
		perant.onChangeGround(this);
	}
}

/// <summary>
/// ExecuteInEditMode makes Update run in the editor too, so changing needIndex in the inspector
/// switches the page without playing.
/// </summary>
[ExecuteInEditMode]
public class Grounp : MonoBehaviour 
{
	public Transform[] sps;
	public NextItem[] items;
	
	public int needIndex = 0;
	/// <summary>
	/// Starts at -1 so the first Update always applies needIndex, which defaults to 0.
	/// </summary>
	public int index = -1;
	
	public GameObject[] games;
	// Use this for initialization
	void Start () 
	{     
		items=GetComponentsInChildren<NextItem>();
		for(int i=0;i<sps.Length;++i)
		{
			GounpTitle title=sps[i].GetComponent<GounpTitle>();
			if(title==null)
			{
				sps[i].gameObject.AddComponent<GounpTitle>();
				title=sps[i].GetComponent<GounpTitle>();
				title.perant=this;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(needIndex!=index)
		{
			index=needIndex;
			for(int i=0;i<sps.Length;++i)
			{
				// Each tab transform must have children named "nomoral" and "selected", or
				// FindChild returns null here.
				sps[i].FindChild("nomoral").gameObject.SetActive(true);
				sps[i].FindChild("selected").gameObject.SetActive(false);
				games[i].gameObject.SetActive(false);
			}
			sps[index].FindChild("nomoral").gameObject.SetActive(false);
			sps[index].FindChild("selected").gameObject.SetActive(true);
			games[index].SetActive(true);
		}
	}
	
	public void onChangeGround(GounpTitle itme)
	{
		// Both of these tab names close the panel through GameData.HideIdtPanel before the switch.
		if(itme.transform.name == "ChuanGong" || itme.transform.name == "Equip")
		{
			GameData.HideIdtPanel(); 
		}
		
		for(int i=0;i<sps.Length;++i)
		{
			if(sps[i].transform.name.Equals(itme.transform.name)&&needIndex!=i)
			{
				needIndex=i;
				// index changes only in Update, so at this point games[index] is still the page
				// that is currently shown.
				NextItem it=games[index].GetComponentInChildren<NextItem>();
				if(it!=null)
				{
				    it.Fun();
				}
			}
		}
		
	}
	
}
