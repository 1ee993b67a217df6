/*
 * Drives one battle unit on screen: its HP and XP, its place on the formation grid, and its moves,
 * jumps, attacks and hit reactions. InitData loads the numbers from a WarHeroData, and width and
 * height (both counted from 1) name its home cell in formation.formationAll. Update moves the unit
 * in a straight line toward moveGoal while toGoal or backBool is set, and it drains the mothd name
 * queue by calling Invoke on each name. It also snaps the unit to its cell when isMove is set. A
 * jump is a parabola advanced one step per Invoke by Jump, with animMange playing the three jump
 * animations around it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;



/// <summary>
/// 战斗武将资源对象
/// </summary>
public class WarObject : MonoBehaviour{
    /// <summary>
    /// Right
    /// </summary>
    public enum Po
    {
       Left,
       Right,
    }

    /// <summary>
    /// One damage number waiting to be shown: its value, its position and a type. DamagePercent
    /// scales these when displaying them.
    /// </summary>
    public struct sDamage
    {
        public int mDamage;
        public Vector3 mDamagePosition;
        public int mType;
    }
    public enum Action
    {
        Hit,
        AttackAccomplish,
        MoveOk,
        BeHurtOver,
        LianJi,
        BackOk,
        ShowShadows,
    }
    #region 资源头像等
    //出在左边还是右边
    public Po po { get; set; }
    //类型 攻击还是防守
    public int type;
    public float nowHp;
    public int xp;
    public string heroName;
    public int sex;

    /// <summary>
    /// Hit, LianJi, AttackAccomplish, BackOk and BeHurtOver store the latest phase here.
    /// </summary>
    private Action animationAction;
    #endregion

   

    //血店，气蛋
    public BZ bz;
    public ShowStateUP stateUP;
    //位置id
    public int id;
    //加载不同的战斗行
    public FormationObject formation;
    //格子列
    public int width;
    //格子行
    public int height;

    //移动
    public bool isMove;

    public Camera myCamera;

    public float moveSpeed;
    public Transform statePoUp;
    public Transform statePoDown;
    public int indexPo;
    public BattleInfo prames;
    public Quaternion befro;
    Vector3 moveGoal;
    bool toGoal;
    private bool backBool;
    public Vector3 moveGoalTmpe;
    private int[] tempLcoal;
    public bool isDis;
    public CameraTools tools;
    public float speedX = 0;
    public float speedZ = 0;
    public Vector3 jumpGoald;
    public float g = 0f;
    public int count = 0;
    public int tagJump = 0;

    private int interval=1;

    public WarAnimctionMange animMange;
    /// <summary>
    /// Method names queued by useMothd. Each is called with Invoke 0.1 s after the next Update sees
    /// it.
    /// </summary>
    public System.Collections.ArrayList mothd = new System.Collections.ArrayList();
    //最大能量
    public int maxXp=100;
    public float time =30f;
    public float jumpHeight = 10f;
    public float hSpeed = 0.5f;
    public int BACK = 0x111111;
    //跳的速度
    public float jumpSpeed = 1f;
    public bool isShowHp = true;
    //自动转到相机的方向
    public float camreaSpeed = 0.3f;
    public BuffState buffs;
    //大绝摄像机向上的速度
    public float moveUp = 3f;
    //攻击时的宽度
    public int moveWidth = 3;
    public float allHp = 1500;


    public List<sDamage> mDamages = new List<sDamage>();
    /// <summary>
    /// AddState appends a GameObject and schedules one DrestoyState, which removes the oldest
    /// entry. With equal delays, entries leave in the order they came, about 1.8 s later. They are
    /// only taken off the list, not destroyed.
    /// </summary>
    public List<GameObject> allState = new List<GameObject>();
    public List<int> allState1 = new List<int>();
 
    void Start()
    {
        
        // BeHurt writes to bz, so it needs a BZ component somewhere under this object.
        bz = this.GetComponentInChildren<BZ>();
    }
    public void StarJump(Vector3 goald)
    {
        jumpGoald = goald;

        Vector3 goal2 = goald;
        //计算总共用的时间 因为速度一定 所以说计算路程就行
        float lu = Mathf.Sqrt(goald.x * goald.x + goald.z * goald.z);
        // time is used as the number of jump steps. It comes from goald's x/z distance from the
        // origin, while speedX and speedZ spread the offset from the current localPosition across
        // those steps.
        time = lu / jumpSpeed;
        //删除y轴
        
        goal2.x = goald.x - this.transform.localPosition.x;
        goal2.z = goald.z - this.transform.localPosition.z;
        //加速度时间的关系式

        g = jumpHeight / ((time / 2) * (time - time / 2));
      
        //初速度
        hSpeed = time * g;
        speedX = goal2.x / time;
        speedZ = goal2.z / time;
        count = 0;
        // tagJump 2 is set by GoBack. It skips the Jump1 animation and starts moving at once,
        // while other values wait for animMange.Jump1 first.
        if (tagJump == 2)
        {
            Jump1Over();

        }
        else
        {
            animMange.Jump1();
        }

    }
    public void InitData(WarHeroData data1)
    {
        allHp = data1.maxHp;
        nowHp = data1.hp;
        xp = data1.xp;
        id = data1.pid;
        heroName = data1.name;
        indexPo = data1.index;
    }
    #region 角色运动
    /// <summary>
    /// 跳阶段完成
    /// </summary>
    public void Jump1Over()
    {
        Jump();
        animMange.Jump2();
    }
    /// <summary>
    /// Each call moves one step and schedules itself again with a near-zero Invoke delay, which
    /// works out to about one step per frame. x and z build up over the steps, and y is recomputed
    /// from jumpGoald.y each time. Because count is an int compared with a float, ceil(time) steps
    /// run before JumpOk.
    /// </summary>
    public void Jump()
    {
        if (count < time)
        {
            count++;
            Vector3 va = transform.localPosition;
            va.x = va.x + speedX;
            va.z = va.z + speedZ;

            va.y = jumpGoald.y + (hSpeed - g * count) * count;

            this.transform.localPosition = va;
            Invoke("Jump", 0.0001f);

        }
        else
        {
            Invoke("JumpOk", 0.0001f);

        }

    }
    /// <summary>
    /// 跳完成
    /// </summary>
    public void JumpOk()
    {
        animMange.Jump3();
    }
    /// <summary>
    /// 跳结束应该做的事情
    /// </summary>
    public void Jump3Over()
    {
        // Only the return jump (tagJump 2) acts here. BackOk re-shows stateUP, and the second
        // scale flip cancels the one made in GoBack.
        if (tagJump == 1)
        {
        }
        else if (tagJump == 2)
        {
            this.BackOk();
            setHeroSclae();
        }
    }
    public void setHeroSclae()
    {
        // Negating z mirrors the model's facing.
        Vector3 vs = this.animMange.transform.localScale;
        vs.z = -vs.z;
        this.animMange.transform.localScale = vs;
    }
    /// <summary>
    /// 使用方法
    /// </summary>
    public void useMothd(String mothdName)
    {
        mothd.Add(mothdName);
    }
    /// <summary>
    /// 使用方法
    /// </summary>
    public void useMothd(String mothdName, object obj, object prame, string funName, Action action)
    {

        // Forwards only the name to the queue.
        useMothd(mothdName);

    }

    /// <summary>
    /// 移动到指定坐标
    /// </summary>
    public void MoveLcoal()
    {
        // Parents the unit to its home cell, zeroes the local position, then unparents.
        // Transform.parent keeps the world position, so the unit ends up sitting exactly on the
        // cell.
        this.transform.parent = formation.formationAll[width - 1][height - 1].transform;
        Vector3 va = Vector3.zero;
        this.transform.localPosition = va;
        this.transform.parent = null;
    }

    void Update()
    {
        if (toGoal)
        {
            // Arrival is judged on x alone, within 4 units. LookAt only aims the forward
            // translation, and befro then restores the model's rotation.
            if (Math.Abs(transform.position.x - moveGoal.x) < 4)
            {
                toGoal = false;
                this.transform.localPosition = moveGoal;
            }
            else
            {
                transform.LookAt(moveGoal);
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * interval);
                transform.localRotation = befro;
            }
        }
        //后退
        if (backBool)
        {
            if (Math.Abs(transform.position.x - moveGoal.x) < 4)
            {
                backBool = false;
                BackOk();
                MoveLcoal();

            }
            else
            {
                transform.LookAt(moveGoal);
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * (interval/2));
                transform.localRotation = befro;
            }
        }
        // i is never increased. Remove takes out the first match, which is element 0, so the loop
        // empties the list. Duplicate names are each invoked.
        for (int i = 0; i < mothd.Count; )
        {
            string funName = (string)mothd[i];
            mothd.Remove(funName);
            Invoke(funName, 0.1f);
        }
        if (isMove)
        {
            this.MoveLcoal();
            this.isMove = false;
        }
    }
    /// <summary>
    /// 开始移动
    /// </summary>
    public void starMove()
    {
        StarJump(moveGoalTmpe);
    }
    /// <summary>
    /// 开始移动
    /// </summary>
    public void StarMove()
    {
        // va becomes the move goal; toGoal is set whatever the distance. tempLcoal must be set before
        // this is called.
        if (Math.Abs(tempLcoal[0] - width) > moveWidth)
        {

            // When the column gap is larger than moveWidth, the unit heads for the cell beside the
            // target, on its own side. Example: for target column 5 the left side uses index 3
            // (column 4) and the right side uses index 5 (column 6). Otherwise moveGoal keeps its
            // previous value.
            Vector3 va;
            if (po == Po.Left)
            {
                va = formation.formationAll[tempLcoal[0] - 2][tempLcoal[1] - 1].transform.position;
            }
            else
            {
                va = formation.formationAll[tempLcoal[0]][tempLcoal[1] - 1].transform.position;
            }
            Debug.Log(tempLcoal[0] + "移动" + va.x + "" + va.z);
            moveGoal = va;

        }
        toGoal = true;
    }
    /// <summary>
    /// 受击结束
    /// </summary>
    public void BeHurtOver()
    {
        animationAction = Action.BeHurtOver;
    }
    public void StopBeHurt()
    {
		
		// MoveLcoal puts the unit back on its cell after the knock-back applied in BeHurt.
		animMange.BeHurtOver1();
        MoveLcoal();
		
    }
    public void UserSkill(int type)
    {
    }
    /// <summary>
    /// 开始震动
    /// </summary>
    public void ShakeStar()
    {
        if (tools != null)
        {
            tools.ShakeStar();
        }
      
    }
    /// <summary>
    /// 停止震动
    /// </summary>
    public void ShakeStop()
    {
        if (tools != null)
        {
            tools.ShakeStop();
        }
        
    }

    /// <summary>
    /// 攻击 使用哪种技能
    /// </summary>
    public void Attack(int type,int figure)
    {
        // figure 1 plays the common skill. figure 2 plays the anger skill only if the animation
        // has a "Skill" clip, and the common skill otherwise. Any other figure does nothing.
        if (figure == 1)
        {
            //左右
            animMange.CommonSkill1();
        }
        else if (figure == 2)
        {
            
            if (animMange.animation["Skill"]!=null)
            {
              animMange.AngerSkill1();
            }
            else
            {
                 animMange.CommonSkill1();
            }
        }

    }
    public void AngerSkill1()
    {
       animMange.AngerSkill1();
    }
    public void Attack()
    {
        animMange.CommonSkill1();
       
    }
    //播放受击
    public void BeHurt(int type,BattleInfo tempRoundInfo)
    {


        // The round info is stored on bz first. Then the unit is pushed 1 unit away from its side
        // and BeHurt1 plays, whatever type is.
        this.bz.myWar = tempRoundInfo;
        if (po == Po.Left) { transform.Translate(Vector3.left * 1); } else { transform.Translate(Vector3.right * 1); }
        if (type == 0)
        {
            this.animMange.BeHurt1();
        }
        else
        {
            this.animMange.BeHurt1();
        }

    }
    /// <summary>
    /// 攻击到达
    /// </summary>
    public void Hit()
    {
        animationAction = Action.Hit;
    }
    /// <summary>
    /// 连击阶段
    /// </summary>
    public void LianJi()
    {
        animationAction = Action.LianJi;
    }
    /// <summary>
    /// 攻击结束
    /// </summary>
    public void AttackAccomplish()
    {
        animationAction = Action.AttackAccomplish;
    }
    /// <summary>
    /// 返回结束
    /// </summary>
    public void BackOk()
    {


        animationAction = Action.BackOk;
        stateUP.gameObject.SetActive(true);
    }
    /// <summary>
    /// 发  Animation
    /// </summary>
    public void Send()
    {
        animMange.Send();
    }
    /// <summary>
    /// 跳回来使用的
    /// </summary>
    public void GoBack1()
    {
    }
    //计算返回坐标
    public void GoBack()
    {
        // The target is the unit's own home cell. tagJump 2 makes StarJump skip Jump1 and makes
        // Jump3Over flip the scale back on landing.
        moveGoal = formation.formationAll[width-1][height-1].transform.position;
        tagJump = 2;
        setHeroSclae();
        StarJump(moveGoal);
    }
    /// <summary>
    /// 为hp伤害赋值
    /// </summary>
    /// <param name="changeValue"></param>
    public void ChengHp(float changeValue)
    {
         // changeValue is signed and added as given, with no clamping. Example: 100 and -120 gives
         // -20, and the unit is removed from HeroState.heroState.heros1. The object itself is not
         // destroyed here.
         nowHp += changeValue;
        if (nowHp <= 0)
        {
            HeroState.heroState.heros1.Remove(this);
        }
    }
    public void Dis() {
        // buffs and stateUP must be assigned, since they are destroyed along with this GameObject.
        Destroy(buffs.gameObject);
        Destroy(stateUP.gameObject);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 添加状态
    /// </summary>
    public void AddState(GameObject game)
    {

        allState.Add(game);
        Invoke("DrestoyState", 1.8f);
    }
    public void DrestoyState()
    {
        allState.RemoveAt(0);
    }

    #endregion

    public void Miss()
    {
        // The unit shifts 3 units right in local space, and MissBack moves it back 0.2 s later.
        this.transform.Translate(Vector3.right * 3);
        Invoke("MissBack", 0.2f);
    }
    public void MissBack()
    {
       this.transform.Translate(Vector3.right * (-3));
    }
    public void DamagePercent(float per)
    {
        foreach (sDamage s in mDamages)
        {
            // Each stored damage is scaled and truncated toward zero: 333 at 0.5 shows 166. It is
            // then scattered by a random x and y offset between -10 and 10. mDamages itself is not
            // changed.
            int damag = (int)(s.mDamage*per);
            float sdRandom = UnityEngine.Random.Range(-10, 10.0f);
            float cyRandom = UnityEngine.Random.Range(-10, 10.0f);
            Vector3 newDamagPos = new Vector3(s.mDamagePosition.x + sdRandom, s.mDamagePosition.y + cyRandom, s.mDamagePosition.z);
            createDamageAtPos(s.mType, newDamagPos, damag);
        }
    }
    public void createDamageAtPos(int damageType, Vector3 pos, int damageValue)
    {
        
    }
}
