/*
 * Runs UI animations through one shared, lazily created component. MoveAnimction, ImpressAnimction
 * and RandomIcon add an AnimctionTools to the target's GameObject the first time one is needed,
 * keep it in the static animction field, and queue an AnimctionObject on its anims list. Start
 * then ticks that list every 0.01 s through Animction1, which calls each object's Fun and drops
 * the ones that have set isOk. SetSchedule works on its own: it scales a transform's x to a
 * fraction of a base size.
 */
using UnityEngine;

using System.Collections.Generic;

public class AnimctionTools : MonoBehaviour {
    /// <summary>
    /// Shared instance. Unity's null check also reports a destroyed component as null, so the next
    /// helper call adds a fresh one.
    /// </summary>
    static AnimctionTools animction;
    List<AnimctionObject> anims = new List<AnimctionObject>();
	// Use this for initialization
	void Start () {
        InvokeRepeating("Animction1", 0.01f, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void  Animction1()
    {
        if (anims.Count > 0)
        {
            int i = 0;
            // The index advances only when the object stays, because RemoveAt shifts the next
            // object into slot i. An object still gets its Fun call on the tick in which it
            // finishes.
            while (i < anims.Count)
            {
                anims[i].Fun();
                if (anims[i].isOk)
                {
                    anims.RemoveAt(i);
                }
                else
                {
                    i++;
                }

            }
        }

    }


    public void   CraeMove(float timer1, Vector3 StatPo, Vector3 toPo, Transform good)
    {
        MoveUi vec = new MoveUi(timer1, StatPo, toPo, good);
        anims.Add(vec);
       
    }


    public static void  MoveAnimction(float timer1, Vector3 StatPo, Vector3 toPo, Transform good)
    {
        if (animction == null)
        {
            animction = good.gameObject.AddComponent<AnimctionTools>();
        }
        animction.CraeMove(timer1, StatPo, toPo, good);
    }
    /// <summary>
    /// 冲击动画
    /// </summary>
    /// <param name="state">开始状态</param>
    /// <param name="min">小于开始</param>
    /// <param name="big">更大状态</param>
    /// <param name="minTimer">过渡时间</param>
    /// <param name="bigTimer">恢复大小的时间</param>
    /// <param name="resetTimer">恢复原来大小的时间</param>
    /// <param name="good">物体</param>
    public static void ImpressAnimction(Vector3 state, Vector3 min, Vector3 big, float minTimer, float bigTimer, float resetTimer, Transform good)
    {
         if (animction == null)
        {
            animction = good.gameObject.AddComponent<AnimctionTools>();
        }
         animction.CraeImpress(state, min, big, minTimer, bigTimer, resetTimer, good);
    }
    public  void    CraeImpress(Vector3 state, Vector3 min, Vector3 big, float minTimer, float bigTimer, float resetTimer, Transform good)
    {
        ImpressAnimction vec = new ImpressAnimction(state,min,big,minTimer,bigTimer,resetTimer,good);
        anims.Add(vec);
        
    }
    
    

    public static void RandomIcon(string atls, string name, float timer, float speed, UISprite good, int type)
    {
        // An empty atlas name queues nothing and creates no component.
        if (atls.Length == 0)
        {
            return;
        }
        if (animction == null)
        {
            animction = good.gameObject.AddComponent<AnimctionTools>();
        }
        animction.CraeRandomIcon(atls, name, timer, speed, good, type);
    }
    public  void    CraeRandomIcon(string atls, string name, float timer, float speed, UISprite good, int type)
    {
    }



    /// <summary>
    /// A bili above 1 is capped to 1, and only x is scaled, so y and z keep befor's values.
    /// Example: befor.x 200 with bili 0.25 gives x 50 and an active object. Bili 0.004 gives 0.8,
    /// so x is set to 1 and the object is hidden.
    /// </summary>
    public static void SetSchedule(Vector3 befor, float bili, Transform god)
    {
        if (bili > 1)
        {
            bili = 1;
        }
        Vector3 vec1 = befor;
        vec1.x *= bili;
        if (vec1.x < 1)
        {
            vec1.x = 1;
            god.localScale = vec1;
            god.gameObject.SetActive(false);
        }
        else
        {
            god.gameObject.SetActive(true);
            god.localScale = vec1;
        }
    }
}
