/*
 * One friend entry in the mail UI. Selecting it reports mIndex to MailSystem and swaps two
 * background objects: element 0 is shown when unselected and element 1 when selected.
 */
using UnityEngine;

public class MailFriendItem : MonoBehaviour 
{
    public string mName;
    public int mIndex;
    public string mSID;
    public UILabel mNameLable;

    public GameObject[] mSelectFlagBackground;
    public void setName(string name)
    {
        mName = name;
        if (mNameLable)
        {
            mNameLable.text = name;
        }
    }
    public void onSelect()
    {
        MailSystem.getInstance().onSelectFriend(mIndex);
        if (mSelectFlagBackground != null)
        {
            mSelectFlagBackground[0].SetActive(false);
        }
        // mSelectFlagBackground needs at least two entries.
        mSelectFlagBackground[1].SetActive(true);
    }

    public void disSelected()
    {
        if (mSelectFlagBackground != null)
        {
            mSelectFlagBackground[0].SetActive(true);
        }
        mSelectFlagBackground[1].SetActive(false);
    }
}
