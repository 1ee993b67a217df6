/*
 * Renders one card of the MenKe screen and reports taps to MenKeManager. Show switches panel[0] to
 * panel[2] by type, then fills the card with the slot's role, the player's own role or two notice
 * lines. IsSelect toggles panel[3] as the highlight. OnDrag adds up movement so that OnPress can
 * tell a tap from a scroll.
 */
using UnityEngine;

public class MenKeItem : MonoBehaviour
{
    private bool isSelect;
    public GameObject[] panel;
    public MenKeItemType type;
    public UILabel2 labZG;
    public UITexture[] texture;
    public UILabel2[] labMenke;
    public UILabel2[] labNotice;
    public MenKeManager manager;
    public RolesItem role;
    public LevelImgManager[] levelImg;
    public UILabel2[] labText;
    public bool IsSelect
    {
        get { return isSelect; }
        set
        {
            isSelect = value;
            panel[3].SetActive(isSelect);
        }
    }
    public void Show(RolesItem role, MenKeItemType type, string txt1, string txt2)
    {
        this.type = type;
        this.role = role;

        panel[0].SetActive(type == MenKeItemType.menke);
        panel[1].SetActive(type == MenKeItemType.me);
        panel[2].SetActive(type == MenKeItemType.none);
        switch (type)
        {
            case MenKeItemType.me:
                panel[4].SetActive(role != null);
                panel[5].SetActive(role == null);
                // The me card always takes icon, level and name from the player's own
                // GameData.role; the role argument only chooses panel[4] or panel[5] and fills
                // labZG.
                texture[0].aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(GameData.role.resName).iconName);
                levelImg[1].show(GameData.role.lv);
                labText[3].text = GameData.role.name;
                if (role != null)
                {
                    labZG.text = role.name;
                }
                break;
            case MenKeItemType.menke:
                panel[6].SetActive(role != null);
                if (role != null)
                {
                    // sex 1 picks the woman head icon; any other value picks the man icon.
                    texture[1].aynascMainTexture = IconManager.getHeadIcon(role.sex == 1 ? "woman" : "man");
                    levelImg[0].show(role.lv);
                    labMenke[1].text = role.name;
                }
                break;
            case MenKeItemType.none:
                labNotice[0].text = txt1;
                labNotice[1].text = txt2;
                break;
            default:
                break;
        }
    }
    public void setItem(
        int num1,
        int num2,
        int num3)
    {
        // Each label reads like 2/3 and turns red only at exactly 3; any other value stays white.
        labText[0].color = (num1 == 3) ? Color.red : Color.white;
        labText[1].color = (num2 == 3) ? Color.red : Color.white;
        labText[2].color = (num3 == 3) ? Color.red : Color.white;

        labText[0].text = string.Format("{0}/3", num1);
        labText[1].text = string.Format("{0}/3", num2);
        labText[2].text = string.Format("{0}/3", num3);
    }
    private Vector2 offVec;
    private void OnPress(bool press)
    {
        // A release counts as a tap only if the summed vertical drag is under 10, so a drag of -12
        // in y is not a tap. A press, or a release after a larger drag, resets the offset for the
        // next gesture.
        if (!press && Mathf.Abs(offVec.y) < 10)
        {
            manager.ClickItem(this);
        }
        else
        {
            offVec = new Vector2();
        }
    }
    private void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }
}
