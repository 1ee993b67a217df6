/*
 * Plays one named legacy animation clip per state (send, move, attack, magic attack, win) and
 * remembers the last state entered, so repeated calls for the same state do not restart its clip.
 */
using UnityEngine;

public class AnimctionMange : MonoBehaviour
{
    /// <summary>
    /// Starts equal to SEND, so a first Send() plays nothing until another state has been entered.
    /// </summary>
    int animctionState = SEND;

    /// <summary>
    /// Distinct tokens used only for equality checks against animctionState.
    /// </summary>
    private static int SEND = 0x111111;
    private static int ATTACK = 0x222222;
    private static int MAGICATTACK = 0x333333;
    private static int MOVE = 0x004444;
    private static int WIN = 0x005555;

    public string send = string.Empty;
    public string attack = string.Empty;
    public string magicAttack = string.Empty;
    public string win = string.Empty;
    public string move = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Send()
    {
        // A state whose clip name is left empty is skipped entirely, and animctionState keeps its
        // old value.
        if (animctionState != SEND && send.Equals(string.Empty) == false)
        {
            animctionState = SEND;
            animation.Play(send);
        }
    }
    public void Move()
    {
        if (animctionState != MOVE && move.Equals(string.Empty) == false)
        {
            animation.Play(move);
            animctionState = MOVE;
        }
    }
    public void Attack()
    {
        if (animctionState != ATTACK && attack.Equals(string.Empty) == false)
        {
            animctionState = ATTACK;
            animation.Play(attack);
        }
    }
    public void MagicAttack()
    {
        if (animctionState != MAGICATTACK && magicAttack.Equals(string.Empty) == false)
        {
            animation.Play(magicAttack);
            animctionState = MAGICATTACK;
        }
    }
    public void Win()
    {
        if (animctionState != WIN && win.Equals(string.Empty) == false)
        {
            animation.Play(win);
            animctionState = WIN;
        }
    }
}
