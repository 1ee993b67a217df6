/*
 * Holds static counters, flags and bonus percentages that the other battle screens read and write,
 * plus a component whose Start picks which of two panels to show.
 */
using UnityEngine;

public class InfiniteBattleManager : PrefabManager {
	private static bool _isCanBattle = true;
	public static bool isCanBattle
	{
		get{return _isCanBattle;}
		// Setting the flag also marks ShowNameUI2 for refresh, so assignments must go through the
		// property to trigger that.
		set
		{
			_isCanBattle = value;
			ShowNameUI2.isUpdate = true;
		}
	}
	public static int skipYB = 100;
	public static int skipCount = 60;
	
	public static int currBattleCount;
	public static bool isResult;
	
	
	public static int att;
	public static int def;
	public static int hp;
	public static int speed;
	
	public static int currBattleHoul;
	public static int allBattleHoul;
	
	public GameObject[] panel;
	// Use this for initialization
	void Start () {
		SetPanel ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetPanel()
	{
		// Panel 1 appears only when a result is pending and battling is allowed, panel 0
		// otherwise. Clearing isResult afterwards (ZhengXieContentInfo.Battle sets it) means the
		// result panel shows once per battle request.
		panel[0].SetActive(!isResult || !isCanBattle);
		panel[1].SetActive(isResult && isCanBattle);
		isResult = false;
	}
}
