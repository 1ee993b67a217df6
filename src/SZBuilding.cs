using UnityEngine;

public class SZBuilding : MonoBehaviour {
	public static SZBuilding szBuilding;
	public SZUpData[] szUpDatas;
	// Use this for initialization
	void Start () {
				
		szBuilding=this;

		// Hands this base's building panels to the main screen when one exists; without one the
		// panels are only reachable through the static instance.
		if(GameData.mainMange.main!=null)
		{

			GameData.mainMange.main.szUpDatas=szUpDatas;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
