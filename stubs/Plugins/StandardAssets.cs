// Stand-in for Unity's standard-asset camera scripts SmoothFollow and SmoothLookAt, on stand-in time.
using UnityEngine;

/// <summary>
/// Keeps the camera distance behind target and height above it, eased toward that spot each frame, looking at target.
/// followAngle turns the spot around target, in degrees from straight behind it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float followAngle = 0f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y + followAngle, rotationDamping * Time.deltaTime);
        float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
        Vector3 pos = target.position - Quaternion.Euler(0f, angle, 0f) * Vector3.forward * distance;
        pos.y = y;
        transform.position = pos;
        transform.LookAt(target);
    }
}

/// <summary>
/// Turns toward target each frame, eased by damping when smooth.
/// </summary>
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping = 6f;
    public bool smooth = true;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (smooth)
        {
            Quaternion look = Quaternion.LookRotation(target.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, look, damping * Time.deltaTime);
        }
        else
        {
            transform.LookAt(target);
        }
    }
}
