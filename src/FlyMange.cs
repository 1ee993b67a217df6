/*
 * Drives a two-stage fly-in before a battle. Shortly after Start, the big pair of panels flies in.
 * Each time a FlyUI with wz 0 lands and calls Fun, Make1, Make2 and IsOver run in turn on short
 * delays. On the first landing, count is 0, so the small pair flies in and count becomes 1. A
 * later landing shows min1[1] and min2[1], plays msic, and then changes to the battle map scene.
 */
using UnityEngine;

public class FlyMange : FlyState {

	//是否已经开始加载场景
	private AsyncOperation async = null;

	public string exterior;

	public enum WarMap
	{
		House,
		Exterior,
		House_2
	}
	
	public static WarMap mapType = WarMap.Exterior;
	
	public string house;
	private string house2 = "battle_map002";

	public bool over;

	public FlyUI left;
	public FlyUI rigth;

	public WarStart war;

	public FlyUI leftBig;
	public FlyUI rigthBig;


	//0左  1右
	public Transform[] fu;
	
	public Transform temp3;
	// Use this for initialization
	void Start () {
		Invoke("SetLcaol", 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetLcaol() {
	
		leftBig.RigthFly();
		
		rigthBig.LeftFly();
	}

	public override void Fun (FlyUI fly) {
		if(fly.wz == 0) {
		Make1();
		}
	}

	public string path1;
	public string path2;

	public GameObject[] min1;
	public GameObject[] min2;

	public int count;

	public void Make1() {
		if(count == 1) {
			min1[count].SetActive(true);
		}
		Invoke("Make2", 0.4f);
	}

	public void Make2() {
		if(count == 1) {
			min2[count].SetActive(true);
			GameSound.sPlaySound(msic, 1);
			Invoke("IsOver", 0.4f);
		}
		else {
			
			Invoke("IsOver", 0.0f);
		}

	}

	public GameObject invisibel;

	public void IsOver() {
	
		over = true;
			
		// While count is 0 this is the first stage. Any other value schedules StarWar instead.
		if(count == 0) {
			left.RigthFly();
			rigth.LeftFly();
			count ++;
		
		}
		else {
		
			Invoke("StarWar", 0.5f);
		}
	}

	public AudioClip msic;
	public void StarWar() {

		SceneManager.getInstance().changeToScene(BattleManager.sBattleMapName, -1);

	}

}
