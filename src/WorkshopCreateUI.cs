/*
 * Lays out up to six fragment slots around the equipment to be crafted, shows that equipment's
 * stats, and shows the create button only when every listed fragment is owned. setData switches
 * between an empty state for null and a filled one, choosing slot positions and a connector line
 * set from the fragment count. createEquip forwards the click to the parent WorkshopUI, and
 * onEquipDataResult shows the button again.
 */
using UnityEngine;

public class WorkshopCreateUI : MonoBehaviour
{
    public GameObject mCreateBtn;
    public UIEquipFragmentItem[] mEquipFragments;
    public GameObject mRightObj;
    public GameObject mRightText;
    public UITexture[] mEquipIcon;
    public UILabel2 mEquipName;
    public UILabel2 mEquipType;
    public UILabel2 mEquipLevel;
    public UILabel2 mEquipAddHp;
    public UILabel2 mEquipAddAttack;
    public UILabel2 mEquipAddDef;
    public UILabel2 mEquipReadme;
    public GameObject[] mLines;
    public WorkshopUI mParent;

    /// <summary>
    /// 指定线条的显示
    /// </summary>
    /// <param name="index">指定显示的线条索引</param>
    public void lineShow(int index)
    {
        // Only mLines[index] stays active; an index outside the array hides every line.
        for (int i = 0; i < mLines.Length; i++)
        {
            mLines[i].SetActive(i == index);
        }
    }

    private void Start()
    {
        // The default six-slot ring and line set 3, the same as the null state and the
        // six-fragment case.
        mEquipFragments[0].transform.localPosition = new Vector3(0, 170, -2);
        mEquipFragments[1].transform.localPosition = new Vector3(131, 82, -2);
        mEquipFragments[2].transform.localPosition = new Vector3(131, -55, -2);
        mEquipFragments[3].transform.localPosition = new Vector3(0, -117, -2);
        mEquipFragments[4].transform.localPosition = new Vector3(-131, -55, -2);
        mEquipFragments[5].transform.localPosition = new Vector3(-131, 82, -2);

        lineShow(3);
    }

