/*
 * Controls which child panel of a navigation panel is visible and which buttons look selected. The
 * static NavLevel array holds a pending target index for each level from 0 to 9. Start consumes
 * that index by clicking the matching button after 0.05 s or by showing the panel directly, then
 * resets it to 0. When isNav is set, NavToPanel(NavPanelBase) walks down the panels tree from a
 * level-0 ShowAll panel.
 */
using UnityEngine;

public class NavPanelBase : MonoBehaviour
{
    public static int[] NavLevel = new int[10];
    /// <summary>
    /// 标识当前界面用于控制界面显示，标识时解决回收界面导致面板打开失败而设置（勿改动）
    /// </summary>
    public static bool isNav = false;
    public int level;
    public NavPanelBase[] panels;
	public NavPanelBase panelParent;
    public NavPanelType type;
    public int[] group;
    public NavBtn[] Btns;
	// Use this for initialization
	void Start () {
        if (type == NavPanelType.None && Btns.Length > 0)
        {
            Invoke("NavToPrf", 0.05f);
        }
        else
        {
            // A negative pending value is skipped and left in place.
            if (NavLevel[level] >= 0)
            {
                NavNextPanel(NavLevel[level]);
                NavLevel[level] = 0;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isNav)
        {
            if (type == NavPanelType.ShowAll)
            {
                // The first ShowAll-type panel to see the flag clears it, even if its level is not 0
                // and it does nothing.
                isNav = false;
                if (level == 0)
                {
                    // Only a level-0 panel starts the recursive walk, beginning with itself.
                    NavToPanel(this);
                }
            }
        }
	}
    public void NavToPrf()
    {
        // An index outside Btns is ignored, but the entry is reset to 0 either way; NavToPrf is
        // invoked by name.
        if (NavLevel[level] >= 0 && NavLevel[level] < Btns.Length)
        {
            Btns[NavLevel[level]].OnMouseDown();
        }
        NavLevel[level] = 0;
    }
    /// <summary>
    /// 导航到具体显示的面板
    /// </summary>
    public void NavToPanel(NavPanelBase np)
    {
        if (NavLevel[np.level] >= 0)
        {
            for (int i = 0; i < np.panels.Length; i++)
            {
                // Matches each child's level field against the pending value, not its index, and
                // recurses into the match; SetBtnShow uses the index.
                np.panels[i].gameObject.SetActive(np.panels[i].level == NavLevel[np.level]);
                if (np.panels[i].level == NavLevel[np.level])
                {
                    NavToPanel(np.panels[i]);
                    np.SetBtnShow(i);
                }
            }
        }
        else
        {

        }
    }
    public void NavNextPanel(int panelNum)
    {
        // panelNum -1 passes this check, hides every panel and deselects every button; an index
        // past the end changes nothing.
        if (panels == null || panels.Length < panelNum + 1)
        {
            return;
        }
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != null)
            {
                panels[i].gameObject.SetActive(i == panelNum);
            }
        }
        SetBtnShow(panelNum);
    }
    private void SetBtnShow(int panelNum)
    {
        if (Btns == null)
        {
            return;
        }
        for (int i = 0; i < Btns.Length; i++)
        {
            if (Btns[i] != null)
            {
                Btns[i].Selected(i == panelNum);
            }
        }
    }
    public void NavToPanel(int num)
    {
        if (num < Btns.Length)
        {
            Btns[num].OnMouseDown();
        }
        else
        {
            Debug.Log("跳转界面不存在！");
        }
    }
}
