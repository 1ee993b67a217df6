/*
 * Plain data holder for one server entry; state starts at zero.
 */
using UnityEngine;


public class GameInfo
{
	public int serverId;
	public string name;
	public string gameUrl;
	public string chatUrl;
	public string stateName;
	public int state = 0;
	
	public GameInfo ()
	{
	}
}
