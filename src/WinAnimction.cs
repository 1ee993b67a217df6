/*
 * Plays a chain of panel animations. StartAnimction moves diban, then getGoods moves after
 * dibanTime, then zdl moves after getTimer. After zdlTimer, either RandomGoods runs its icon cycle
 * and then Wz after goodsTime, or Wz runs directly and starts AnimctionTools.ImpressAnimction on
 * wz. Each step is scheduled with Invoke by method name, so each delay is the previous step's
 * duration.
 */
using UnityEngine;
using System;

public class WinAnimction : MonoBehaviour {
    //底板的属性
    public Transform diban;
    public float dibanTime;
    public Vector3 dibanState;
    //获得物品框属性
    public Transform getGoods;
    public float getTimer;
    public Vector3 getState;
    //展示物品框属性
    public Transform zdl;
    public float zdlTimer;
    public Vector3 zdlState;
    //物品框属性
    public UISprite goods;
    public string goodsAtls;
    public string goodsName;
    public float goodsTime;
    public float goodsSpeed;
    public int getType;
    //文字属性
    public Transform wz;
    public float wzTime1;
    public float wzTime2;
    public float wzTime3;
    public Vector3 wzState;
    public Vector3 wzMin;
    public Vector3 wzBig;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 开始动画
    /// </summary>
    public void StartAnimction() {
        AnimctionTools.MoveAnimction(dibanTime, dibanState, diban.localPosition, diban);
        this.Invoke("GetGoods1", dibanTime);
    }
    //获得物品动画1
    public void GetGoods1() {
        AnimctionTools.MoveAnimction(getTimer, getState, getGoods.localPosition, getGoods);
        this.Invoke("Zdl", getTimer);
    }
    //物品框展示
    public void Zdl() {
        AnimctionTools.MoveAnimction(zdlTimer, zdlState, zdl.localPosition, zdl);
        // A goodsAtls made only of spaces counts as empty and skips the icon cycle.
        if (goodsAtls.Trim().Equals(string.Empty))
        {
            this.Invoke("Wz",zdlTimer);
        }
        else
        {
            this.Invoke("RandomGoods", zdlTimer);
        }
        
    }
    public void RandomGoods()
    {
        AnimctionTools.RandomIcon(goodsAtls, goodsName, goodsTime, goodsSpeed, goods,getType);
        this.Invoke("Wz", goodsTime);
    }
    public void Wz()
    {
        AnimctionTools.ImpressAnimction(wzState, wzMin, wzBig, wzTime1, wzTime2, wzTime3, wz);
    }
    void OnEnable()
    {
        
    }
}
