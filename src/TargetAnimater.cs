using UnityEngine;

/// <summary>
/// Sits on an animated scene object; SceneAnimationController gives it, in mCtrlObject, the
/// "Skin" of the role the animation moves.
/// </summary>
public class TargetAnimater : MonoBehaviour
{
	public GameObject mCtrlObject;
}
