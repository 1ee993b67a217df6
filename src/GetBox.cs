/*
 * Plays the Kai clip on the legacy Animation of each direct child transform.
 */
using UnityEngine;

public class GetBox : MonoBehaviour {
    public Transform upOp;
    public void OpenAnimation()
    {
        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            this.transform.GetChild(i).animation.Play("Kai");
        }
    }

}
