/*
 * Spawns and removes the battle effects for one fighter. Each public trigger starts a coroutine
 * that instantiates a prefab at an anchor transform. The coroutine turns the prefab for a hero on
 * the right side and may detach it from the anchor. The spawned objects are kept in fields so the
 * delete methods can destroy them later. Two of the deletes are queued by method name and then run
 * from Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BZ : MonoBehaviour {


	public GameObject hitMin;
	public GameObject hitBig;
	public GameObject tx2;
	public Transform tex1Transform;
	public Vector3 po;
	public GameObject tempTx;
	public BattleInfo myWar;
	WarAnimctionMange animction;
	public GameObject minEffect;
	public GameObject bigEffect1;
	public GameObject bigEffect2;
	public GameObject minMode;
	public GameObject bigMode1;
	public GameObject bigMode2;
	public Transform minLcaol;
	public Transform minLcaol1;
	public Transform minLcaol2;
	public bool minBool1;
	public bool maxBool1;
	public bool maxBool2;
	/// <summary>
	/// Holds the names of methods waiting to be called through Invoke. useMothd fills it, and
	/// Update empties it every frame.
	/// </summary>
	public ArrayList mothd = new ArrayList();
	// Use this for initialization
	void Start () {
		animction = GetComponent<WarAnimctionMange>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// The index never advances. Each pass removes the front entry, so the loop ends once the
		// list is empty. Every queued name runs 0.1 seconds later.
		for(int i=0;i<mothd.Count;){
			string str = (string)mothd[i];
			mothd.Remove(str);
			Invoke(str,0.1f);
		}
	}

	public void useMothd(string mothdName){

		mothd.Add(mothdName);
	}
	public void Tx1(){
		StartCoroutine("MakeTx");
	}
	public IEnumerator MakeTx(){
						// A skillSort of 1 picks the small hit prefab, and any other value picks
						// the big one. The code parents the effect, zeroes its position, then
						// unparents it. This leaves the effect at the anchor's world position
						// without following it. The effect is destroyed after 1.8 seconds.
						if (myWar.skillSort == 1) {
								
								GameObject withdraw = Instantiate (hitMin) as GameObject;
								withdraw.transform.parent = tex1Transform;
								withdraw.transform.localPosition = Vector3.zero;
								withdraw.transform.parent = null;
								Destroy (withdraw, 1.8f);
						} else {
								GameObject withdraw2 = Instantiate (hitBig) as GameObject;
								withdraw2.transform.parent = tex1Transform;
								withdraw2.transform.localPosition = Vector3.zero;
								withdraw2.transform.parent = null;
								Destroy (withdraw2, 1.8f);
						}

		yield return 1;
	}

	public void Tx2(){
		StartCoroutine("Tx2_1");
	}
	public IEnumerator Tx2_1(){
		
		tempTx = Instantiate(tx2)as GameObject;
		tempTx.transform.parent = null;
		// tempTx is placed at the shared DZWZ.DaZhaoWeiZi position, and only xh removes it.
		tempTx.transform.position = DZWZ.DaZhaoWeiZi;
		yield return 1;
	}


	public void MakeMin(){
		StartCoroutine("MakeMin_1");
	}

	public IEnumerator MakeMin_1(){
		minEffect = Instantiate(minMode)as GameObject;		
		minEffect.transform.parent = minLcaol;
        minEffect.transform.localPosition = Vector3.zero;
		minEffect.transform.localScale = Vector3.one;
		if(animction!=null ){

            // A hero on Po.Right gets the effect turned 180 degrees around the up axis, which
            // mirrors it.
            if (animction.hero.po == WarObject.Po.Right)
            {
                minEffect.transform.Rotate(Vector3.up * 180);
            }
		}
		if(minBool1){

			
			// With minBool1 set, the effect stays where it spawned instead of moving with
			// minLcaol.
			minEffect.transform.parent = null;

		}
		yield return 1;
	}

	public void MakeBig1(){
		StartCoroutine("MakeBig1_1");
	}
	public IEnumerator MakeBig1_1(){
		bigEffect1 = Instantiate(bigMode1)as GameObject;		
		bigEffect1.transform.parent = minLcaol1;
        bigEffect1.transform.localPosition = Vector3.zero;
        bigEffect1.transform.localScale = Vector3.one;
		if(maxBool1)
		{
		}

		if(animction!=null ){

            if (animction.hero.po == WarObject.Po.Right)
            {
                bigEffect1.transform.Rotate(Vector3.up * 180);
            }
		}

		yield return 1;
	}

	public void MakeBig2(){
		StartCoroutine("MakeBig2_1");
	}
	public IEnumerator MakeBig2_1(){
		bigEffect2 = Instantiate(bigMode2)as GameObject;		
		bigEffect2.transform.parent = minLcaol2;
        bigEffect2.transform.localPosition = Vector3.zero;
        bigEffect2.transform.localScale = Vector3.one;
		bigEffect2.transform.localRotation = Quaternion.Euler(Vector3.zero);

		if(animction!=null ){

            if (animction.hero.po == WarObject.Po.Right)
            {
                bigEffect2.transform.Rotate(Vector3.up * 180);
            }
		}
		if(maxBool2)
		{
			bigEffect2.transform.parent = null;

		}
		yield return 1;
	}

	public void DeleteMin(){
		useMothd("StartDeleteMin");
	}

	public void DeleteBig1(){
		useMothd("StartDeleteBig1");
	}

	public void DeleteBig2(){

	}
	/// <summary>
	/// This method is run through Invoke by its name string, so renaming it breaks DeleteMin.
	/// </summary>
	public void StartDeleteMin(){
		Destroy(minEffect);
	}

	public void StartDeleteBig1(){
		Destroy(bigEffect1);
	}

	public void StartDeleteBig2(){
		Destroy(bigEffect2);
	}



	public void xh(){
		Destroy(tempTx);
	}
}
