using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//出站的时候，点动到我们方都底板 位置数据,对应 出战的 Local
public class BattleLcoal : MonoBehaviour {

    //我们这个底板是几号出战站位
    public int locoal ;

	public HeroObject hero;

	public bool isHave = false;
    //3d 模型
    public GameObject heroMode;
    //代表我要用几个函数
    public ArrayList mothd = new ArrayList();
    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Queued method names run from Update, each delayed by 0.1 s through Invoke on this component.
    /// </summary>
    public void useMothd( string mothdName)
    {
        mothd.Add(mothdName);
    }

	// Update is called once per frame
	void Update () {

        //如果这里的大小不是0，依次执行参数里面的函数
        int i = 0;
        // Each entry is removed as it is read, so the loop empties the queue with i fixed at 0.
        // Remove drops only the first occurrence, so a duplicated name is invoked once per
        // occurrence.
        while (i < mothd.Count)
        {
            string name = (string)mothd[i];
            mothd.Remove(name);
            Invoke(name, 0.1f);
        }

	}

    //为位置信息对象赋值
    public void SetData(HeroObject heroTemp, GameObject mode) {
        hero = heroTemp;
        heroMode = mode;
        isHave = true;
    }

    //删除这个出站位置
    #region 删除这个站位
    public void OnDestry()
    {
        isHave = false;
        hero = null;
        Debug.Log("xiaohui");
        Destroy(heroMode);
    }
    #endregion
}
