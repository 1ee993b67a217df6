/*
 * Shows item tooltips while the pointer is held, and leaves the screen toward the scene in the
 * static ToScen. Tips runs each frame. Once the held button has used up the delay from GameData,
 * the component on the last UI hit picks which tooltip to show. Releasing the button hides it and
 * restarts the delay.
 */
using UnityEngine;

public class RenWuJMMang : MonoBehaviour {
	//任务传送门专用 传送到哪个界面 记得给我赋值
	public static string ToScen; //传送到哪个界面 记得给我赋值
	public GameObject destoryObj;
	public Camera camera;
	public Camera tipsCamera;
	public GameObject tipsPanel;
	private float delayTime;

	// Use this for initialization
	void Start () {
		delayTime=GameData.TipsDelayTime;
	}
	
	// Update is called once per frame
	void Update () {
		Tips ();
	}

	private void Tips(){
		// Returning here also skips the reset on release below.
		if (!MsgRoot.isTips)
						return;
		if (Input.GetMouseButton (0)) {
			// The delay is only reset on release, so once it expires the tooltip is refreshed
			// every frame while the button stays down.
			delayTime-=Time.deltaTime;
			if(delayTime>0||UICamera.lastHit.collider==null||
			   UICamera.lastHit.collider.gameObject==null){
				return;
			}
			Debug.Log(UICamera.lastHit.collider.gameObject.name);
			GoodsItem gi=UICamera.lastHit.collider.gameObject.GetComponent<GoodsItem>();
			if(gi!=null){
				// The item's position is turned into viewport coordinates of the main camera and
				// back out through the tips camera, so the tooltip lands at the same screen spot
				// under the tips camera.
				Vector3 poit=camera.WorldToViewportPoint(gi.transform.position);
				poit=tipsCamera.ViewportToWorldPoint(poit);
				TipsBase.ShowTips(gi.goods,poit,tipsPanel);
				
			}else{
				HeroIconItem HI=UICamera.lastHit.collider.gameObject.GetComponent<HeroIconItem>();
				if(HI!=null){
					Vector3 poit=camera.WorldToViewportPoint(HI.transform.position);
					poit=tipsCamera.ViewportToWorldPoint(poit);
					TipsBase.ShowTips(HI.heroObj,poit,tipsPanel);
				}else{
					HeroEquiItem HEI=UICamera.lastHit.collider.gameObject.GetComponent<HeroEquiItem>();
					if(HEI!=null){
						Vector3 poit=camera.WorldToViewportPoint(HEI.transform.position);
						poit=tipsCamera.ViewportToWorldPoint(poit);
						TipsBase.ShowTips(HEI.hero,poit,tipsPanel);
					}else{
						CGHeroItem CGH=UICamera.lastHit.collider.gameObject.GetComponent<CGHeroItem>();
						if(CGH!=null){
							Vector3 poit=camera.WorldToViewportPoint(CGH.transform.position);
							poit=tipsCamera.ViewportToWorldPoint(poit);
							TipsBase.ShowTips(CGH.heroObj,poit,tipsPanel);
						}else{
							ZSItem ZSI=UICamera.lastHit.collider.gameObject.GetComponent<ZSItem>();
							if(ZSI!=null){
								Vector3 poit=camera.WorldToViewportPoint(ZSI.transform.position);
								poit=tipsCamera.ViewportToWorldPoint(poit);
								TipsBase.ShowTips(ZSI.hero,poit,tipsPanel);
							}else{
								DuelRewardGoodsItem DGI=UICamera.lastHit.collider.gameObject.GetComponent<DuelRewardGoodsItem>();
								if(DGI!=null){
									Vector3 poit=camera.WorldToViewportPoint(DGI.transform.position);
									poit=tipsCamera.ViewportToWorldPoint(poit);
									// Hero comes first, then goods, then a non-empty count string;
									// with none of these nothing is shown.
									if(DGI.hero!=null){
										TipsBase.ShowTips(DGI.hero,poit,tipsPanel);
									}else if(DGI.goods!=null){
										TipsBase.ShowTips(DGI.goods,poit,tipsPanel);
									}else if(DGI.count.Length>0){
										TipsBase.ShowTips(DGI.count,poit,tipsPanel);
									}

								}else{
									// With no known item under the pointer, any open tooltip is
									// hidden.
									TipsBase.Hide();
								}
							}
						}
					}
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			delayTime=GameData.TipsDelayTime;
			TipsBase.Hide();
		}
	}

	public void Close(){
		if (destoryObj != null) {
			Destroy(destoryObj);		
		}
		Debug.Log(ToScen);
		NavLoading.NavToScene(ToScen,false);
	}

}
