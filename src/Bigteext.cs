/*
 * Shows a row of per-character sprites. StartMove passes motion and scale settings to
 * AnimctionTools and fills one wz sprite per character of names. After moveSpeed seconds it widens
 * Background's clip region step by step. Inisivble undoes all of this and deactivates the object,
 * so it is the reset to run before the next StartMove.
 */
using UnityEngine;

public class Bigteext : MonoBehaviour {
	
	public UIPanel Background;
	public float moveSpeed;
	public float PanelSpeed;
	public float witeTime;
	public UISprite[] wz;
	public float scaleSpeed;
	public float PanelTo;
	public Vector3 state;
	public Vector3 state1;
	public Vector3 state2;
	public float time;
	public float time1;
	public float time2;
	public Vector3 startPo;
	public Vector3 moToPo;
	public Transform wzPo;

	public float InitData;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void StartMove(string names)
	{
		AnimctionTools.MoveAnimction(moveSpeed,startPo,moToPo,transform);
		AnimctionTools.ImpressAnimction(state,state1,state2,time,time1,time2,transform);
		// Each extra character shifts the row 50 units left, so a 3-character name puts wzPo at x
		// = -100. wz needs at least names.Length entries.
		wzPo.localPosition=new Vector3(-50*(names.Length-1),0,0);
		for (int i=0; i<names.Length;i++)
		{
			wz[i].gameObject.SetActive(true);
			wz[i].spriteName=names.Substring(i,1);
		}
		Invoke("ShowBackground",moveSpeed);
	}
	public void ShowBackground ()
	{
		// Runs every 0.01 s and adds PanelSpeed to clipRange.x until x reaches 0. Starting from
		// -100 with a PanelSpeed of 25, it takes four steps.
		if (Background.clipRange.x<0)
		{
			Background.clipRange=new Vector4(Background.clipRange.x+PanelSpeed,Background.clipRange.y,Background.clipRange.z,Background.clipRange.w);
			Invoke("ShowBackground",0.01f);
		}
	}
	public void Inisivble()
	{
		for (int i=0;i<wz.Length;i++)
		{
			wz[i].gameObject.SetActive(false);
		}
		transform.localPosition=new Vector3(-1020,0,0);
		Background.clipRange=new Vector4(InitData,Background.clipRange.y,Background.clipRange.z,Background.clipRange.w);
		gameObject.SetActive(false);
	}
}
