/*
 * Lays out this object's children in a grid of cells, optionally ordered by name, and then
 * refreshes the scroll bars of any UIDraggablePanel above it. When useScale is set, each frame it
 * scales, tints, fades and lifts every child by its horizontal distance from the point under the
 * grid origin, and reports a changed selection index through mOnSelectCall. In LateUpdate it can
 * deactivate children lying well outside the panel clip range, reactivate those inside it, and
 * fire endHandler when the last child's visibility flips. A Reposition call made before Start only
 * sets repositionNow, so Update performs that layout on a later frame and can then drag the panel
 * to the end, the front or an index.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/UIScaleGrid")]
[ExecuteInEditMode]
public class UIScaleGrid : MonoBehaviour {
	public enum Arrangement{
		Horizontal,Vertical
	}
	/// <summary>
	/// Receives a hierarchy child index, so inactive children still count toward it.
	/// </summary>
	public delegate void onSelect(int index);
	public bool hideInactive = true;
	/// <summary>
	/// Raised by the IsEnd setter with the new bool as sender and null event args.
	/// </summary>
	public System.EventHandler endHandler;
	public Arrangement arrangement;
	/// <summary>
	/// Cells per line before wrapping to the next line; zero or less keeps every child on one line.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Consumed once by Update, which clears it, lays out the grid and then runs any pending drag.
	/// </summary>
	public bool repositionNow = false;
	public bool sorted = false;

	public bool useScale = false;
	/// <summary>
	/// Scale at the center point; it falls linearly to mOutScale at distance and stays there
	/// beyond.
	/// </summary>
	public float mScale = 1f;
	public float mOutScale = 0.6f;

	public float mCenterColor = 1;
	public float mOutterColor = 0.5f;
	public float mOutterAlpha = 0.5f;

	/// <summary>
	/// Overwritten every frame while useScale is on, so setting it by hand has no lasting effect.
	/// </summary>
	public float center = 0f;
	/// <summary>
	/// Local x range over which scale, tint, alpha and lift fade from centered to outer values.
	/// </summary>
	public float distance = 400f;
	
	/// <summary>
	/// Written by hitTest as the hit child's hierarchy index, or -1 when nothing is hit.
	/// </summary>
	public int mHitIndex = -1;
	
	public bool isSortInvidibleObject = false;

	/// <summary>
	/// Y given to children at or beyond distance; a child exactly at center gets y 0.
	/// </summary>
	public float offsetY;

	bool mStarted = false;

	public int mSelIndex;
	
	public UIPanel panel;
	
	public onSelect mOnSelectCall;

	/// <summary>
	/// Chooses the axis tested by cutOurRangeObjects, independent of the layout arrangement.
	/// </summary>
	public Arrangement cutArrangement;

	public bool isCutObjects = false;
	/// <summary>
	/// Scratch values rewritten for each child in cutOurRangeObjects.
	/// </summary>
	Vector3 tVect3;
	Transform tTrans;
	float halfW, halfH, minX, maxX, minY, maxY;
	int rliveCount;
	private bool isEnd = false;

	public bool mDragToEndFlag = false;
	public bool mDragToFrontFlag = false;
	public bool mDragToIndexFlag = false;

	/// <summary>
	/// Cells visible on one page; dragToIndex uses it to clamp the target near either end.
	/// </summary>
	public int mDragMaxCountInOnePage = 3;
	public int mDragToIndex = 0;

	void Start () {
        if (panel == null) panel = NGUITools.FindInParents<UIPanel>(gameObject);
		mStarted = true;
		// mStarted is set first so this call lays out now instead of deferring to Update.
		Reposition();
		mSelIndex = 0;
	}
	
	void Update (){
		if (repositionNow){
			repositionNow = false;
			Reposition();
            if (mDragToEndFlag)
            {
                // The drag waits half a second, and dragToEnd repositions again itself before
                // dragging.
                Invoke("dragToEnd", 0.5f);
            }
            else if (mDragToFrontFlag)
            {
                Invoke("dragToFront", 0.5f);
            }
            else if (mDragToIndexFlag)
            {
                dragToIndex();
            }
		}
		if (useScale){
			
			Transform myTransform = transform;
	        // Negating the grid's local x gives the child-space x that sits at the parent's
	        // origin.
	        center = -myTransform.localPosition.x;
			
	        float closest = 9999f;	       
			float maxScale = 0f;
			int maxIndex = -1;
			for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				UIAlpha ua = t.GetComponent<UIAlpha>();
				if (!NGUITools.GetActive(t.gameObject) && hideInactive){continue;}
	            // This local hides the field; this.distance below is the configured range.
	            float distance = Mathf.Abs(t.localPosition.x - center);
				if (distance < closest){
					closest = distance;
					maxIndex = i;
				}
				if (distance < this.distance){
					// Example: range 400, child 100 away gives value 0.75, so with scales 1 and
					// 0.6 the child gets 0.6 + 0.75 × 0.4 = 0.9.
					float value = (this.distance-distance)/this.distance;
					float mScale = this.mOutScale + value*(this.mScale-this.mOutScale);
					t.localScale = new Vector3(mScale,mScale,1f);
					if (maxScale < mScale){
						maxScale = mScale;
						maxIndex = i;
					}
					if (ua){
						float cValue = value*(this.mCenterColor-this.mOutterColor);
						// Above 0.9 the tint snaps to full; otherwise, with 1 and 0.5 and value
						// 0.5, cValue is 0.25 and the tint is 0.5 + 0.0625.
						if(value > 0.9f){
							ua.colorPersent = 1f;
						}else{
							ua.colorPersent = this.mOutterColor + cValue*cValue;
						}
						ua.alpha = this.mOutterAlpha + value*(1-this.mOutterAlpha);
					}
					Vector3 postV = t.transform.localPosition;
					// The lift falls linearly, so the centered child ends at y 0 and an edge child
					// near offsetY.
					postV.y = offsetY*(1-value);
					t.transform.localPosition = postV;
				}else{
					t.localScale = new Vector3(this.mOutScale,this.mOutScale,1f);
					if (ua){
						ua.colorPersent = this.mOutterColor;
						ua.alpha = this.mOutterAlpha;
					}
					Vector3 postV = t.transform.localPosition;
					postV.y = offsetY;
					t.transform.localPosition = postV;
				}
	        }
			// If every child is skipped, maxIndex stays -1 and that value is reported as the
			// selection.
			if (maxIndex != mSelIndex){
				mSelIndex = maxIndex;
				if (mOnSelectCall != null){
					mOnSelectCall(mSelIndex);
				}
	        }
		}
	}
	
	
	/// <summary>
	/// string.Compare here is culture-sensitive, so "item10" sorts before "item2".
	/// </summary>
	public static int SortByName (Transform a,Transform b){
		return string.Compare(a.name,b.name);
	}
	
	
	public void Reposition (){
		// Before Start the layout is deferred; Update performs it once Start has run.
		if (!mStarted){
			repositionNow = true;
			return ;
		}
		Transform myTransform = transform;
		int aX = 0;
		int aY = 0;
		int aZ = 0;
		// Sorting only changes the placement order; the children's order in the hierarchy stays
		// the same.
		if (sorted){
			List<Transform> list = new List<Transform>();
			// normal assort
			for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				if (t){
					if(!hideInactive){
						list.Add(t);
					}else if(NGUITools.GetActive(t.gameObject)){
						list.Add(t);
					}
				}
	        }	
	        list.Sort(SortByName);
	        for (int i = 0, ls = list.Count; i < ls; ++i){
	            Transform t = list[i];
				if (!NGUITools.GetActive(t.gameObject) && hideInactive){continue;}
	            float depth = t.localPosition.z;
	            // Horizontal steps aX along x and moves down a row per wrap; Vertical swaps them.
	            // Example: Horizontal, maxPerLine 3, cells 200, the fifth placed child lands at
	            // (200, -200, 0); z is always reset to 0.
	            t.localPosition = arrangement == Arrangement.Horizontal ?
	                    new Vector3(cellWidth * aX, -cellHeight * aY, 0f) :
	                    new Vector3(cellWidth * aY, -cellHeight * aX, 0f);
				
	            if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}else{
	        for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				if (!NGUITools.GetActive(t.gameObject) && hideInactive){continue;}
				
	            float depth = t.localPosition.z;
    			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * aX, -cellHeight * aY, 0) : new Vector3(cellWidth * aY, -cellHeight * aX, 0);

				if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}
		
		// Scroll bars are refreshed after moving children so their extent matches the new layout.
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) {
			drag.UpdateScrollbars(true);
		}
        
	}

    /// <summary>
    /// Don't Check Object is Active
    /// </summary>
	public void RepositionByAll (){
		// Unlike Reposition, this places inactive children too and runs even before Start.
		Transform myTransform = transform;
		int aX = 0;
		int aY = 0;
		int aZ = 0;
		if (sorted){
			List<Transform> list = new List<Transform>();
			// normal assort
			for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				list.Add(t);
	        }	
	        list.Sort(SortByName);
	        for (int i = 0, ls = list.Count; i < ls; ++i){
	            Transform t = list[i];
	            float depth = t.localPosition.z;
	            t.localPosition = arrangement == Arrangement.Horizontal ?
	                    new Vector3(cellWidth * aX, -cellHeight * aY, 0f) :
	                    new Vector3(cellWidth * aY, -cellHeight * aX, 0f);
				if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}else{
	        for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				
	            float depth = t.localPosition.z;
    			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * aX, -cellHeight * aY, 0 ) : new Vector3( cellWidth * aY, -cellHeight * aX, 0 );
				if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}
		
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) {
			drag.UpdateScrollbars(true);
		}
	}
	
	
	public void RepositionByAll (int count){
		// count shifts every child by count cells further along the line axis, whatever sorted and
		// arrangement are.
		Transform myTransform = transform;
		int aX = 0;
		int aY = 0;
		int aZ = 0;
		if (sorted){
			List<Transform> list = new List<Transform>();
			// normal assort
			for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				list.Add(t);
	        }	
	        list.Sort(SortByName);
	        for (int i = 0, ls = list.Count; i < ls; ++i){
	            Transform t = list[i];
	            float depth = t.localPosition.z;
	            // Every line is shifted by the same count; example: Horizontal, cellWidth 200,
	            // count 2 puts the first child at x 400.
	            t.localPosition = arrangement == Arrangement.Horizontal ?
	                    new Vector3(cellWidth * (aX+count), -cellHeight * aY, 0f) :
	                    new Vector3(cellWidth * aY, -cellHeight * (aX + count), 0f);
				if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}else{
	        for (int i = 0; i < myTransform.childCount; ++i){
	            Transform t = myTransform.GetChild(i);
				
	            float depth = t.localPosition.z;
    			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * (aX+count), -cellHeight * aY, 0 ) : new Vector3( cellWidth * aY, -cellHeight * (aX+count), 0 );
				if (++aX >= maxPerLine && maxPerLine > 0){
	                aX = 0;
	                ++aY;
	            }
	        }
		}
		
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) {
			drag.UpdateScrollbars(true);
		}
	}
	
	
	/// <summary>
	/// x and y are in this object's local space, and each cell is centered on its child. The first
	/// active child in hierarchy order that contains the point wins, whatever hideInactive says.
	/// </summary>
	public GameObject hitTest (float x,float y){
		Transform myTransform = transform;
		float halfCellWidth = cellWidth * 0.5f;
		float halfCellHeight = cellHeight * 0.5f;
		for (int i = 0; i < myTransform.childCount; ++i){
			Transform t = myTransform.GetChild(i);
			if (t && NGUITools.GetActive(t.gameObject)){
				if (x >= t.localPosition.x - halfCellWidth && x <= t.localPosition.x + halfCellWidth){
					if (y >= t.localPosition.y - halfCellHeight && y <= t.localPosition.y + halfCellHeight){
						mHitIndex = i;
		                return t.gameObject;
					}
				}
			}
		}
		mHitIndex = -1;
		return null;
	}

	void LateUpdate()
	{
		// Runs after Update, so culling sees this frame's child positions.
		cutOurRangeObjects ();
	}

	public void cutOurRangeObjects()
	{
		if (!isCutObjects || !panel)
			return;

		halfW = cellWidth * 0.5f;
		halfH = cellHeight * 0.5f;
		for (int i = 0; i < transform.childCount; i++) {
			tTrans = transform.GetChild(i);
			tVect3 = tTrans.localPosition;

			switch (cutArrangement) {
			case Arrangement.Horizontal:
				// clipRange holds center in x,y and size in z,w; the kept band reaches two cells
				// past each edge. Example: x 0, z 600, cell 200 gives -700 to 700.
				minX = panel.clipRange.x - panel.clipRange.z * 0.5f - 2 * cellWidth;
				maxX = panel.clipRange.x + panel.clipRange.z * 0.5f + 2 * cellWidth;
				if (tVect3.x + halfW < minX || tVect3.x - halfW > maxX) {
					if (NGUITools.GetActive(tTrans.gameObject)) {
						// Cells that fit the clip width plus one; example: z 600, cell 200 gives
						// 4. Children within that many of the start or end stay active while the
						// view is near that end.
						rliveCount = (int)((panel.clipRange.z) / (cellWidth)) + 1;
						if ((panel.clipRange.x < panel.clipRange.z && i - rliveCount < 0)
							||
						    (panel.clipRange.x + panel.clipRange.z > transform.childCount * cellWidth && i + rliveCount >= transform.childCount))
							continue;
						tTrans.gameObject.SetActive(false);
					}
				} else if ((!NGUITools.GetActive(tTrans.gameObject))) {
					tTrans.gameObject.SetActive(true);
				}
				break;
			case Arrangement.Vertical:
				// Same test along y with the band taken from the clip height.
				minY = panel.clipRange.y - panel.clipRange.w * 0.5f - 2 * cellHeight;
				maxY = panel.clipRange.y + panel.clipRange.w * 0.5f + 2 * cellHeight;
				if (tVect3.y + halfH < minY || tVect3.y - halfH > maxY) {
					if (NGUITools.GetActive(tTrans.gameObject)) {
						rliveCount = (int)((panel.clipRange.w) / (cellWidth)) + 1;
						if ((panel.clipRange.y < panel.clipRange.w && i - rliveCount < 0)
							||
						    (panel.clipRange.y + panel.clipRange.w > transform.childCount * cellWidth && i + rliveCount >= transform.childCount))
							continue;
						tTrans.gameObject.SetActive(false);
					}
				} else if ((!NGUITools.GetActive(tTrans.gameObject))) {
					tTrans.gameObject.SetActive(true);
				}
				break;
			}

			//if the last object is visible invoke the event handler

			if (i == transform.childCount - 1 && tTrans.gameObject.activeInHierarchy != IsEnd) {
				IsEnd = tTrans.gameObject.activeInHierarchy;
			}
		}
	}

	public bool IsEnd{
		get{ return isEnd;}
		set{
			// endHandler runs only on a real change, not on every assignment.
			if(isEnd != value){
				isEnd = value;
				if(endHandler != null){
					endHandler(isEnd,null);
				}
			}
		}
	}

	public void dragToEnd()
	{
		// The layout is rebuilt before dragging so the panel measures the final content bounds.
		Reposition ();
		if (panel) {
			UIDraggablePanel draggablePanel = panel.GetComponent<UIDraggablePanel>();
			draggablePanel.dragToEnd();	
		}
	}

	public void dragToFront()
	{
		Reposition ();
		if (panel) {
			UIDraggablePanel draggablePanel = panel.GetComponent<UIDraggablePanel>();
			draggablePanel.dragToFront();	
			// A press and release on the panel follow the jump to the front.
			draggablePanel.Press(true);
			draggablePanel.Press(false);
		}
	}

	public void dragToIndex()
	{
		Reposition ();
		if(panel){
			UIDraggablePanel draggablePanel = panel.GetComponent<UIDraggablePanel>();

			int dragIndex = mDragToIndex;
			// Example: 3 per page, 10 children: indices 0 to 2 target 1, indices 7 and up target
			// 8, others target themselves.
			if(mDragToIndex < mDragMaxCountInOnePage)
			{
				dragIndex = mDragMaxCountInOnePage / 2;
			}
			else if(mDragToIndex >= transform.childCount - mDragMaxCountInOnePage)
			{
				dragIndex = transform.childCount - 1 - mDragMaxCountInOnePage / 2;
			}
			if(arrangement == Arrangement.Horizontal)
			{
				// Moving content by minus the cell offset brings that cell to the panel's origin.
				Vector3 dragPos = new Vector3(-Mathf.Abs(cellWidth) * dragIndex,0,0);
				draggablePanel.dragToPos(dragPos);
			}
			else
			{
				if(cellHeight<0)
				{
					if(mDragToIndex < mDragMaxCountInOnePage)
					{
						// With negative cellHeight, an index near the front targets a cell counted
						// from the far end; example: 3 per page, 10 children gives 8.
						dragIndex = mDragMaxCountInOnePage / 2 - mDragMaxCountInOnePage + transform.childCount;
					}
					Vector3 dragPos = new Vector3(0,-Mathf.Abs(cellHeight) * dragIndex,0);
					draggablePanel.dragToPos (dragPos.y);
					// The layout is refreshed again a tenth of a second after the drag starts.
					Invoke("Reposition",0.1f);
				}
				else
				{
					Vector3 dragPos = new Vector3(0,-Mathf.Abs(cellHeight) * dragIndex,0);
					draggablePanel.dragToPos(dragPos);
				}


			}




		}
	}
	
	public void setSelectIndex(int index)
	{
		if(index >=0 && index < transform.GetChildCount())
		{
		 	mSelIndex = index;
			UISelectDraggablePanel draggablePanel = panel.GetComponent<UISelectDraggablePanel>();
			if(draggablePanel)
			{
				// The spring target is always on x, so it matches a horizontal layout with this
				// index at the origin.
				float pos = -mSelIndex*cellWidth;
				draggablePanel.springToPos(new Vector3(pos,0,0));
			}
		}
	}
}
