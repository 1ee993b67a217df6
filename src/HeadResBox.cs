/*
 * One selectable head icon on the role-creation form: it shows the icon for its resource id, sends
 * clicks through onChoose to CreateRole.onSelectHead, and scales to 1.2 and shows a highlight when
 * selected.
 */
using UnityEngine;

public class HeadResBox : MonoBehaviour
{
    public UITexture mHeadImg;


    public string mResID;

    public GameObject mSelectObj;

    /// <summary>
    /// Points the NGUI button message at onChoose on this object, adding the component if the
    /// object lacks one.
    /// </summary>
    void Start()
    {
        UIButtonMessage bm = GetComponent<UIButtonMessage>();
        if (bm == null)
            bm = this.gameObject.AddComponent<UIButtonMessage>();
        bm.functionName = "onChoose";
        bm.target = this.gameObject;
    }

    public void setResId(string id)
    {
        mResID = id;
        ClientResData clientRes = ClientResData.getClientRes(mResID);
        if (clientRes != null)
        {
            mHeadImg.aynascMainTexture = IconManager.getHeadIcon(clientRes.iconName);
        }
    }

    public void onChoose()
    {
        CreateRole curPanel = (CreateRole)FindObjectOfType(typeof(CreateRole));
        if (curPanel)
        {
            curPanel.onSelectHead(this);
        }
    }

    public void unSelect()
    {
        this.transform.localScale = Vector3.one;
        if (mSelectObj != null)
            mSelectObj.SetActive(false);
    }
    public void select()
    {
        // select and unSelect only change the look; CreateRole decides which box is selected.
        this.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        if (mSelectObj != null)
            mSelectObj.SetActive(true);
    }
}
