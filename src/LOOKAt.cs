using UnityEngine;

/// <summary>
/// Each frame copies the goal's pose, then backs off 6 units along the goal's local forward axis.
/// </summary>
public class LOOKAt : MonoBehaviour {
    public Transform goal;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = goal.position;
        transform.rotation = goal.rotation;
        transform.Translate(Vector3.forward * -6);
    }
}
