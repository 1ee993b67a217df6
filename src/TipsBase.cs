/*
 * Manages one shared tooltip through static state. ShowTips either reuses the live tooltip object
 * or, when none exists or the hero/goods kind changes, destroys it and requests a prefab
 * asynchronously. creteUI is the load callback: it instantiates the prefab and repeats the
 * positioning and filling that ShowTips does on reuse. isLoading blocks new requests from the
 * start of ShowTips until positioning finishes or the callback runs, and Hide clears it.
 * Subclasses override Show to fill their labels from item.
 */
using UnityEngine;

public class TipsBase : MonoBehaviour 
{
	/// <summary>
	/// The single live tooltip component. ShowTips and creteUI replace it with the HeroTips,
	/// GoodsTips or StringTips component matching the item.
	/// </summary>
	public static TipsBase tips;
	public static bool isLoading = false;
	
	public TipsType type;
	public System.Object item;
	/// <summary>
	/// LockTips sets this to false, and nothing in this class sets it back to true.
	/// </summary>
	public static bool isRun = true;
	
	void Start ()
	{	
	}
	
	void Update ()
	{
	}
	
	public static void ShowTips(System.Object obj, Vector3 vec, GameObject panel)
	{
		if(obj == null) return ;
		// A request made while a load is pending or after LockTips is dropped, not queued.
		if(!isRun || isLoading) return ;
		
		isLoading = true;
		
		if(obj is HeroObject ||  obj is Goods || obj is string)
		{
			GameObject resource = null;
			// The existing tooltip is destroyed and rebuilt when a hero follows a goods tooltip
			// or goods follows a hero tooltip; otherwise its object is reused.
			if(tips == null || (obj is HeroObject && tips.type == TipsType.goods) || (obj is Goods && tips.type == TipsType.hero))
			{			
				if(tips != null)
				{
   					Hide();
				}
				
				if(obj is HeroObject)
				{
					// The trailing obj, vec and panel arrive in creteUI as parm[0], parm[1] and
					// parm[2]. isLoading stays true until that callback resets it.
					ResManager.createRes("WXQY/assets/ui/tips.ui", "heroBoxTips", "GUI/Tips/prefab/heroBoxTips", creteUI, obj, vec, panel);
				}
				else if(obj is Goods)
				{
					// Goods with itemType 1 use the goodsTips prefab, and all other goods use
					// otherTips.
					if(((Goods)obj).itemType == 1)
					{
						ResManager.createRes("WXQY/assets/ui/tips.ui", "goodsTips", "GUI/Tips/prefab/goodsTips", creteUI, obj, vec, panel);
					}
					else
					{
						ResManager.createRes("WXQY/assets/ui/tips.ui", "otherTips", "GUI/Tips/prefab/otherTips", creteUI, obj, vec, panel);
					}
				}
				else if(obj is string)
				{
					ResManager.createRes("WXQY/assets/ui/tips.ui", "itemTips", "GUI/Tips/prefab/itemTips", creteUI, obj, vec, panel);
				}
				
				return ;
			}
						
			resource = tips.gameObject;
			
			if(obj is HeroObject)
			{
				tips = resource.GetComponent<HeroTips>();			
			}
			else if(obj is Goods)
			{
				tips = resource.GetComponent<GoodsTips>();
			}
			else if(obj is string)
			{
				tips = resource.GetComponent<StringTips>();
			}
			
			// The world position is set first and the object is parented under the panel. The
			// local position is then read back, so the offsets below work in panel space.
			resource.transform.position = vec;
			resource.transform.parent = panel.transform;
			NGUITools.MarkParentAsChanged(resource);
			vec = resource.transform.localPosition;
			if(obj is HeroObject)
			{
				// Near an edge the tooltip is pushed toward the center. For example, a hero at
				// local (250, -180) moves to (50, -65).
				if(vec.x > 200)
				{
					vec.x = vec.x - 200;
				}
				else if(vec.x < -200)
				{
					vec.x = vec.x + 200;
				}
				
				if(vec.y > 150)
				{
					vec.y = vec.y - 115;
				}
				else if(vec.y < -150)
				{
					vec.y = vec.y + 115;
				}
			}
			else if(obj is Goods)
			{
				if(vec.x > 200)
				{
					vec.x = vec.x - 190;
				}
				else if(vec.x < 200)
				{
					vec.x = vec.x + 190;
				}
				
				if(vec.y > 150)
				{
					vec.y = vec.y - 164;
				}
				else if(vec.y < -150)
				{
					vec.y = vec.y + 164;
				}	
			}
			else if(obj is string)
			{
				if(vec.x > 200)
				{
					vec.x = vec.x - 190;
				}
				else if(vec.x < 200)
				{
					vec.x = vec.x + 190;
				}
			}
			
			// z of -20 places the tooltip in front of other panel content.
			vec.z = -20;
			resource.transform.localPosition = vec;
		}
		
		// Show runs only when the item differs from the one already shown, so hovering the same
		// item again skips refilling the labels.
		if(!(tips.item != null && tips.item.Equals(obj)))
		{
			tips.item = obj;
			tips.Show();
		}
		
		if(!tips.gameObject.activeInHierarchy)
		{ 
			tips.gameObject.SetActive(true);
		}
		
		isLoading = false;
	}

