/*
 * Routes server JSON replies and outgoing sends. Start publishes this component in the static
 * space field and picks up the HTTPNano beside it. Allot parses a string and Allot2 reads the "c"
 * command id. That id is sent to this component's functionName map, then to GameData.mainMange's
 * map, and otherwise to Cmd100. Update drains method names queued by useMothd, running each by
 * name 0.1 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpaceTowy : MonoBehaviour {

	public HTTPNano nano;
	public object cmd100;
	public object cmd200;

	public static SpaceTowy space;
	public int scene;
    public bool updateBool;
    List<string> modeName = new List<string>();
    Dictionary<int, string> functionName = new Dictionary<int, string>();
	void Start () {

		space = this;
		nano = GetComponent<HTTPNano> ();
	}
	
	// Update is called once per frame
	void Update () {

        // i never advances: each pass removes the first name, which is modeName[i], so the loop
        // empties the queue.
        int i = 0;
        while (i < modeName.Count)
        {
            string str = modeName[i];
            modeName.Remove(str);
            Invoke(str, 0.1f);
        }
    }

    public void useMothd(string mothdName)
    {
        modeName.Add(mothdName);
    }


	public void Analyzing(int tempID, EEJson json)
	{
		// The entry is removed after lookup, so each registered id handles one reply. GetMethod
		// finds public methods only, and the method is started as a coroutine by name on space.
		string functionNameS = functionName[tempID];
		System.Type mytype = this.GetType();
		System.Reflection.MethodInfo method = mytype.GetMethod(functionNameS);
		functionName.Remove(tempID);
		object[] parameter = new object[] { json as object };
		if (method != null)
		{
            MonoBehaviour s = space;
            Debug.Log("s.gameObject.activeSelf:" + s.gameObject.activeSelf);
			// Unity cannot start a coroutine on an inactive object. The object is therefore
			// activated for the call with its x offset by 3000, then deactivated and moved back.
			if (s.gameObject.activeSelf) 
			{
                s.StartCoroutine (method.Name,parameter[0]);
			} 
			else 
			{
				Vector3 position = s.gameObject.transform.localPosition;
				position.x += 3000;
				s.gameObject.transform.localPosition = position;
				s.gameObject.SetActive(true);
                s.StartCoroutine(method.Name,parameter[0]);
				s.gameObject.SetActive(false);
				position.x -= 3000;
				s.gameObject.transform.localPosition = position;
			}

           
		}
	}

	public void Allot(string jsonStr)
	{
		EEJson jsonTemp = EEJsonCreator.parse (jsonStr);
		Allot2 (jsonTemp);
	}

	public void Allot2(EEJson json)
	{
		string cmdT = json.getString ("c");
		// int.Parse throws if "c" is not an integer string.
		int cmdI = int.Parse (cmdT);
		if (functionName.ContainsKey (cmdI)) {
		    Analyzing (cmdI, json);
		} else if(GameData.mainMange.functionName.ContainsKey(cmdI)){
            GameData.mainMange.Analyzing(cmdI, json);
        }else {
			Cmd100(json);
		}
	}

	/// <summary>
	/// Calls a public Allot method on cmd100 by reflection, passing the json as its single
	/// argument.
	/// </summary>
	public void Cmd100(EEJson json)
	{
		if (cmd100 != null) {
			System.Type tp = cmd100.GetType ();
			System.Reflection.MethodInfo method = tp.GetMethod ("Allot");
			object[] parameter = new object[] { json as object };
			Debug.Log(cmd100);
			method.Invoke (cmd100, parameter);
		}
	}

	public void Cmd200(EEJson json)
	{
		if (cmd200 != null) {
			System.Type tp = cmd200.GetType ();
			System.Reflection.MethodInfo method = tp.GetMethod ("Allot");
			object[] parameter = new object[] { json as object };
			method.Invoke (cmd200, parameter);
		}
	}

	/// <summary>
	/// Forwards only the string. Unlike the two-argument overload, it does no HTTPNano lookup when
	/// nano is unset.
	/// </summary>
	public void Send(int cmd,string jsonStr)
	{
		if (this.nano != null) {
			nano.Send (jsonStr);
		}
	}

	public void Send(string jsonStr)
	{
		Send (jsonStr, httpType.game);
	}

	public void Send(string jsonStr,httpType type)
	{
		if (this.nano != null) {
			nano.Send (jsonStr,type);
		} else {

			// Finds any HTTPNano in the scene and keeps it for later sends.
			nano = FindObjectOfType(typeof(HTTPNano)) as HTTPNano;
			if (nano)
			{
				nano.Send (jsonStr,type);
			}
		}
	}
}