    public void setData(WorkshopItemData data)
    {
        if (data == null)
        {
            // With no data, the info side is swapped for the placeholder text and all six slots
            // are shown empty in the ring layout.
            mRightObj.SetActive(false);
            mRightText.SetActive(true);
            for (int i = 0; i < mEquipFragments.Length; i++)
            {
                mEquipFragments[i].gameObject.SetActive(true);
                mEquipFragments[i].setData(null);
            }
            mEquipFragments[0].transform.localPosition = new Vector3(0, 170, -2);
            mEquipFragments[1].transform.localPosition = new Vector3(131, 82, -2);
            mEquipFragments[2].transform.localPosition = new Vector3(131, -55, -2);
            mEquipFragments[3].transform.localPosition = new Vector3(0, -117, -2);
            mEquipFragments[4].transform.localPosition = new Vector3(-131, -55, -2);
            mEquipFragments[5].transform.localPosition = new Vector3(-131, 82, -2);
            lineShow(3);
            mCreateBtn.SetActive(false);
            mEquipIcon[1].gameObject.SetActive(false);
            return;
        }

        mEquipIcon[1].gameObject.SetActive(true);
        mRightObj.SetActive(true);
        mRightText.SetActive(false);
        for (int i = 0; i < mEquipFragments.Length; i++)
        {
            // Slots beyond maxFragmentNum are hidden; counts other than 3 to 6 keep the previous
            // positions and line set.
            mEquipFragments[i].gameObject.SetActive((i < data.maxFragmentNum));
        }
        switch (data.maxFragmentNum)
        {
            case 3:
                mEquipFragments[0].transform.localPosition = new Vector3(0, 155, -2);
                mEquipFragments[1].transform.localPosition = new Vector3(122, -45, -2);
                mEquipFragments[2].transform.localPosition = new Vector3(-122, -45, -2);
                mEquipFragments[3].gameObject.SetActive(false);
                mEquipFragments[4].gameObject.SetActive(false);
                mEquipFragments[5].gameObject.SetActive(false);
                lineShow(0);
                break;
            case 4:
                // Four fragments form a diamond at top, right, bottom and left, using line set 1.
                mEquipFragments[0].transform.localPosition = new Vector3(0, 170, -2);
                mEquipFragments[1].transform.localPosition = new Vector3(140, 30, -2);
                mEquipFragments[2].transform.localPosition = new Vector3(0, -95, -2);
                mEquipFragments[3].transform.localPosition = new Vector3(-140, 30, -2);
                mEquipFragments[4].gameObject.SetActive(false);
                mEquipFragments[5].gameObject.SetActive(false);
                lineShow(1);
                break;
            case 5:
                mEquipFragments[0].transform.localPosition = new Vector3(0, 170, -2);
                mEquipFragments[1].transform.localPosition = new Vector3(140, 65, -2);
                mEquipFragments[2].transform.localPosition = new Vector3(90, -95, -2);
                mEquipFragments[3].transform.localPosition = new Vector3(-90, -95, -2);
                mEquipFragments[4].transform.localPosition = new Vector3(-140, 65, -2);
                mEquipFragments[5].gameObject.SetActive(false);
                lineShow(2);
                break;
            case 6:
                mEquipFragments[0].transform.localPosition = new Vector3(0, 170, -2);
                mEquipFragments[1].transform.localPosition = new Vector3(131, 82, -2);
                mEquipFragments[2].transform.localPosition = new Vector3(131, -55, -2);
                mEquipFragments[3].transform.localPosition = new Vector3(0, -117, -2);
                mEquipFragments[4].transform.localPosition = new Vector3(-131, -55, -2);
                mEquipFragments[5].transform.localPosition = new Vector3(-131, 82, -2);
                lineShow(3);
                break;
        }

        // Reads fragments[0] to fragments[maxFragmentNum - 1], the entries
        // WorkshopGetDataMessageForReceive fills.
        for (int i = 0; i < data.maxFragmentNum; i++)
        {
            mEquipFragments[i].setData(data.fragments[i]);
        }

        // An unknown equipment id only logs an error; the labels keep their old text, and the
        // button check still runs.
        if (GameData.allGoods.ContainsKey(data.equipId))
        {
            Goods goodsData = GameData.allGoods[data.equipId];
            if (goodsData != null)
            {
                // Every equipment icon slot gets the same texture.
                for (int i = 0; i < this.mEquipIcon.Length; i++)
                {
                    this.mEquipIcon[i].aynascMainTexture = IconManager.getEquipIcon(goodsData.iconName);
                }
                mEquipName.color = TipsBase.GetTipsColor(goodsData.qual);
                mEquipName.text = goodsData.name;
                mEquipType.text = GameData.sortNameData[goodsData.sort];
                mEquipLevel.text = goodsData.itemLevel.ToString();
                mEquipAddHp.text = goodsData.hp.ToString();
                mEquipAddAttack.text = goodsData.att.ToString();
                mEquipAddDef.text = goodsData.def.ToString();
                mEquipReadme.text = goodsData.readme2;
            }
        }
        else
        {
            Debug.LogError("没有id为" + data.equipId.ToString() + "的物品!!!!");
        }
        //判断能否激活合成按钮
        bool enable = true;

        for (int i = 0; i < data.maxFragmentNum; i++)
        {
            // One fragment that is missing from the bag or has num 0 hides the button. With
            // maxFragmentNum 0 the loop does not run and the button is shown.
            if (data.fragments[i].linkGoods == null || data.fragments[i].linkGoods.num <= 0)
            {
                enable = false;
                break;
            }
        }

        mCreateBtn.SetActive(enable);
    }

    public void createEquip()
    {
        // Without a parent, the click does nothing.
        if (mParent != null)
        {
            mParent.createEquip();
        }
    }

    public void onEquipDataResult()
    {
        // Shows the button without rechecking the fragment counts.
        mCreateBtn.SetActive(true);
    }
}
