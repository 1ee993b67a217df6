/*
 * Plays the hero's named animation clips and sounds and reports the end of each phase back to
 * SelectHero. A Play call is skipped when its clip is missing. Jump3Over branches on hero.tagJump:
 * after an outward jump it goes on to the skill, and after a return it plays Send1 and calls
 * hero.Jump3Over.
 */
using UnityEngine;

public class SeleteAinimtionMang : MonoBehaviour {
    public SelectHero hero;


    public float time;
    public AudioClip musicJump, musicHurt1, musicWuQi, musicAttack1, musicAttack2, musicAttack3;
    void Start () 
    {}
    /// <summary>
    /// Time.timeScale is global, so this changes the speed of everything in the scene until
    /// ResetTimer sets it back to 1.
    /// </summary>
    public void TimerS()
    {
        Time.timeScale = time;
    }
    public void ResetTimer()
    {
        Time.timeScale = 1;
    }
    void Update () {
	}

    /// <summary>
    /// Relays the end of the first jump phase to the hero, which starts moving and plays the second
    /// phase.
    /// </summary>
    public void jump1Over()
    {
       
        hero.Jump1Over();
    }

    public void Jump1()
    {
        if (animation["Jump1-1"] != null)
        {
            GameSound.sPlaySound(musicJump,1);
            animation.Play("Jump1-1");
        }
    }
    public void Jump2()
    {
        if (animation["Jump1-2"] != null)
        {
            animation.Play("Jump1-2");
        }
    }

    public void Jump3()
    {
        if (animation["Jump1-3"] != null)
        {
            animation.Play("Jump1-3");
        }
    }


    public void Skill()
    {
        if (animation["Skill1"] != null)
        {
            animation.Play("Skill1");
        }
    }




    public void Jump3Over()
    {
        if(hero.tagJump == 1)
        {
            hero.Skill();
        }
        else if(hero.tagJump == 2)
        {
            if (animation["Send1"] != null)
            {
                animation.Play("Send1");
            }
            hero.Jump3Over();
        }
    }

    /// <summary>
    /// Plays Send1, then the hero snaps to po1 and mang shows its UI.
    /// </summary>
    public void SkillOver()
    {
        if (animation["Send1"] != null)
        {
            animation.Play("Send1");
        }
        hero.SkillOver();
    }

    public void MusicHrut()
    {
        GameSound.sPlaySound(musicHurt1, 1);
    }
    public void MusicAttack1()
    {
        GameSound.sPlaySound(musicAttack1, 1);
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
        GameSound.sPlaySound(musicWuQi, 1);
    }
}
