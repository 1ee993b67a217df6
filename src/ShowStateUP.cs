using UnityEngine;

/// <summary>
/// The state mark above a fighter; HeroState keeps it at the fighter's upper anchor.
/// </summary>
public class ShowStateUP : MonoBehaviour
{
}
