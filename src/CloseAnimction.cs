/*
 * Runs four animations one after another by chaining Invoke calls. First diban, then getGoods,
 * then zdl, each waiting out the previous one's time, and finally the wz animation. Each time the
 * object is enabled, OnEnable hides the last three parts.
 */
using UnityEngine;

public class CloseAnimction : MonoBehaviour {
	public Transform diban;	
	public float dibanTime;	
	public Vector3 dibanState;
	
	public Transform getGoods;
	public float getTimer;
	public Vector3 getState;
	
	public Transform zdl;
	public float zdlTimer;
	public Vector3 zdlState;
	
	public int getType;
	
	public Transform wz;
	public float wzTime1;
	public float wzTime2;
	public float wzTime3;
	public Vector3 wzState;
	public Vector3 wzMin;
	public Vector3 wzBig;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void StartAnimction()
	{
		// The target's current localPosition goes in the argument slot where Bigteext passes
		// moToPo. GetGoods1 and Zdl follow the same pattern.
		AnimctionTools.MoveAnimction(dibanTime,dibanState,diban.localPosition,diban);
		Invoke("GetGoods1",dibanTime);
	}
	public void GetGoods1()
	{
		AnimctionTools.MoveAnimction(getTimer,getState,getGoods.localPosition,getGoods);
		Invoke("Zdl",getTimer);
	}
	public void Zdl()
	{
		AnimctionTools.MoveAnimction(zdlTimer,zdlState,zdl.localPosition,zdl);
		Invoke("Wz",zdlTimer);
	}
	public void Wz()
	{
		AnimctionTools.ImpressAnimction(wzState,wzMin,wzBig,wzTime1,wzTime2,wzTime3,wz);
	}
	void OnEnable()
	{
		getGoods.gameObject.SetActive(false);
		zdl.gameObject.SetActive(false);
		wz.gameObject.SetActive(false);
	}
}
