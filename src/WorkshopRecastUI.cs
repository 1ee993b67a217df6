/*
 * Drives the fragment conversion screen: fragments move from the available slots into a fixed set
 * of destination slots, and once every destination is filled the convert button appears. Each move
 * lowers the source slot's count and stores the source in mLinkItem, so removing the fragment
 * gives the count back. exChange joins the linked goods ids of all destinations into a
 * comma-separated string for WorkshopSystem, and showExchangeFrag displays the result fragment for
 * three seconds.
 */
using UnityEngine;


public class WorkshopRecastUI : MonoBehaviour
{
    //转化按钮
    public GameObject mCreateBtn;
    public UILabel2 mEquipName;
    //放入待转化的碎片
    public UIEquipFragmentItem[] mDestFragments;
    //可选的碎片
    public UIEquipFragmentItem[] mEquipFragments;
    //转化的结果碎片
    public UIEquipFragmentItem mResultItem;

    public void resetUI()
    {
        for (int i = 0; i < this.mEquipFragments.Length; i++)
        {
            mEquipFragments[i].setData(null);
        }
        for (int i = 0; i < this.mDestFragments.Length; i++)
        {
            mDestFragments[i].setData(null);
        }

        mCreateBtn.SetActive(false);
    }

    //获取第一个空的目标位置，全满时返回null
    public UIEquipFragmentItem full()
    {
        for (int i = 0; i < this.mDestFragments.Length; i++)
        {
            if (this.mDestFragments[i].isEmpty())
            {
                return this.mDestFragments[i];
            }
        }

        return null;
    }
    //使用资料刷新UI显示
    public void setData(WorkshopItemData data)
    {
        // Hides any result still on show and cancels its pending hide.
        disShowResultFrag();
        for (int i = 0; i < this.mEquipFragments.Length; i++)
        {
            // Available slots past the end of data.fragments are emptied; unfilled entries of the
            // six-slot array pass null.
            if (i < data.fragments.Length)
            {
                mEquipFragments[i].setData(data.fragments[i]);
            }
            else
            {
                mEquipFragments[i].setData(null);
            }
        }
        for (int i = 0; i < this.mDestFragments.Length; i++)
        {
            mDestFragments[i].setData(null);
        }
        mCreateBtn.SetActive(false);

        if (GameData.allGoods.ContainsKey(data.equipId))
        {
            Goods goodsData = GameData.allGoods[data.equipId];
            if (goodsData != null)
            {
                mEquipName.color = TipsBase.GetTipsColor(goodsData.qual);
                mEquipName.text = goodsData.name;
            }
        }
    }
    //添加一个碎片进入
    public void onAddFragToChange(UIEquipFragmentItem data)
    {
        // If every destination is taken, nothing moves, but the button check below still runs.
        UIEquipFragmentItem item = full();
        if (item != null)
        {
            disShowResultFrag();
            item.setData(data.getData());
            item.mLinkItem = data;
            // One unit moves from the source to the destination, and the link lets
            // onRemoveFragToChange return it.
            data.setNumber(data.getNumber() - 1);
            item.setNumber(1);
        }
        //当右边的碎片全部集满之后激活合成按钮
        item = full();
        if (item == null)
        {
            mCreateBtn.SetActive(true);
        }
    }

    //移除一个碎片
    public void onRemoveFragToChange(UIEquipFragmentItem data)
    {
        data.setData(null);
        if (data.mLinkItem != null)
        {
            // The count goes back to the linked source slot, and the link is cleared so a second
            // removal cannot add it twice.
            data.mLinkItem.setNumber(data.mLinkItem.getNumber() + 1);
            data.mLinkItem = null;
        }
        //禁用合成按钮
        mCreateBtn.SetActive(false);
    }

    public void exChange()
    {
        string restring = string.Empty;
        WorkshopExchangeFragmentMessageForSend mess = new WorkshopExchangeFragmentMessageForSend();
        for (int i = 0; i < this.mDestFragments.Length; i++)
        {
            // Ids are joined with commas and no trailing comma, e.g. "a,b,c" for three
            // destinations.
            restring += this.mDestFragments[i].getData().linkGoods.id;
            if (i < this.mDestFragments.Length - 1)
            {
                restring += ",";
            }
        }

        WorkshopSystem.getInstance().exChangeFragment(restring);

        //禁用合成按钮
        mCreateBtn.SetActive(false);

    }

    public void showExchangeFrag(int index)
    {
        //清除目的碎片
        for (int i = 0; i < this.mDestFragments.Length; i++)
        {
            // Destination slots are emptied without restoring source counts, since those fragments
            // were spent.
            mDestFragments[i].setData(null);
        }
        //显示结果
        this.mResultItem.gameObject.SetActive(true);
        this.mResultItem.setEnable(true);
        this.mResultItem.setNumber(1);
        this.mResultItem.setIndex(index);

        //3秒钟之后禁用结果碎片
        Invoke("disShowResultFrag", 3);
    }

    public void disShowResultFrag()
    {
        mResultItem.gameObject.SetActive(false);
        // CancelInvoke stops every pending Invoke on this component, so a timer left from an
        // earlier showExchangeFrag cannot hide a newer result.
        CancelInvoke();
    }
}
