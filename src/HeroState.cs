/*
 * Each frame keeps the HUD objects of every hero in heros1 aligned with points on that hero's
 * model. A model point is projected to screen space by mainCamera, its depth is set to zero, and
 * myCamera turns it back into a world position, so the HUD lands where the model appears on
 * screen. The static heroState, set in Start, lets other scripts reach the shared lists, as when
 * ShowStateDown removes itself from showHeroDown.
 */
using UnityEngine;
using System.Collections;

public class HeroState : MonoBehaviour
{
    public static HeroState heroState;


    public Camera myCamera;
    public Camera mainCamera;

   public System.Collections.Generic.List<WarObject> heros1 = new System.Collections.Generic.List<WarObject>();

    //显示武将状态UI
    public System.Collections.ArrayList showHeroUP = new System.Collections.ArrayList();
    public System.Collections.ArrayList heroStateUp = new System.Collections.ArrayList();

    public System.Collections.ArrayList showHeroDown = new System.Collections.ArrayList();
    public System.Collections.ArrayList heroStateDown = new System.Collections.ArrayList();

    public System.Collections.ArrayList tempShow = new System.Collections.ArrayList();
    public System.Collections.ArrayList tempPo = new System.Collections.ArrayList();

    public float waitTime = 1.8f;


    void Start()
    {
        heroState = this;
    }

	// Update is called once per frame
	void Update ()
	{
	    
        for (int i = 0; i < heros1.Count; i++)
        {

            // Null entries are skipped, not removed.
            if (heros1[i] != null)
            {
                //buff位置
                Vector3 _modelInScreenPosUp = mainCamera.WorldToScreenPoint(heros1[i].statePoUp.position);
                _modelInScreenPosUp.z = 0.0f;
                Vector3 _hudPointInWorld = myCamera.ScreenToWorldPoint(_modelInScreenPosUp);
                //同步HUD文本方位
                heros1[i].stateUP.transform.position = _hudPointInWorld;
                // stateUP and buffs share the position derived from statePoUp.
                heros1[i].buffs.transform.position = _hudPointInWorld;

                //debuff位置
                Vector3 _modelInScreenPosDown = mainCamera.WorldToScreenPoint(heros1[i].statePoDown.position);
                _modelInScreenPosDown.z = 0.0f;
                for (int j = 0; j <heros1[i].allState.Count; j++)
                {
                    //同步HUD文本方位
                    Vector3 _modelInScreenPos = mainCamera.WorldToScreenPoint(heros1[i].statePoDown.position);
                    _modelInScreenPos.z = 0.0f;
                    Vector3 _hudPointInWorlddown = myCamera.ScreenToWorldPoint(_modelInScreenPos);
                    // Every entry of allState is put at the same point, derived from statePoDown.
                    heros1[i].allState[j].transform.position = _hudPointInWorlddown;
                }
            }
        }
	}  
  
}	
