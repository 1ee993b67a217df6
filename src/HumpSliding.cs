/*
 * Runs a horizontal carousel of fixed slots over a list of objects. The centred slot is scaled to
 * Max and the others to Min, and a press, drag and release of more than 10 units sideways starts a
 * move. A move calls Move every 0.01 seconds for 50 steps. The slot lying 800 to 1000 units from
 * the centre is moved to the far side and given a new object. header indexes objList, while
 * selectIndex and nextIndex are slot indices that wrap around content.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HumpSliding : MonoBehaviour {
	
	public HumpSlidingItem[] content;
	public Vector2 Max;
	public Vector2 Min;
	public Arrangement arrang;
	public Sort sort;
	public Sort humpSort;
	private List<object> objList;
	public List<object> contentValue;
	public int maxLength;
	public Vector2 Size;
	
	/// <summary>
	/// While true, LeftMove and RightMove return at once; Move clears it when it finishes.
	/// </summary>
	private bool IsMoveStart = false;
	private bool IsLeftMove = false;

	int selectIndex = 0;
	int nextIndex = 0;
	/// <summary>
	/// List index of the centred object, kept between 0 and objList.Count - 1 by the move guards.
	/// </summary>
	int header = 0;

	public enum Arrangement
	{
		Horizontal = 0,
		Vertical = 1,
	}

	// Use this for initialization
	void Start () 
	{
		selectIndex = 0;
		// InitContent stores this local list in the field.
		List<object> objList = new List<object>();
		for (int i = 0; i < GameData.fightRewardInfoData.Count; i++) 
		{
			if(GameData.fightRewardInfoData[i].type == 0)
			{
				objList.Add(GameData.fightRewardInfoData[i]);
			}
		}
		InitContent (objList);
		InitContent (selectIndex);
	}
	
	public void InitContent(List<object> objList)
	{
		this.objList = objList;
		for (int i = 0; i < content.Length; i++) 
		{
			// Slot i shows list item i from selectIndex on. Slots past the end of the list get
			// null, which hides them.
			if(i >= selectIndex && i < objList.Count)
			{
				content[i].item = objList[i];
			}
			else
			{
				content[i].item = null;
			}
		}
		header = 0;
	}
	
	public void InitContent(int index)
	{
		for (int i = 0; i < content.Length; i++) 
		{
			Vector3 scale = new Vector3(Min.x , Min.y , 1.0f);
			if(i == index)
			{
				scale.x = Max.x;
				scale.y = Max.y;
			}
			if(arrang == Arrangement.Horizontal)
			{
				// Slot i sits (i - index) * Size.x from the centre; with Size.x 200 and index 0,
				// slot 2 sits at 400.
				SetContent(content[i] , scale , new Vector3((i - index) * Size.x , 0 , 0));
			}
			else
			{
				SetContent(content[i] , scale , new Vector3(0 , i * Size.y , 0));
			}
		}
	}

	public void SetContent(HumpSlidingItem item , Vector3 scale , Vector3 locPoint)
	{
		item.transform.localScale = scale;
		item.transform.localPosition = locPoint;
	}

	public void LeftMove()
	{
		if (IsMoveStart)
		{
			return;
		}
		if(header == (objList.Count - 1))
		{
			return;
		}
		header++;
		IsMoveStart = true;
		IsLeftMove = true;
		// 8 units per step over 50 steps moves every slot 400 in all.
		offVecTemp = new Vector3 (-8 , 0 , 0);
		count = 0;
		HumpSlidingItem item = GetChangeItem ();
		Vector3 loc = item.transform.localPosition;
		// The recycled slot jumps to x = 800 and takes the object maxLength/2 past header. Past
		// the end of the list it gets null and is hidden.
		loc.x = 800;
		if((header + maxLength / 2) < objList.Count)
		{
			item.item = objList [header + maxLength / 2];
		}
		else
		{
			item.item = null;
		}
		item.transform.localPosition = loc;
		InvokeRepeating ("Move", 0.01f, 0.01f);

		// The next selected slot wraps from the last slot back to 0.
		if (selectIndex < content.Length - 1) {
			nextIndex = selectIndex + 1;
		} else {
			nextIndex = 0;
		}
	}
	
	public void RightMove()
	{
		if (IsMoveStart)
		{
			return;
		}
		if(header == 0)
		{
			return;
		}
		header--;
		IsMoveStart = true;
		IsLeftMove = false;
		offVecTemp = new Vector3 (8 , 0 , 0);
		count = 0;
		HumpSlidingItem item = GetChangeItem ();
		Vector3 loc = item.transform.localPosition;
		loc.x = -800;
		item.transform.localPosition = loc;
		if((header - maxLength / 2) >= 0)
		{
			item.item = objList [header - maxLength / 2];
		}
		else
		{
			item.item = null;
		}
		InvokeRepeating ("Move", 0.01f, 0.01f);

		if (selectIndex > 0) {
			nextIndex = selectIndex - 1;
		} else {
			nextIndex = content.Length - 1;
		}
	}

	Vector2 offVec;
	int count = 0;
	Vector3 offVecTemp;

	public void Move()
	{
		// After 50 steps the old selected slot has lost 0.5 scale and the new one has gained 0.5;
		// then the invoke stops and new moves are allowed again.
		if (count == 50)
		{
			CancelInvoke ();
			selectIndex = nextIndex;
			IsMoveStart = false;
			return;
		}
		for (int i = 0; i < content.Length; i++)
		{
			Vector3 newLoc = content [i].transform.localPosition;
			newLoc += offVecTemp;
			Vector3 newScale = content [i].transform.localScale;
			if (i == selectIndex) {
				newScale += new Vector3 (-0.01f, -0.01f, 0);
			} else if (i == nextIndex) {
				newScale += new Vector3 (0.01f, 0.01f, 0);
			}
			SetContent (content [i], newScale, newLoc);
		}
		count++;
	}

	/// <summary>
	/// Returns the first slot with |x| in [800, 1000), or null if there is none.
	/// </summary>
	public HumpSlidingItem GetChangeItem()
	{
		HumpSlidingItem item = (new List<HumpSlidingItem>(content)).Find (delegate(HumpSlidingItem x) {
			return Mathf.Abs (x.transform.localPosition.x) >= 800 && Mathf.Abs (x.transform.localPosition.x) < 1000;
		});
		return item;
	}
	
	public void OnDrag(Vector2 delta)
	{
		offVec += delta;
	}
	
	public void OnPress(bool press)
	{
		if (press)
		{
			offVec = new Vector2 ();
		}
		else
		{
			// Releases with 10 units or less of horizontal drag are ignored; positive x moves
			// right and negative x moves left.
			if (Mathf.Abs(offVec.x) > 10)
			{
				if (offVec.x > 0)
				{
					RightMove();
				}
				else
				{
					LeftMove();
				}
			}
		}
	}
}
