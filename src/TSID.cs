/*
 * Holds a hero id together with an array of string ids in settable auto-properties.
 */
using UnityEngine;

public class TSID
{
		void Start ()
		{
		
		}
	
		void Update ()
		{
	
		}

		public string heroId {
				set;
				get;
		}

		public string[] ids {
				get;
				set;
		}
}
