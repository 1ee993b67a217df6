/*
 * Runs a chain of Invoke steps: diban first, then shengji appears and is animated, then each ups
 * entry in turn, then downBan. Start saves the ups' local positions into upsmub. OnEnable resets
 * countUp and hides the parts so the chain can run again.
 */
using UnityEngine;

public class UpAnimction : MonoBehaviour {
	public Transform diban;
	public Transform shengji;
	public Transform[] ups;
	public Vector3[] upsmub;
	public Transform downBan;
	public Vector3 downState;
	public float downTime;
	public float[] spSpeed;
	public float bibanTime;
	public float shengjiTime1;
	public float shengjiTime2;
	public float shengjiTime3;
	public Vector3 shengjiState;
	public Vector3 shengjiMin;
	public Vector3 shengjiMax;
	public Vector3 shengD;
	public int countUp;
	
	// Use this for initialization
	void Start () {
		upsmub=new Vector3[ups.Length];
		for (int i=0;i<ups.Length;i++)
		{
			upsmub[i]=ups[i].localPosition;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void SrartAnimction()
	{
		AnimctionTools.MoveAnimction(bibanTime,new Vector3(1280,0,0),diban.localPosition,diban);
		Invoke("shenJi",bibanTime);
	}
	public void shenJi()
	{
		shengji.gameObject.SetActive(true);
		AnimctionTools.ImpressAnimction(shengjiState,shengjiMin,shengjiMax,shengjiTime1,shengjiTime2,shengjiTime3,shengji);
		// Waits for all three shengji phases; for example, times of 0.2, 0.3 and 0.5 delay Up by 1
		// s.
		Invoke("Up",shengjiTime1+shengjiTime2+shengjiTime3);
	}
	public void Up()
	{
		// countUp advances through ups by one entry per call. The wait after each entry is that
		// entry's own spSpeed: with two ups and spSpeed [0.2, 0.3], the second Up comes 0.2 s
		// later and down follows 0.3 s after that. spSpeed needs an entry for every ups entry.
		AnimctionTools.MoveAnimction(spSpeed[countUp],new Vector3(180,-200,0),upsmub[countUp],ups[countUp]);
		countUp=countUp+1;
		if (countUp<upsmub.Length)
		{
			Invoke("Up",spSpeed[countUp-1]);
		}
		else
		{
			Invoke("down",spSpeed[countUp-1]);
		}
	}
	public void down()
	{
		Debug.Log("进入");
		AnimctionTools.MoveAnimction(downTime,downState,downBan.localPosition,downBan);
	}
	void OnEnable()
	{
		countUp=0;
		for (int i=0;i<ups.Length;i++)
		{
			ups[i].gameObject.SetActive(false);
		}
		shengji.gameObject.SetActive(false);
		downBan.gameObject.SetActive(false);
	}
}
