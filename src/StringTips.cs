/*
 * Shows a string tooltip by writing the item's ToString text into one label.
 */
using UnityEngine;

public class StringTips : TipsBase 
{
	public UILabel2 labTxt;
	
	public override void Show ()
	{
		base.Show ();
		
		labTxt.text = item.ToString();
	}
}
