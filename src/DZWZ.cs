using UnityEngine;

/// <summary>
/// Publishes this object's world position for other scripts.
/// </summary>
public class DZWZ : MonoBehaviour {

    /// <summary>
    /// Stays Vector3.zero until a DZWZ has started; the last one to start sets it.
    /// </summary>
    public static Vector3 DaZhaoWeiZi;
    void Start()
    {
        DaZhaoWeiZi = transform.position;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
