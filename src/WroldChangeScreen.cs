/*
 * Switches the view among nine world screens, indexed 0 to 8. Left and Right step X around that
 * ring. MoveTo empties and hides every holder in PingAll, then shows the chosen one and loads its
 * model from disk or from Resources. It also tweens camera1 to the stored coordinates, hides the
 * world names and loads that world's buildings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WroldChangeScreen : MonoBehaviour {
	public WorldShow UIMange;
	
	public int now=0;
	public float beforX=0.0f;
	public float[] xPo;
	public float[] yPo;
	public float[] zPo;
	/// <summary>
	/// Target camera position from the latest MoveTo, taken from xPo, yPo and zPo at the same
	/// index.
	/// </summary>
	public static Vector3 lco;
	
	/// <summary>
	/// Three rows of three, filled in Start, that together hold each index from 0 to 8 once.
	/// </summary>
	public int[][]  po=new int[3][];
	
	/// <summary>
	/// Current screen index; with wrapping it reaches 8, so PingAll, the position arrays and
	/// GameData.worldBuilds need at least nine entries.
	/// </summary>
	public int X=1;
	public GameObject[] PingAll;
	public LoadBuildMange buildLoad;
	public static List<ShowNameUI> allWorldName=new List<ShowNameUI>();
	void Start () {
		UIMange=FindObjectOfType(typeof(WorldShow)) as WorldShow;
		if(UIMange){
			UIMange.screenChange=this;
		}
		po[0]=new int[]{6,5,4};
		po[1]=new int[]{7,8,3};
		po[2]=new int[]{0,1,2};
		
	}
	
	public void StarMove(){
		MoveTo(X);
	}
	
	public void Left(){
		if(X>0){
			X-=1;
			StarMove();
		}else if(X==0){
			X=8;
			StarMove();
		}
	}
	
	public void Right(){
		if(X<8){
			X+=1;
			StarMove();
		}else if(X==8){
			X=0;
			StarMove();
		}
	}
	
	public void MoveTo(int  index){
		// Cancels any loadBuild still waiting, so only the newest request keeps a running
		// coroutine.
		StopAllCoroutines();
		for(int i=0;i<PingAll.Length;i++){
			if(PingAll[i].transform.GetChildCount()>0){
				GameObject toDestroy=PingAll[i].transform.GetChild(0).gameObject;
				// Destroyed at once rather than at frame end, so the child count checked below
				// already reads zero.
				DestroyImmediate(toDestroy,true);
				ResManager.instance.clear("WXQY/assets/model/screen/"+(i+1)+"Ping.screen");
			}
			PingAll[i].SetActive(false);
		}
		UIMange.InivibelToast();
		lco=Vector3.zero;
		lco.x=xPo[index];
		lco.y=yPo[index];
		lco.z=zPo[index];
		
		PingAll[index].SetActive(true);
		if(PingAll[index].transform.GetChildCount()<=0){
			if(ResManager.sIsUseDiskResources){
				StartCoroutine(loadBuild(index));
			}else{
				GameObject obj=Instantiate(Resources.Load("Maps/Data/"+(index+1)+"Ping")) as GameObject;
				if(obj){
					obj.transform.parent=PingAll[index].transform;
					obj.transform.localRotation=Quaternion.Euler(Vector3.zero);
					obj.transform.localPosition=Vector3.zero;
					obj.transform.localScale=Vector3.one;
				}
			}
			
		}
		
		if(CameraCount.camera1!=null){
			TweenPosition tp=CameraCount.camera1.gameObject.GetComponent<TweenPosition>();
			if(tp==null){
				tp=CameraCount.camera1.gameObject.AddComponent<TweenPosition>();
			}
		
			// Starts from the camera's current position, so a move made mid-tween carries on from
			// where the camera is.
			tp.from=new Vector3(CameraCount.camera1.localPosition.x,CameraCount.camera1.localPosition.y,CameraCount.camera1.localPosition.z);
			tp.to=new Vector3(lco.x, lco.y, lco.z);
			tp.enabled=true;
			tp.Reset();
			tp.Play(true);
		}
		
		for(int i=0;i<allWorldName.Count;i++){
			allWorldName[i].Inivibel();
		}
		buildLoad.Load(GameData.worldBuilds[index]);
	}
	
	private bool isContinueLoadModel;
	
	/// <summary>
	/// parm[0] is the screen index from loadBuild. The flag is set even when resObj is null, so the
	/// waiting coroutine always ends.
	/// </summary>
	private void onLoadOKNPC(Object resObj, params object[] parm){
		int b=(int)parm[0];
		if(resObj){
			GameObject mlayout = Instantiate(resObj) as GameObject;
			Debug.Log("创建屏幕!!!!!!!");
			if(mlayout){
				if(PingAll[b].transform.childCount>0){
					Destroy(PingAll[b].transform.GetChild(0).gameObject);
				}
				mlayout.transform.parent=PingAll[b].transform;
				mlayout.transform.localRotation=Quaternion.Euler(Vector3.zero);
				mlayout.transform.localPosition=Vector3.zero;
				mlayout.transform.localScale=Vector3.one;
			}
			
		}
		this.isContinueLoadModel=true;
	}
	
	IEnumerator loadBuild(int index){
		// Waits for unused assets to unload before asking ResManager for the model, e.g. index 2
		// loads "3Ping.screen".
		AsyncOperation asy=Resources.UnloadUnusedAssets();
		yield return asy;
		string path=("WXQY/assets/model/screen/"+(index+1)+"Ping.screen");
			
		isContinueLoadModel=false;
		ResManager.createRes(path,(index+1)+"Ping",string.Empty, new onCreateOK(onLoadOKNPC),new object[]{index});
		// Checks once per frame until onLoadOKNPC reports that the load has finished.
		while(!isContinueLoadModel){//等待
			yield return null;
		}
		yield return 1;
	}
}
