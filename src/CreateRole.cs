/*
 * Builds the role-creation form: head-icon boxes for eight fixed resource ids, a portrait of the
 * selected one, and a name field filled with random names. HeadResBox.onChoose calls back into
 * onSelectHead, which tracks the selected index. Indices 0-3 and 4-7 form two groups, and moving
 * between them draws a new random name from the matching list. CreatName checks the name's length
 * and sends the creation request with the selection and the hero chosen in CreatePlayer.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
public class CreateRole : ManagerBase
{
    public string mCurResId;

    public UITexture mRoleImg;

    /// <summary>
    /// Box i gets entry i; the first four use name list 0 and send select group "2", the last four
    /// use list 1 and group "1".
    /// </summary>
    static public string[] sCreateRes = new string[] {"10010","10011","10012","10013","10021","10022","10023","10024" };
    private HeadResBox[] mHeadBoxs;

    private int mSelectIndex;
    public UIInput mInput;
    void Start()
    {
        mHeadBoxs = this.gameObject.GetComponentsInChildren<HeadResBox>();

        mInput.handler += RegexName;

        if (mHeadBoxs != null && mHeadBoxs.Length > 0)
        {
            for (int i = 0; i < mHeadBoxs.Length; i++)
            {
                // Needs no more boxes than sCreateRes has entries, one per entry.
                mHeadBoxs[i].setResId(sCreateRes[i]);
            }
            // mSelectIndex starts at 0, so the first box is chosen, which also sets mCurResId and
            // the portrait.
            mHeadBoxs[mSelectIndex].onChoose();
        }

        onRandomName();

    }

    public void onSelectHead(HeadResBox box)
    {
        mCurResId = box.mResID;
        ClientResData clientRes = ClientResData.getClientRes(mCurResId);
        if (clientRes != null)
        {
            mRoleImg.aynascMainTexture = IconManager.getRoleImg(clientRes.banshenIcon);
            mRoleImg.animation.Play("showRoleImg");
        }
        for (int i = 0; i < mHeadBoxs.Length; i++)
        {
            if (mHeadBoxs[i] == box)
            {
                // Moving between the two groups rerolls the name, and the index is updated before
                // onRandomName because that method reads it. E.g. box 2 to box 5 rerolls, but 5 to
                // 7 does not.
                if ((mSelectIndex < 4 && i >= 4)
                    || (mSelectIndex >= 4 && i < 4))
                {
                    mSelectIndex = i;
                    onRandomName();
                }
                else
                    mSelectIndex = i;
                mHeadBoxs[i].select();
            }
            else
            {
                mHeadBoxs[i].unSelect();
            }
        }

    }

    private void nextStep()
    {
        CreatName();
    }

    public void CreatName()
    {
        // Empty or over-long names are dropped silently; HowLongText allows at most 10 units, e.g.
        // five wide characters.
        if (mInput.text.Trim().Length == 0)
        {
            return;
        }
        if (HowLongText(mInput.text.Trim()) > 10)
        {
            return;
        }
        CreatePlayer curPanel = (CreatePlayer)FindObjectOfType(typeof(CreatePlayer));
        if (curPanel)
        {
            EEJson json = EEJsonCreator.createJson();
            json.setValue("c", 100005);
            // Sends group then hero slot, e.g. "2,1" for a box below 4 and hero slot 1.
            json.setValue("select", (mSelectIndex < 4 ? "2" : "1") + "," + curPanel.mSelectId);  // 类型1男武将2女，选择武将id
            json.setValue("mobileModel", UnityDevice.getPhoneModel());      // 手机型号
            json.setValue("name", mInput.text.Trim());
            json.setValue("resName",mCurResId);
            LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        }

    }

    /// <summary>
    /// roleNameData[0] or [1] supplies nameSurname by group, while [2] and [3] supply the other
    /// parts. A coin flip decides whether nameSurname or name1 comes first, and name2 is always
    /// last. Each of the four lists must be non-empty.
    /// </summary>
    void onRandomName()
    {
        int sex = (mSelectIndex < 4) ? 0 : 1;
        string nameSurname = GameData.roleNameData[sex][UnityEngine.Random.Range(0, GameData.roleNameData[sex].Count)];
        string name1 = GameData.roleNameData[2][UnityEngine.Random.Range(0, GameData.roleNameData[2].Count)];
        string name2 = GameData.roleNameData[3][UnityEngine.Random.Range(0, GameData.roleNameData[3].Count)];

        bool nameOrder = (UnityEngine.Random.Range(0, 2) == 0);

        mInput.text = string.Format("{0}{1}{2}", nameOrder ? nameSurname : name1, nameOrder ? name1 : nameSurname, name2);
    }

    /// <summary>
    /// 输入框计算字符串长度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int HowLongText(string str)
    {
        // Every character above U+00FF becomes two characters, so it counts double; the listed
        // punctuation is already in range. E.g. two CJK characters plus "ab" give 4 + 2 = 6.
        str = Regex.Replace(str, @"[^\x00-\xff ~!@#$%&*()_+|\={};:'""/?.,<>]", "aa");
        return str.Length;
    }

    /// <summary>
    /// Input handler: when the text is over 10 units it drops the last character, one character per
    /// event.
    /// </summary>
    public void RegexName(object sender, System.EventArgs e)
    {
        string	content = sender.ToString();
        if (HowLongText(content) > 10)
        {
            mInput.text = content.Substring(0, content.Length - 1);
        }
    }
}
