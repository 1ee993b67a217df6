/*
 * Stretches a line object between two points. SetLines scales child t along x to the distance and
 * offsets it by half that along z, then places the root at po facing the target.
 */
using UnityEngine;

public class LineCall : MonoBehaviour
{
    public Transform t;
    public Transform look;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetLines(Vector3 po, Transform to)
    {
        look = to;

        Vector3 tempPo = po - to.position;


         // This is the vector's magnitude. From (0,0,0) to (3,0,4) it gives 5, so the child gets
         // an x scale of 5 at z 2.5.
         float distance=Mathf.Sqrt(tempPo.x*tempPo.x + tempPo.y*tempPo.y + tempPo.z*tempPo.z);
        Vector3 tempScale = t.localScale;
        Vector3 tempPos = t.localPosition;
        tempScale.x = distance;
        tempPos.z = distance / 2;
        t.localScale = tempScale;
        t.localPosition = tempPos;

        transform.position = po;
        transform.LookAt(to.position);
    }
}
