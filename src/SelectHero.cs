/*
 * Moves a selectable hero along a parabolic hop toward a target and back. The position is stepped
 * by repeated Invoke calls while SeleteAinimtionMang plays the three jump phases. tagJump picks
 * the path: 1 is the outward jump from StarRund, which leads into the skill and then SkillOver
 * hands the hero to mang.ShowUI. 2 is JumpBack to the position saved in Start, which flips the
 * model and ends in mang.OnBack.
 */
using UnityEngine;

public class SelectHero : MonoBehaviour
{
    public float time = 30;
    public float hSpeed = 0.5f;
    public float jumpSpeed = 1f;
    public float jumpHeight = 10;
    public float rundSpeed = 1;
    public string name;
    public string skill1;
    public string skill2;
    public SeleteMange mang;
    public int TextId;

    public Vector3 jumpGoald;
    public float g;


    public float speedX;
    public float speedZ;
    public int count;


    public int tagJump = 0;
    public SeleteAinimtionMang animMange;



    public Transform po;
    public float rundC;
    public float rundBefor;
    public Transform po1;
    public Transform jumpPo;
    public bool isRund = false;

    /// <summary>
    /// time is the horizontal distance of goald from the origin divided by jumpSpeed. g makes the
    /// arc peak at jumpHeight halfway: with time 20, g = 10 / (10 * 10) = 0.1 and hSpeed = 2, so at
    /// step 10 y is (2 - 1) * 10 = 10 above jumpGoald.y, and at step 20 it is back at jumpGoald.y.
    /// </summary>
    public void StarJump(Vector3 goald)
    {
        jumpGoald = goald;

        Vector3 now = goald;
        float add = Mathf.Sqrt(goald.x*goald.x+goald.z*goald.z);
        time = add/jumpSpeed;

        now.x = goald.x - transform.localPosition.x;
        now.z = goald.z - transform.localPosition.z;

        g = jumpHeight / (time / 2 * (time - time / 2));

        hSpeed = time * g;

        speedX = now.x / time;
        speedZ = now.z / time;

        count = 0;
        // On the way back the first animation phase is skipped and the motion starts at once.
        if(tagJump==2)
        {
            Jump1Over();
        }
        else
        {
            animMange.Jump1();
        }
    }

    public void StarRund()
    {
        iTween.RotateTo(po.gameObject, new Vector3(0, rundC, 0), rundSpeed);
        // The outward jump starts once the rotation's duration has passed.
        Invoke("StarMoveJump", rundSpeed);
    }
    public void BackRund()
    {
        iTween.RotateTo(po.gameObject, new Vector3(0, rundBefor, 0), rundSpeed);
    }
    public void StarMoveJump()
    {
  
        tagJump = 1;

        StarJump(jumpPo.position);
    }

    public void JumpBack()
    {
        tagJump = 2;

        setHeroSclae();

        StarJump(beFor);
    }
    void Update()
    {
        if (isRund)
        {
            if(po.transform.localRotation.y>1)
            {
           
            }
        }
    }
    public void JumpOk()
    {
        animMange.Jump3();
    }
    public void Jump1Over()
    {
        Jump();
        animMange.Jump2();

    }
    /// <summary>
    /// Advances one step per call and re-invokes itself until count reaches time, then calls
    /// JumpOk. Each step adds speedX and speedZ, so the horizontal offset is covered over those
    /// steps.
    /// </summary>
    public void Jump()
    {
        if (count < time)
        {
            count++;

            Vector3 now = transform.localPosition;
            now.x +=speedX;
            now.z +=speedZ;
            now.y = jumpGoald.y + (hSpeed - g * count) * count;

            transform.localPosition = now;

            Invoke("Jump", 0.0001f);
        }
        else
        {
            Invoke("JumpOk", 0.0001f);
        }
    }
    public void Jump3Over()
    {
        if (tagJump == 1)
        {
            MoveOk();
        }
        else if (tagJump == 2)
        {
            BackOk();
            setHeroSclae();
            mang.OnBack(this);
        }
    }

    public void setHeroSclae()
    {
        Vector3 now = animMange.transform.localScale;
        now.z = -now.z;
        animMange.transform.localScale = now;
    }
    public void Rest()
    { 
       
    }
    public void BackOk()
    {
        
    }
    public void MoveOk()
    {
       
    }

    public void SkillOver()
    {
        transform.position = po1.position;
        mang.ShowUI(this);
    }

    public void Skill()
    {
        animMange.Skill();
    }
    public Vector3 beFor;
    void Start()
    {
        // The start position in world space, which JumpBack uses as its target.
        beFor = transform.position;
    }
    public void OnMouseDown()
    {
        mang.OnClick(this);
    }

    public void OnCallBack()
    { 
     
    }
}
