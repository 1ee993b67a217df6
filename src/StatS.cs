/*
 * When isStart is set, runs a delayed two-step sequence: StartState fires 0.1 s later, and
 * StartState1 fires 0.5 s after that and clears buildSelete when IdtPanel exists.
 */
using UnityEngine;

public class StatS : MonoBehaviour {
    public bool isStart = false;
	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
        if (isStart)
        {
            // The flag is cleared at once, so one call is scheduled per setting.
            Invoke("StartState", 0.1f);
            isStart = false;
        }
	}
    /// <summary>
    /// 开启状态
    /// </summary>
    public void StartState()
    {
        // This is scheduled before the checks below, so it runs whatever they find.
        Invoke("StartState1", 0.5f);

        if (UIState.bigScens == 2)
        {
            return;
        }
        if (UIState.opUI == (int)UIState.OPENID.KCLB || UIState.opUI == (int)UIState.OPENID.ZZIUI)
            return;
        if (UIState.opUI == (int)UIState.OPENID.PAIHUangL || UIState.opUI == (int)UIState.OPENID.XIULIANT)
            return;
    }
    /// <summary>
    /// 执行开启动画。
    /// </summary>
    public void StartState1()
    {
        if (GameData.IdtPanel != null)
        {
            UIState.buildSelete = false;
        }
    }
}
