/*
 * Receives animation events from a battle character's clips and turns them into sounds, follow-up
 * clips and calls on its WarObject. Start loads each sound from Resources by joining path with a
 * clip name. The Jump and Hurt handlers play clips on the legacy Animation component, while the
 * Over, Hit, LianJi, Shake and AttackAccomplish handlers forward to hero.
 */
using UnityEngine;
using System.Collections;
using System;

public class WarAnimctionMange : MonoBehaviour {

    public WarObject hero;
    public float timeScale;
    /// <summary>
    /// Collects names passed to useMothd; each Hit adds Wite, so the list grows by one per hit.
    /// </summary>
    public System.Collections.ArrayList mothd = new System.Collections.ArrayList();
    public AudioSource musicZD;
    public AudioSource musicBD;

    public AudioClip musicHurt;
    public AudioClip musicHurt1;
    public AudioClip musicWuQi;
    public AudioClip musicAttack1;
    public AudioClip musicAttack2;
    public AudioClip musicAttack3;
    public AudioClip musicJump;

    public string nameHurt="hurt1";
    public string nameHurt1 = "hurt2";
    public string nameWuQi = "WuQi";
    public string nameAttack1 = "M_attack01";
    public string nameAttack2 = "M_attack02";
    public string nameAttack3 = "M_attack03";
    public string nameJump = "jump1";
    public float ran;
    public string path;
	// Use this for initialization
	void Start () {

        // Resources.Load takes a path relative to a Resources folder, so path needs its trailing
        // separator; an asset that is missing or not an AudioClip leaves the field null. These
        // loads replace any clips set in the Inspector.
        musicHurt = Resources.Load(path+nameHurt) as AudioClip;
        musicHurt1 = Resources.Load(path+nameHurt1) as AudioClip;
        musicAttack1 = Resources.Load(path+nameAttack1) as AudioClip;
        musicAttack2 = Resources.Load(path+nameAttack2) as AudioClip;
        musicAttack3 = Resources.Load(path+nameAttack3) as AudioClip;
        musicJump = Resources.Load(path+nameJump) as AudioClip;
        musicWuQi = Resources.Load(path+nameWuQi) as AudioClip;
	}
    public void JX()
    {
        // Random.Range with int arguments excludes the maximum, so ran is a whole number from 0 to
        // 24.
        ran = UnityEngine.Random.Range(0, 25);
        Quaternion t = transform.localRotation;
        // Negating z alone inverts a pure z-axis rotation, so +30° becomes -30°, and a second call
        // restores the original.
        t.z = -t.z;
        transform.localRotation = t;
    }
    public void MusicAttack1()
    {
        GameSound.sPlaySound(musicAttack1,1);
    }
    public void MusicAttack2()
    {
        GameSound.sPlaySound(musicAttack2, 1);
    }
    public void MusicAttack3()
    {
        GameSound.sPlaySound(musicAttack3, 1);
    }
    public void MusicWuQi()
    {
        GameSound.sPlaySound(musicWuQi, 2);
    }
	// Update is called once per frame
	void Update () {
        
	}

    public void useMothd(string mothdName)
    {
        mothd.Add(mothdName);
    }
    public void TimeScale()
    {
        
    }
    public void ResetTimeScale()
    {
        
    }
    public void Move()
    {

    }
    public void Send()
    {
       

        animation.Play("Send");
    }
    public void CommonSkill1()
    {
       

        animation.Play("Attack");
    }
    public void CommonSkill2()
    {
    }
    public void Jump1()
    {
        // Jump clips play only if the Animation component holds a state with that name; here the
        // sound plays only along with the clip.
        if (animation["Jump1"] != null)
        {
            GameSound.sPlaySound(musicJump,2);
            animation.Play("Jump1");
        }
    }
    public void Jump2()
    {
        if (animation["Jump2"] != null)
            animation.Play("Jump2");
    }
    public void Jump3()
    {
        if (animation["Jump3"] != null)
            animation.Play("Jump3");
    }
    public void Jump1Over()
    {
        hero.Jump1Over();
    }
    public void Jump3Over()
    {
        hero.Jump3Over();
    }
    public void JumpBack()
    {
        if (animation["JumpBack"] != null)
            animation.Play("JumpBack");
    }
    public void AngerSkill1()
    {
        
        animation.Play("Skill");
    }
    public void AngerSkill2()
    {
        
    }

    public void BeHurt1()
    {
        GameSound.sPlaySound(musicHurt,2);
        // BeHurt1 and BeHurt2 play the same Hurt clip and differ only in their sound.
        animation.Play("Hurt");
    }
    public void BeHurt2()
    {
        GameSound.sPlaySound(musicHurt1,2);
        animation.Play("Hurt");
    }
    public void BeHurt()
    {

    }
    public void BeHurtOver()
    {
        // Forwarded only when a WarObject is assigned; otherwise the event is ignored.
        if (hero != null)
            hero.BeHurtOver();
    }
    public void LianJi()
    {
        if(hero!=null)
        hero.LianJi();
    }
    public void BeHurtOver1()
    {
        animation.Play("HurtBack");
    }
    public void Hit()
    {
        if (hero != null)
        {
            hero.Hit();
            // Wite is queued only when hero is set, after hero.Hit() returns.
            useMothd("Wite");
            
        }
    }


    public void ShakeStar()
    {
        if (hero != null)
            hero.ShakeStar();
    }
    public void ShakeStop()
    {
        if (hero != null)
            hero.ShakeStop();
    }
    public void AttackAccomplish()
    {
        if (hero != null)
            hero.AttackAccomplish();
    }
}
