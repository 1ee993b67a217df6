/*
 * Empty MonoBehaviour: neither its constructor nor Do runs any statements.
 */
using UnityEngine;

public class CameraCapture : MonoBehaviour
{
	
	
	public CameraCapture ()
	{
	}
	
	public void Do()
	{
	}
}
