/*
 * Runs a ring of markers for the guide. Show clones the template PlayerList[1] arrowsCount times
 * under PlayerList[0] and lets its UIGrid lay them out at arrowsVec. A timer started in Start
 * calls SwitchOrbitItem every 0.1 seconds to move the highlight from one marker to the next.
 */
using System;
using UnityEngine;

/// <summary>
/// 图片绕圈管理
/// </summary>
public class PicOrbit : MonoBehaviour 
{
    public GameObject[] PlayerList;         //0=父节点,1=对象
    public PicOrbitItem[] items;            //对象集合
    private int currItem;                   //当前对象

	void Start () 
    {
        this.Invoke("SwitchOrbitItem", 0.1f);
	}
	
	void Update () 
    {
	    
	}

    /// <summary>
    /// 显示绕圈动态图片
    /// </summary>
    public void Show(InductionItem idt)
    {
        items = new PicOrbitItem[idt.arrowsCount];
        
        //添加图片
        for (int i = 0; i < idt.arrowsCount; i++)
        {
            GameObject obj = UnityEngine.Object.Instantiate(PlayerList[1]) as GameObject;
            obj.transform.parent = PlayerList[0].transform;
            obj.SetActive(true);
            obj.name = "idtItem" + i;

            PicOrbitItem pic = obj.GetComponent<PicOrbitItem>();
            pic.transform.localScale = Vector3.one;

            items[i] = pic;
        }

        //重排
        PlayerList[0].GetComponent<UIGrid>().repositionNow = true;
        PlayerList[0].transform.localPosition = idt.arrowsVec;
    }
    
    /// <summary>
    /// 隐藏绕圈动态图片
    /// </summary>
    public void Hide()
    {
        foreach (PicOrbitItem item in items)
        {
            // The whole GameObject of each item is destroyed and items is emptied.
            Destroy(item.gameObject);
        }
        items = new PicOrbitItem[0];
        currItem = 0;
    }

    /// <summary>
    /// 切换动态图片对象
    /// </summary>
    public void SwitchOrbitItem()
    {
        if (items != null && items.Length > 0)
        {
            items[currItem].SetSprite(true);

            // The highlight moves backward with wraparound: with 3 items it goes 0, 2, 1, 0. Each
            // step restores the old marker with SetSprite(true) and marks the new one with
            // SetSprite(false).
            currItem--;
            if (currItem < 0)
            {
                currItem = items.Length - 1;
            }
            items[currItem].SetSprite(false);
        }
        // Rescheduling itself keeps the loop running even while there are no items.
        this.Invoke("SwitchOrbitItem", 0.1f);
    }
}
