/*
 * Base behaviour whose virtual Fun does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class NextItem : MonoBehaviour
{

	public virtual void Fun ()
	{
		
	}
}
