/*
 * Pairs outgoing requests with the handlers of their replies. SendSocket stores the target object
 * and method name under the request code plus one. Allot takes each incoming reply, and Analyzing
 * looks the pair up by the reply code, removes it and starts the named method as a coroutine with
 * the reply. Pay replies use a separate table keyed by method name. A reply with rs -99 sends a
 * login request, and when Loing sees rs 1 the last typed request is sent again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MainMange : MonoBehaviour {

	public static MainMange mainMange;

	public SpaceTowy space;

	public MainUI main;

	public WorldShow worldMain;
	public string loadName;
	public ArrayList mothd=new ArrayList();
	public Dictionary<int, object> sendObject = new Dictionary<int, object>();
	public Dictionary<int, string> functionName = new Dictionary<int, string>();
	public  bool isFrist=true;
	public Dictionary<string,object> paySendObj=new Dictionary<string,object>();
	//上一次发过的协议

	EEJson beforJson;
	void Start ()
	{
		space.cmd100=this;
		GameData.mainMange=this;
		space.cmd200=this;
	}

	void Update ()
	{
		// Drains the queue each frame: every name is removed, and Invoke calls that method on this
		// object 0.1 seconds later.
		for(int i=0;i<mothd.Count;){
			string s=(string)mothd[i];
			mothd.Remove(s);
			Invoke(s,0.1f);
		}
	}

	public void LoadLevel(){
		Application.LoadLevel(loadName);
	}

	public void useMothd(string mothdName){
		mothd.Add(mothdName);
	}
	public void ResetResouces(){
	}
	
	/// <summary>
	/// Sends the socket.
	/// </summary>
	/// <param name="json">Json.</param>
	/// <param name="obj">Object.</param>
	/// <param name="function">Function.</param>
	public void SendSocket (EEJson json, object obj, string function) {
		SendSocket(json,obj,function,httpType.game);
	}

	/// <summary>
	/// Sends the socket.
	/// </summary>
	/// <param name="json">Json.</param>
	/// <param name="obj">Object.</param>
	/// <param name="function">Function.</param>
	public void SendSocket (EEJson json, object obj, string function, httpType type) {
		System.DateTime dt = System.DateTime.Now;
		
		if(type==httpType.game || type==httpType.chat || type==httpType.pay
			                    || type==httpType.payResult || type == httpType.machineId){
			// Kept so Loing can resend it after a forced login; the other overloads leave it
			// unchanged.
			beforJson=json;
			// The reply is expected to carry the request code plus one, so a request with c 100001
			// is answered under 100002. A second request with the same code replaces the earlier
			// handler.
			int tempId=json.getInt("c");
			tempId++;
			
			if (sendObject.ContainsKey (tempId)) {
				sendObject.Remove (tempId);
				functionName.Remove (tempId);
			}
			
			sendObject.Add (tempId, obj);
			functionName.Add (tempId, function);
		}

		space.Send(json.ToJson(),type);
		Debug.Log("发送消息所需时间");
		Debug.Log(System.DateTime.Now-dt);
	}

	public void SendSocketHttp(string data,object obj, string functionName){
		if (paySendObj.ContainsKey (functionName))
						paySendObj.Remove (functionName);
		// One pending pay request is kept per method name; registering the same name again
		// replaces its object.
		paySendObj.Add(functionName, obj);
		space.nano.SendPayData(data);
	}
	
	public void SendSocket (EEJson json, object obj, string function,bool isSave) {
		if (isSave) {

		}
		int tempId=json.getInt("c");
		tempId++;
		
		if (sendObject.ContainsKey (tempId)) {
			sendObject.Remove (tempId);
			functionName.Remove (tempId);
		}
		
		sendObject.Add (tempId, obj);
		functionName.Add (tempId, function);
		
		space.Send (json.ToJson());
	}

	public void SendSocket (EEJson json) {
		space.Send(json.ToJson());
	}

	/// <summary>
	/// Analyzing the specified tempID and json.
	/// </summary>
	/// <param name="tempID">Temp identifier.</param>
	/// <param name="json">Json.</param>
	public void Analyzing(int tempID, EEJson json){
		//this is for button's driect analyzing

		object obj=sendObject[tempID];
		string function=functionName[tempID];

		Type type=obj.GetType();
		MethodInfo method=type.GetMethod(function);
		object[] parameters=new object[]{
			json
		};
		// Removed before the call, so each registration handles one reply only.
		sendObject.Remove(tempID);
		functionName.Remove(tempID);
		
		//powerful analyzing star
		try{
			MonoBehaviour NewObj=obj as MonoBehaviour;
			Debug.Log("s.gameObject.activeSelf:" + NewObj.gameObject.activeSelf);
			Debug.Log(method.Name);
			Debug.Log(parameters[0]);
			// StartCoroutine needs an active object, so an inactive one is moved 3000 units along
			// x and enabled long enough to start the coroutine, then disabled and moved back.
			// Unity stops coroutines when their object is disabled, so such a handler only runs up
			// to its first yield.
			if(NewObj.gameObject.activeSelf){
				NewObj.StartCoroutine(method.Name,parameters[0]);
			}else{
				Vector3 tp=NewObj.gameObject.transform.localPosition;
				tp.x+=3000;
				NewObj.gameObject.transform.localPosition=tp;
				NewObj.gameObject.SetActive(true);
				NewObj.StartCoroutine(method.Name,parameters[0]);
				NewObj.gameObject.SetActive(false);
				tp.x-=3000;
				NewObj.gameObject.transform.localPosition=tp;

			}
		}catch(Exception){
		}
	}

	/// <summary>
	/// Analyzing the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void Analyzing(string data){
		// Every registered pay handler receives the same reply, and the whole table is cleared
		// afterwards.
		foreach(string s in paySendObj.Keys){
		
			object obj=paySendObj[s];
			string function=s;
			
			Type type=obj.GetType();
			MethodInfo method=type.GetMethod(function);
			object[] parameters=new object[]{
				data
			};
			//powerful analyzing star
			try{
				MonoBehaviour NewObj=obj as MonoBehaviour;
				Debug.Log("s.gameObject.activeSelf:" + NewObj.gameObject.activeSelf);
				if(NewObj.gameObject.activeSelf){
					NewObj.StartCoroutine(method.Name,parameters[0]);
				}else{
					Vector3 tp=NewObj.gameObject.transform.localPosition;
					tp.x+=3000;
					NewObj.gameObject.transform.localPosition=tp;
					NewObj.gameObject.SetActive(true);
					NewObj.StartCoroutine(method.Name,parameters[0]);
					NewObj.gameObject.SetActive(false);
					tp.x-=3000;
					NewObj.gameObject.transform.localPosition=tp;
					
				}
			}catch(Exception){
			}
		}
		paySendObj.Clear();
	}

	public void Allot(EEJson json) {
		string id= json.getString ("c");
		int tempId=int.Parse(id);
		int rs=json.getInt("rs");

		// Checked before the handler lookup; the login request 100001 is answered by Loing on this
		// object.
		if(rs==-99){

			EEJson newJson= EEJsonCreator.createJson();
			newJson.setValue("c",100001);
			HTTPNano.CL = true;

			newJson.setValue("machineId",GameData.user.machineId);
			SendSocket(newJson,this,"Loing",false);
		}else if (sendObject.ContainsKey (tempId)) {
			Analyzing (tempId,json);
		} else {
			// Unclaimed replies are grouped by code divided by 1000. For example, 200004 gives 200
			// and goes to Allot2, which switches on the remainder 4.
			int n = tempId / 1000;
			switch (n) {
			case 100:
			
				break;
			case 200:
				Allot2(json);
				break;
			case 201:
				break;
			case 300:
				break;
			case 400:
				break;
			case 500:
				break;
			}
		}
		
	}

	public void Loing(EEJson json){

		int cc=json.getInt("rs");
		// The handler registration for the resent code is still in place, because the -99 branch
		// skipped Analyzing, so the resent reply reaches the original handler.
		if(cc==1){
		
			SendSocket(this.beforJson);
		}
	}

	public void Allot2(EEJson json) {
		string id= json.getString("c");
		int tempId=int.Parse(id);

		int n = tempId %1000;

		switch (n) {

		case 2:
			break;
				
		case 4:
			break;

		case 6:
			break;

		case 8:

			break;

		case 7:
			break;
		}
	}
}
