/*
 * Shows one rival player card in the challenge list and turns a horizontal swipe on it into page
 * actions. TiGuanManager.ReloadRole creates each card, calls Show and sets manager, which must be
 * a TiGuanManager because Right casts it.
 */
using UnityEngine;

public class TGRoleItem : MonoBehaviour
{

    public UILabel2[] labTxt;
    public UITexture texture;
    public RolesItem role;
    public ManagerBase manager;
    public LevelImgManager levelImg;

    private Vector2 offVec;

    public void Show(RolesItem role)
    {
        this.role = role;
        if (role != null)
        {
            labTxt[0].text = role.name;
            if (levelImg != null)
            {
                levelImg.show(role.lv);
            }

            // labTxt[1] is left untouched here. Index 0 holds the name and index 2 the stone
            // count.
            labTxt[2].text = role.stone.ToString();

            Debug.Log(role.resName);
            Debug.Log(ClientResData.getClientRes(role.resName).iconName);
            texture.aynascMainTexture = IconManager.getHeadIcon(ClientResData.getClientRes(role.resName).iconName);
        }
    }

    public void TiGuan()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 501003);
        json.setValue("id", role.id);
        // The callback panel is set before the request is sent, so it is already in place when the
        // request goes out.
        ToolManager.CallBackOpenPanel = BtnType.challenger;

        LoadDataBase.loadDataBase.SendData(new TiGuanDataInfo(json, role));
    }

    void OnDrag(Vector2 delta)
    {
        offVec += delta;
    }

    void OnPress(bool press)
    {
        if (press)
        {
            // The drag offset restarts at each press, so only the current gesture counts.
            offVec = Vector2.zero;
        }
        else
        {
            // On release, more than 10 units right calls Left and more than 10 units left calls
            // Right. A total drag of -25 calls Right, while -8 does nothing.
            if (offVec.x > 10)
            {
                Left();
            }
            else if (offVec.x < -10)
            {
                Right();
            }
        }
    }

    public void Left()
    {
    }

    public void Right()
    {
        Debug.Log(((TiGuanManager)manager).panel[0].transform.localPosition.x);
        // Once the list has moved past -1800, the clip range and position are put back at the
        // start and a fresh set of players is requested.
        if (((TiGuanManager)manager).panel[0].transform.localPosition.x < -1800.0f)
        {
            Vector4 vec4 = ((TiGuanManager)manager).panel[0].GetComponent<UIPanel>().clipRange;
            vec4.x = 445.0f;
            ((TiGuanManager)manager).panel[0].GetComponent<UIPanel>().clipRange = vec4;
            ((TiGuanManager)manager).panel[0].transform.localPosition = new Vector3(-445.0f, 0f, -1f);
            ((TiGuanManager)manager).SelectPlayer();
        }
    }

}
