/*
 * Moves the camera rig: Move tweens this object to moveTo over one second with iTween, puts po at
 * moveTo plus fw, and keeps the static nowMove true for 0.8 seconds. GetPo creates an empty object
 * named CameraPo when po is unset.
 */
using UnityEngine;

public class St : MonoBehaviour {
    public Transform cameraTrans;
    public Transform po;
    public Vector3 backPo;
    public Vector3 fw;
    float timer = 2;
    public float speed = 5;
    public static bool nowMove = false;
    public Vector3 befor;
	void Start () {
        WroldChangeScreen.lco = transform.position;
        GetPo();
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void Move(Vector3 moveTo) {
        Vector3 fenzi = fw + moveTo;
        po.position = fenzi;
        nowMove = true;
        iTween.MoveTo(this.gameObject, moveTo, 1);
        this.Invoke("SetState", 0.8f);
    }
    public void SetState() {
        nowMove = false;
    }

    public Transform GetPo() {
        if (po == null)
        {
            GameObject gameOb = new GameObject();
            po = gameOb.transform;
            po.name = "CameraPo";
        }
        return po;
    }
}
