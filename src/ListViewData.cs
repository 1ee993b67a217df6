/*
 * Builds a horizontal list of count copies of the masterplate template. When the mouse button is
 * released, it snaps the content to the nearest grid cell and shifts the UIPanel clip range by the
 * same amount, so the visible region follows the content. SetItme jumps to a given cell in the
 * same way. The panel and grid are fetched in Start, so Update and SetItme rely on Start having
 * run.
 */
using UnityEngine;

public class ListViewData : MonoBehaviour {
	public int count{get;set;}
	public GameObject[] install;
	public GameObject masterplate;
	public UIGrid grid{get;set;}
	public UIDragPanelContents[] temp;
	public UIPanel panle;
	// Use this for initialization
	void Start () {
		panle = GetComponent<UIPanel>();
		grid = GetComponent<UIGrid>();
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 pos = transform.localPosition;
			if(pos.x <0)
			{
				// This rounds to the nearest cell. With cellWidth 100, x = -260 gives 2 whole
				// cells and a remainder of 60, which is more than half a cell, so i becomes 3 and
				// x snaps to -300.
				int i = (int)(Mathf.Abs(pos.x) / grid.cellWidth);
				if(Mathf.Abs(pos.x) % grid.cellWidth>grid.cellWidth / 2)
				{
					i++;
				}
				temp = GetComponentsInChildren<UIDragPanelContents>();
				if(temp.Length>=i)
				{
					pos.x = -i * grid.cellWidth;
					transform.localPosition = pos;
					Vector4 clipRange = panle.clipRange;
					clipRange.x = i* grid.cellWidth;
					panle.clipRange = clipRange;
				}
				
			}
			
		}
	}
	// 设置滚动条位置
	public void SetItme(int index)
	{
		Vector3 pos = transform.localPosition;
		pos.x =-index * grid.cellWidth;
		transform.localPosition = pos;
		Vector4 clipRange = panle.clipRange;
		clipRange.x = index* grid.cellWidth;
		panle.clipRange = clipRange;
	}
	public void Move()
	{
		
	}
	// 销毁data元素
	public void DestoryData()
	{
		// Destroys every element that InitInstall created, whatever count is now.
		for(int i = 0 ;install != null && i< install.Length;i++)
		{
			Destroy(install[i]);
		}
	}
	// 更新多余元素
	public void ResetData()
	{
		DestoryData();
		InitInstall();
	}
	// 创建data
	public void InitInstall()
	{
		install = new GameObject[count];
		for(int i = 0;i<count;i++)
		{
			install[i] = GameObject.Instantiate(masterplate) as GameObject;
		}
	}
}
