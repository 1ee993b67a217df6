/*
 * Scrolls a longer data list (items) through a fixed set of recycled cell views (content).
 * InitSlidePackContent or SetTop fills the cells and lays them out with InitContent; isMoveStart
 * and isMoveEnd then check whether the first or last item is on screen. Each drag step reaches
 * SetContent(Vector2), which clamps it, moves every cell unless an edge stop is set, and jumps
 * cells that leave one side over to the other, where ShowSlidePackItem gives them the item one
 * full set of cells away. OnPress and the parameterless SetContent add a decaying glide after
 * release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SlidePack : IgnoreTimeScale
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}
	/// <summary>
	/// Cells per column in Horizontal layout and per row in Vertical layout. Zero or less puts
	/// every cell on one line (see InitContent).
	/// </summary>
	public int maxPerLine = 1;
	public bool moveCross;
	public int cellWidth;
	public int cellHeight;
    public int maxLength;
    /// <summary>
    /// The largest distance a single drag step may move the cells, in either direction.
    /// </summary>
    public int maxMoveCount = 30;

    private int startMoveOff = 10;
    /// <summary>
    /// Amount the glide step shrinks on each 0.05 s tick, and also the magnitude below which the
    /// glide stops.
    /// </summary>
    private int offCount = 5;
    /// <summary>
    /// Last drag step received; it also serves as the current glide velocity.
    /// </summary>
    private Vector2 pVec = new Vector2();
    /// <summary>
    /// Change in magnitude between the last two drag steps on the scroll axis. OnPress starts a
    /// glide only when this exceeds 10.
    /// </summary>
    private Vector2 offVec = new Vector2();

    /// <summary>
    /// Raised on every drag step with a boxed bool in the sender slot: true when some cell holds
    /// the last item.
    /// </summary>
    public EventHandler endHandler;
    /// <summary>
    /// Raised on every drag step with a boxed bool in the sender slot: true when some cell holds
    /// the first item.
    /// </summary>
    public EventHandler startHandler;
	public Arrangement arrangement;
    /// <summary>
    /// Cell views reused for all items. When a cell wraps, it jumps a distance of maxLength + 1
    /// cell sizes.
    /// </summary>
    public SlidePackContent[]  content;
    public IList<object> items;

	private bool isTail;
	/// <summary>
	/// True when the first item is shown and its cell has been pulled past its start rest position.
	/// While true, movement toward the start is blocked.
	/// </summary>
	private bool isStartStop = false;
	/// <summary>
	/// True when the last item is shown and its cell has moved past the end bound. While true,
	/// movement toward the end is blocked.
	/// </summary>
	private bool isEndStop = false;
    /// <summary>
    /// Backs isStart: true when no cell holds the first item, so cells may wrap at the start edge.
    /// </summary>
    private bool _isStart;
    /// <summary>
    /// Backs isEnd: true when no cell holds the last item, so cells may wrap at the end edge.
    /// </summary>
    private bool _isEnd;
   
    private   bool isStart{ 
        get{
            return _isStart;
        } 

        set
        {
            _isStart = value;
        }
    }
    private   bool isEnd
    {
        get{
            return _isEnd;
        } 
        set
        {
            _isEnd = value;
        }
    }


	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Sets the slide pack content.
    /// </summary>
    /// <param name="items">Items.</param>
	public void InitSlidePackContent(IList<object> items)
    {
        this.items = items;
        Debug.Log(content);
        // Cells beyond the item count get a null item.
        for(int i = 0; i < content.Length; i ++)
        {
            if(i < items.Count)
            {
                content[i].item = items[i];
            }
            else if(i < content.Length)
            {
                content[i].item = null;
            }
            
        }
		// The flags are computed from the positions InitContent has just set, so this order
		// matters.
		InitContent(false);
        // With no items the flags keep their old values, because isMoveStart and isMoveEnd read
        // items[0] and items[Count - 1].
        if(items.Count > 0)
        {
			isStart = isMoveStart();
			isEnd = isMoveEnd();
        }
    }

	public void SetTop(int top)
	{
        // Computed before top is clamped. It is true only when the last index is asked for, and it
        // makes InitContent shift the layout back by one cell.
        bool end = items != null && top == items.Count-1;
        if(items == null || items.Count - 1 < top)
        {
            return;
        }
        // Keeps every cell filled near the end. With 20 items and 5 cells, top 18 becomes 15, so
        // items 15 to 19 are shown.
        if(items.Count > content.Length && (items.Count - top) < content.Length)
        {
            top = items.Count - content.Length;
        }
		for(int i = 0; i < content.Length; i ++)
		{
            if(i + top < items.Count)
			{

                content[i].item = items[i + top];
			}
            else if(i < content.Length)
            {
                content[i].item = null;
            }
            
		}
		InitContent(end);
		if(items.Count > 0)
		{
			isStart = isMoveStart();
			isEnd = isMoveEnd();
		}
	}

    public void OnPress(bool press)
    {
        // On release in Horizontal layout, a large enough change between the last drag steps
        // starts the glide 0.05 s later. A new press cancels any pending glide.
        if(!press)
        {
            if(arrangement == Arrangement.Horizontal)
            {
                if(offVec.x > 10 || offVec.y > 10)
                {
                    Invoke("SetContent", 0.05f);
                }
            }
        }
        else
        {
            CancelInvoke("SetContent");
        }

    }

    public void SetContent()
    {
        // Shrinks the remembered step toward zero by offCount on the scroll axis. A last step of
        // 23 glides as 18, 13 and 8, then stops at 3.
        if(arrangement == Arrangement.Horizontal)
        {
            if(pVec.x > 0)
            {
                pVec.x = pVec.x - offCount;
            }
            else
            {
                pVec.x = pVec.x + offCount;
            }

        }
        else
        {
            if(pVec.y > 0)
            {
                pVec.y = pVec.y - offCount;
            }
            else
            {
                pVec.y = pVec.y + offCount;
            }
        }
        if(arrangement == Arrangement.Horizontal)
        {
            if(Mathf.Abs(pVec.x) < offCount)
            {
                return;
            }
        }
        else
        {
            if(Mathf.Abs(pVec.y) < offCount)
            {
                return;
            }
        }

        // SetContent(pVec) stores the same value back into pVec and sets offVec to zero; then the
        // next tick is scheduled.
        SetContent(pVec);
        Invoke("SetContent", 0.05f);
    }

	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void SetContent(Vector2 delta)
	{
        if(arrangement == Arrangement.Horizontal)
        {
            // offVec is measured against the previous step before pVec is overwritten.
            offVec.x =Mathf.Abs(Mathf.Abs(pVec.x) - Mathf.Abs(delta.x));
        }
        else
        {
            offVec.y = Mathf.Abs(Mathf.Abs(pVec.y) - Mathf.Abs(delta.y));
        }
        pVec = delta;
        // Nothing scrolls when every item fits. With 5 cells and maxPerLine 1, four or fewer items
        // return here.
        if(items == null || content == null || items.Count <= content.Length - maxPerLine)
        {
            return;
        }

        bool isStartService = false;
        bool isEndService = false;

        if(arrangement == Arrangement.Horizontal)
        {
            // Clamps the step to plus or minus maxMoveCount. pVec has already stored the unclamped
            // value.
            if(Mathf.Abs(delta.x) > maxMoveCount)
            {
                if(delta.x > maxMoveCount)
                {
                    delta.x = maxMoveCount; 
                }
                else if(delta.x < -maxMoveCount)
                {
                    delta.x = -maxMoveCount;
                }
            }
            // Scans the cells for the first and last items. The scan stops at the first cell that
            // turns a stop flag on, so cells after it are not checked for the service flags.
            for(int i = 0; i < content.Length; i ++ )
            {
                if(items[0].Equals(content[i].item))
                {
                    isStartService = true;
                }
                if(items[items.Count - 1].Equals(content[i].item))
                {
                    isEndService = true;
                    
                }
                if(!isEnd)
                {
                    if (items[items.Count - 1].Equals(content[i].item))
                    {
                        // With cellWidth 100 and maxLength 4, the bound is 400 - (50 - 5) = 355,
                        // using integer division. The end stop turns on once the last item's cell
                        // is left of it.
                        if (content[i].transform.localPosition.x < cellWidth * maxLength - (cellWidth /2 - 5))
                        {
                            isEndStop = true;
                            break;
                        }
                        else
                        {
                            isEndStop = false;
                        }
                    }
                }
                if(!isStart)
                {
                    if(items[0].Equals(content[i].item))
                    {
                        // After InitContent the first cell rests at cellWidth / 2, so moving it
                        // further right turns the start stop on.
                        if(content[i].transform.localPosition.x > (cellWidth/2))
                        {
                            isStartStop = true;
                            break;
                        }
                        else
                        {
                            isStartStop = false;
                        }
                    }
                }
                
               
            }
            // Handlers receive the boxed bool as sender and null as the event args.
            if(startHandler != null)
            {
                startHandler(isStartService, null);
            }
            if(endHandler != null)
            {
                endHandler(isEndService, null);
            }
            // && binds before ||, so all cells move left unless the end stop is on, or right
            // unless the start stop is on.
            if(delta.x < 0 && !isEndStop || delta.x > 0 && !isStartStop)
            {
                for(int i = 0; i < content.Length; i ++)
                {   
                            content[i].gameObject.transform.localPosition = new Vector3(
                                content[i].gameObject.transform.localPosition.x + delta.x,
                                content[i].gameObject.transform.localPosition.y,
                                content[i].gameObject.transform.localPosition.z);
                }
            }
            // Dragging right while the first item is off screen: a cell beyond cellWidth *
            // (maxLength + 1) - cellWidth / 2 (450 for 100 and 4) jumps left by 500 and takes the
            // item content.Length earlier.
            if(delta.x > 0)
            {
                for(int i = content.Length -1; i >= 0; i --)
                {   
                    if(isStart)
                    {
                        if(content[i].gameObject.transform.localPosition.x > cellWidth * (maxLength + 1) - (cellWidth / 2))
                        {
                            content[i].gameObject.transform.localPosition = new Vector3(
                                content[i].gameObject.transform.localPosition.x - (cellWidth * (maxLength + 1) ),
                                content[i].gameObject.transform.localPosition.y,
                                content[i].gameObject.transform.localPosition.z);


                            ShowSlidePackItem(content[i], false);
                        }
                    }
                }
            }
            // Dragging left while the last item is off screen: a cell left of -cellWidth / 2 jumps
            // right by the same span and takes the item content.Length later.
            if(delta.x < 0)
            {
                for(int i = 0; i < content.Length; i ++)
                {
                    if(isEnd)
                    {
                        if(content[i].gameObject.transform.localPosition.x < -(cellWidth / 2))
                        {
                            content[i].gameObject.transform.localPosition = new Vector3(
                                content[i].gameObject.transform.localPosition.x + cellWidth * (maxLength + 1),
                                content[i].gameObject.transform.localPosition.y,
                                content[i].gameObject.transform.localPosition.z);
                            ShowSlidePackItem(content[i], true);
                        }
                    }
                }
            }
        }
        else
        {
            // Vertical mirror of the case above. Cells run downward from y = 0, and a positive
            // delta.y moves them up toward the end.
            if(Mathf.Abs(delta.y) > maxMoveCount)
            {
                if(delta.y > maxMoveCount)
                {
                    delta.y = maxMoveCount; 
                }
                else if(delta.y < -maxMoveCount)
                {
                    delta.y = -maxMoveCount;
                }
            }

            for(int i = 0; i < content.Length; i ++ )
            {
                if(items[0].Equals(content[i].item))
                {
                    isStartService = true;
                }
                if(items[items.Count - 1].Equals(content[i].item))
                {
                    isEndService = true;
                }
                if(!isEnd)
                {
                    if (items[items.Count - 1].Equals(content[i].item))
                    {
                        // End stop: the last item's cell sits above -cellHeight * (maxLength - 1).
                        // ShowSlidePackItem and isMoveEnd use the same bound.
                        if (content[i].transform.localPosition.y > (-cellHeight* maxLength + cellHeight))
                        {
                            isEndStop = true;
                            break;
                        }
                        else
                        {
                            isEndStop = false;
                        }
                    }
                }

                if(!isStart)
                {
                    if(items[0].Equals(content[i].item))
                    {
                        // Start stop: the first item's cell has been pulled below its rest
                        // position at y = 0.
                        if(content[i].transform.localPosition.y < 0)
                        {
                            isStartStop = true;
                            break;
                        }
                        else
                        {
                            isStartStop = false;
                        }
                    }
                }
            }
            if(startHandler != null)
            {
                startHandler(isStartService, null);
            }
            if(endHandler != null)
            {
                endHandler(isEndService, null);
            }
            if(delta.y > 0 && !isEndStop || delta.y < 0 && !isStartStop)
            {
                for(int i = 0; i < content.Length; i ++)
                {   
                    content[i].gameObject.transform.localPosition = new Vector3(
                        content[i].gameObject.transform.localPosition.x,
                        content[i].gameObject.transform.localPosition.y + delta.y,
                        content[i].gameObject.transform.localPosition.z);
                        
                    
                }
            }
            // Dragging down while the first item is off screen: a cell below -(cellHeight *
            // (maxLength + 1) - cellHeight / 2) jumps up by cellHeight * (maxLength + 1) and shows
            // the earlier item.
            if(delta.y < 0 )
            {
                for(int i = content.Length - 1; i >= 0; i --)
                {   
                    if(isStart)
                    {
                        if(content[i].gameObject.transform.localPosition.y < -(cellHeight * (maxLength + 1) - (cellHeight / 2)))
                        {
                            content[i].gameObject.transform.localPosition = new Vector3(
                                content[i].gameObject.transform.localPosition.x,
                                content[i].gameObject.transform.localPosition.y + (cellHeight * (maxLength + 1)),
                                content[i].gameObject.transform.localPosition.z);

                            ShowSlidePackItem(content[i], false);
                        }
                    }
                }

            }
            // Dragging up while the last item is off screen: a cell above cellHeight / 2 jumps
            // down by the same span and shows the later item.
            if(delta.y > 0 )
            {
                for(int i = 0; i < content.Length; i ++)
                {
                    if(isEnd)
                    {
                        if(content[i].gameObject.transform.localPosition.y > (cellHeight / 2) )
                        {
                            content[i].gameObject.transform.localPosition = new Vector3(
                                content[i].gameObject.transform.localPosition.x,
                                content[i].gameObject.transform.localPosition.y - (cellHeight * (maxLength + 1)),
                                content[i].gameObject.transform.localPosition.z);
                            ShowSlidePackItem(content[i], true);
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Shows the slide pack item.
    /// </summary>
    /// <param name="packContent">Pack content.</param>
    /// <param name="isAdd">If set to <c>true</c> is add.</param>
    public void ShowSlidePackItem(SlidePackContent packContent, bool isAdd )
    {
        // IndexOf compares with Equals, so if an item appears twice the first match is used as the
        // starting point.
        int index = items.IndexOf(packContent.item);
        if(isAdd)
        {
            // Steps one full set of cells forward or back, wrapping once around the list. With 20
            // items and 5 cells, 17 forward gives 2 and 3 back gives 18.
            index += content.Length;
        }
        else
        {
            index -= content.Length;
        }
        index = (index > items.Count - 1) ? index - items.Count : index;
        index = (index < 0) ? index + items.Count : index;

        // Assigning item refreshes the cell's view through the SlidePackContent setter.
        packContent.item = items[index];

		// The start flags follow this cell alone. Receiving item 0 means the start is visible; any
		// other index turns start wrapping back on.
		if(arrangement == Arrangement.Horizontal)
		{
			if(index == 0)
			{
				if(packContent.transform.localPosition.x > (cellWidth / 2))
				{
					isStartStop = true;
				}
				else
				{
					isStartStop = false;
				}
				isStart = false;
			}
			else
			{
				isStart = true;
				isStartStop = false;	
			}
		}
		else
		{
			if(index == 0)
			{
				if(packContent.transform.localPosition.y < 0)
				{
					isStartStop = true;
				}
				else
				{
					isStartStop = false;
				}
				isStart = false;
			}
			else
			{
				isStart = true;
				isStartStop = false;	
			}
		}


		// The end flags follow this cell in the same way, checked against the last index.
		if(arrangement == Arrangement.Horizontal)
		{
			if(index == items.Count - 1)
			{
				if(packContent.transform.localPosition.x < cellWidth * maxLength - (cellWidth / 2 - 5))
				{
					isEndStop = true;
				}
				else
				{
					isEndStop = false;
				}
				isEnd = false;
			}
			else
			{
				isEnd = true;	
				isEndStop = false;
			}
		}
		else
		{
			if(index == items.Count - 1)
			{
				if(packContent.transform.localPosition.y > (-cellHeight * (maxLength - 1)))
				{
					isEndStop = true;
				}
				else
				{
					isEndStop = false;
				}
				isEnd = false;
			}
			else
			{
				isEnd = true;	
				isEndStop = false;
			}
		}
    }

	/// <summary>
	/// Returns false as soon as a cell holds the first item, after setting isStartStop if that cell
	/// is past its rest position. True means the first item is off screen. Needs a non-empty items
	/// list.
	/// </summary>
	public bool isMoveStart()
	{
		isStartStop = false;
		if (arrangement == Arrangement.Horizontal) {
			for (int i = 0; i < content.Length; i ++) {
				if (items [0].Equals (content [i].item)) {
					if (content [i].transform.localPosition.x > (cellWidth / 2)) {
						isStartStop = true;
					}
					return false;
				}
			}
		} else {
			for (int i = 0; i < content.Length; i ++) {
				if (items [0].Equals (content [i].item)) {
					if (content [i].transform.localPosition.y < 0) {
						isStartStop = true;
					}
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Same check as isMoveStart for the last item, using the end bounds that SetContent applies.
	/// </summary>
	public bool isMoveEnd()
	{	
		isEndStop = false;
		if(arrangement == Arrangement.Horizontal)
		{
			for(int i = 0; i < content.Length; i ++)
			{
				if(items[items.Count - 1].Equals(content[i].item))
				{
					if(content[i].transform.localPosition.x < cellWidth * maxLength - (cellWidth / 2 - 5))
					{
						isEndStop = true;
					}
					return false;
				}
			}
		}
		else
		{
			for(int i = 0; i < content.Length; i ++)
			{
				if(items[items.Count - 1].Equals(content[i].item))
				{
					if(content[i].transform.localPosition.y > -cellHeight * (maxLength - 1))
					{
						isEndStop = true;
					}
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Lays the cells out as a grid from the origin, with x = cellWidth * column + cellWidth / 2
	/// and y = -cellHeight * row. Horizontal layout fills a column of maxPerLine rows before moving
	/// on; Vertical layout fills rows. The parameter isEnd hides the property: when true, the
	/// scroll axis starts at -1. With cellWidth 100 on one row, the cells then sit at -50, 50, 150
	/// instead of 50, 150, 250.
	/// </summary>
	public void InitContent(bool isEnd)
	{
		int horizontalLinePos = 0;
		int verticalLinePos = 0;
        if (isEnd)
        {
            if (arrangement == Arrangement.Horizontal)
            {
                horizontalLinePos = -1;
            }
            else
            {
                verticalLinePos = -1;
            }
        }
		for(int i = 0; i < content.Length; i ++)
		{
			content[i].gameObject.transform.localPosition = new Vector3(
				cellWidth * horizontalLinePos + cellWidth / 2,
				-cellHeight * verticalLinePos,
				0);
			if(arrangement == Arrangement.Horizontal)
			{
				if(maxPerLine > 0)
				{
					verticalLinePos ++;
					if(verticalLinePos >= maxPerLine)
					{
						verticalLinePos = 0;
						horizontalLinePos ++;
					}
				}
				else
				{
					horizontalLinePos ++;
				}
			}
			else
			{
				if(maxPerLine > 0)
				{
					horizontalLinePos ++;
					if(horizontalLinePos >= maxPerLine)
					{
						horizontalLinePos = 0;
						verticalLinePos ++;
					}
				}
				else
				{
					verticalLinePos ++;
				}
			}
		}
	}

}
