/*
 * Shows one rival player in a slide list, filling fight power, name, level, stone count and head
 * icon from a RolesItem. The slide base hands each item to ShowSlidePackItem. OnEnable shows the
 * stored role again whenever the item becomes active.
 */
using UnityEngine;

public class TiGuanItem : SlidePackItemBase
{

    public UILabel[] labText;
    public UITexture sprite;
    public GameObject[] panel;
    public TiGuanManager manager;
    public CouJiaManager cManager;
    public FriendManager fManager;
    public AddFriendManager addFManager;
    public RolesItem role;
    public bool isSelect;

    public bool IsSelect
    {
        set
        {
            isSelect = value;
            // The selection sprites live at panel[2] and panel[3]. Items with fewer panels only
            // store the flag.
            if (panel.Length >= 4)
            {
                panel[2].SetActive(!value);
                panel[3].SetActive(value);
            }
        }
    }

    void Start()
    {

    }
    void Update()
    {

    }

    public override void ShowSlidePackItem(object item)
    {
        base.ShowSlidePackItem(item);
        role = item as RolesItem;
        Show(role);
    }

    public void Show(RolesItem r)
    {
        role = r;
        // A null role hides the item. The same happens when OnEnable runs with no role stored.
        gameObject.SetActive(role != null);
        if (r != null)
        {
            // panel[0] and panel[1] switch on whether the role's isEnd flag is set.
            panel[0].SetActive(r.isEnd);
            panel[1].SetActive(!r.isEnd);
            labText[0].text = r.fighting.ToString();
            labText[1].text = r.name;
            labText[2].text = r.lv.ToString();
            // labText[3] is optional, while the other labels must be assigned.
            if (labText[3] != null && r != null)
            {
                labText[3].text = r.stone.ToString();
            }

            Debug.Log(role.resName);
            Debug.Log(ClientResData.getClientRes(role.resName).iconName);
            sprite.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(role.resName).iconName);
        }
    }

    public void Biwu()
    {
    }

    public void AddFriend()
    {
    }

    public void ChaKan()
    {
    }

    public void LeaveWord()
    {
    }


    public void DelFriend()
    {
    }

    void OnPress(bool press)
    {
    }
    void OnEnable()
    {
        Show(role);
    }
}
