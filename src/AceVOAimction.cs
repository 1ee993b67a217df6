/*
 * Relays animation events for one character: it plays the left and right move sounds, turns an
 * index from its AceVOObject into a standby clip, and on Over asks that object for the next index.
 */
using UnityEngine;

public class AceVOAimction : MonoBehaviour {

    public AceVOObject hero;
    public AudioClip leftMove;
    public AudioClip rightMove;
    public AudioSource source;


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void LeftMove()
    {
        GameSound.sPlaySound(leftMove, 1);
    }
    public void RightMove()
    {
        GameSound.sPlaySound(rightMove, 1);
    }
    public void Send(int index)
    {
        // Any index other than 0, 1 or 2 plays nothing and leaves the current clip running.
        if (index == 0)
            animation.Play("StandBy");
        else if(index==1)
            animation.Play("StandBy01");
        else if(index==2)
            animation.Play("StandBy02");
    }

    public void Over()
    {
        hero.ChengSend();
        
    }
    public void Move()
    {
        animation.Play("Run");
    }
}