	public static void creteUI (Object resObj, params object[] parm)
	{
		// If loading failed and resObj is null, nothing is created and only isLoading is reset.
		if (resObj)
		{
			GameObject resource = Instantiate (resObj) as GameObject;
			if(parm [0] is HeroObject)
			{
				tips = resource.GetComponent<HeroTips>();			
			}
			else if(parm [0] is Goods)
			{
				tips = resource.GetComponent<GoodsTips>();
			}
			else if(parm [0] is string)
			{
				tips = resource.GetComponent<StringTips>();
			}
			
			resource.transform.position = (Vector3)parm [1];
			resource.transform.parent = (parm [2] as GameObject).transform;
			NGUITools.MarkParentAsChanged(resource);
			Vector3 vec = resource.transform.localPosition;
			if(parm [0] is HeroObject)
			{
				if(vec.x > 200)
				{
					vec.x = vec.x - 200;
				}
				else if(vec.x < -200)
				{
					vec.x = vec.x + 200;
				}
				
				if(vec.y > 150)
				{
					vec.y = vec.y - 115;
				}
				else if(vec.y < -150)
				{
					vec.y = vec.y + 115;
				}
			}
			else if(parm [0] is Goods)
			{
				if(vec.x > 200)
				{
					vec.x = vec.x - 190;
				}
				else if(vec.x < 200)
				{
					vec.x = vec.x + 190;
				}
				
				if(vec.y > 150)
				{
					vec.y = vec.y - 164;
				}
				else if(vec.y < -150)
				{
					vec.y = vec.y + 164;
				}	
			}
			else if(parm [0] is string)
			{
				if(vec.x > 200)
				{
					vec.x = vec.x - 190;
				}
				else if(vec.x < 200)
				{
					vec.x = vec.x + 190;
				}
			}			
			vec.z = -20;
			resource.transform.localPosition = vec;
			
			if(!(tips.item != null && tips.item.Equals(parm [0])))
			{
				tips.item = parm [0];
				tips.Show();
			}
			
			if(!tips.gameObject.activeInHierarchy)
			{ 
				tips.gameObject.SetActive(true);
			}
		}
		
		isLoading = false;
	}	
	
	public static void  MoveTips(Vector2 vec)
	{
		if(tips == null) 
		{
			Debug.LogError("tips move : tips is null");
			return ;
		}
		
		// Shifts the tooltip by the given delta in its parent's local space and leaves z
		// unchanged.
		Vector3 pos = tips.gameObject.transform.localPosition;
		pos.x = pos.x + vec.x;
		pos.y = pos.y + vec.y;
		tips.gameObject.transform.localPosition = pos;
	}
	
	public virtual void Show ()
	{

	}
	
	public void Move(Vector2 vec)
	{
		
	}
	
	public static void Hide ()
	{
		if(tips == null) return;
		GameObject obj = tips.gameObject;
		// tips is cleared and isLoading is reset before Destroy, so the next ShowTips is neither
		// blocked nor given the destroyed object.
		tips = null;
		isLoading = false;
		Destroy(obj);
	}
	
	public static void LockTips()
	{
		isRun = false;
		Hide();
	}
	
	public static Color GetTipsColor(int qual)
	{
		// Qualities outside 1–15 log an error and return this fully transparent black.
		Color color = new Color(0,0,0,0); 
	
		if(qual > 15 || qual < 1)
		{
			Debug.LogError("color not find!");
			return color;
		}
		
		switch(qual)
		{
		// Qualities 11–15 share one color, and 6–10 share another. For example, qual 3 gives (79,
		// 153, 197)/255 ≈ (0.31, 0.60, 0.77, 1).
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
			color = new Color(244.0f/255, 200.0f/255, 26.0f/255, 255.0f/255);
			break;
		case 1:
			color = new Color(222.0f/255, 213.0f/255, 197.0f/255, 255.0f/255);
			break;
		case 2:
			color = new Color(133.0f/255, 198.0f/255, 51.0f/255, 255.0f/255);
			break;
		case 3:
			color = new Color(79.0f/255, 153.0f/255, 197.0f/255, 255.0f/255);
			break;
		case 4:
			color = new Color(197.0f/255, 80.0f/255, 186.0f/255, 255.0f/255);
			break;
		case 5:
			color = new Color(216.0f/255, 93.0f/255, 41.0f/255, 255.0f/255);
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			color = new Color(224.0f/255, 32.0f/255, 12.0f/255, 255.0f/255);
			break;
		}
		
		return color;
	}

}
