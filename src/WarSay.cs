/*
 * Holds one battle dialogue line (war count, round, order, text, id) read from EEJson. It also
 * turns a JSON array into WarSay[] by building one entry per element in index order.
 */
using UnityEngine;
using System;


public class WarSay : EEJsonObjectInterface {
	
	public int warCount;
	public int round;
	public int order;
	public string say;
	public int sayID;

	public bool fromJson(EEJson json)
	{
	
		json.getValue( "warCount", out this.warCount );
		json.getValue( "round", out this.round );
		json.getValue( "order", out this.order );
		json.getValue( "say", out this.say );
		json.getValue( "sayID", out this.sayID );

		// Returns true whichever keys were present.
		return true;
		
	}

	public static WarSay[] GetArray(EEJson json, string key)
	{
		EEJson tmp = null;
		json.getValue( key, out tmp );
		return WarSay.GetArray( tmp );
	}
	
	public static WarSay[] GetArray(EEJson json)
	{
		if( json == null )
		{
			// A null node yields null rather than an empty array.
			return null;
		}
		
		
		
		WarSay[] array = new WarSay[ json.Count() ];
		for( int i = 0; i < array.Length; i++ )
		{
			array[i] = new WarSay();
			array[i].fromJson( json.getAt(i) );
		}
		
		return array;
	}
	
}
