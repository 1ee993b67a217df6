/*
 * Task states: unfinished is 0, finished is 1 and receive is 2 by implicit numbering.
 */
using UnityEngine;
public enum taskType
{
	unfinished=0,
	finished,
	receive
}
