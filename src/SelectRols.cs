/*
 * Switches this object and its active descendants between two render layers: SetShow uses show (8
 * by default) and SetNoShow uses noShow (9). SelctMange and SeatObject call these when a seat is
 * clicked.
 */
using UnityEngine;

public class SelectRols : MonoBehaviour
{

	public GameObject mZ;
	public bool isFree;
	public int show = 8;
	public int noShow = 9;
	public bool showBool = true;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
			
	}
	public void setState()
	{
	}
	public void SetShow()
	{
		Transform[] trans = this.GetComponentsInChildren<Transform>();
		for (int i = 0; i< trans.Length; i++) {
			trans [i].gameObject.layer = show;
		}
	}
	public void SetNoShow()
	{
		Transform[] trans = this.GetComponentsInChildren<Transform>();
		for (int i = 0; i< trans.Length; i++) {
			trans [i].gameObject.layer = noShow;
		}
	}
}
