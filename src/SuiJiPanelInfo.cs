using UnityEngine;

/// <summary>
/// Random-event dialog from a dig; it sends the same fight or run request as the boss dialog.
/// </summary>
public class SuiJiPanelInfo : MonoBehaviour
{
    public UILabel2 name;
    public UILabel labContent;
    public DiggerPanelInfo diggerPanelInfo;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="str">名字</param>
    /// <param name="content">说明</param>
    public void show(string str, string content)
    {
        name.text = str;
        labContent.text = content;
    }
    /// <summary>
    /// 战斗
    /// </summary>
    public void onBattle()
    {
        DiggerBattle(1);
    }
    /// <summary>
    /// 跑路
    /// </summary>
    public void onRun()
    {
        DiggerBattle(0);
    }
    public void DiggerBattle(int type)
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 503003);
        json.setValue("type", type);
        LoadDataBase.loadDataBase.SendData(new DiggerBattleInfo(json));
        Destroy(gameObject);
        // Only running re-enables digging here.
        if (type == 0)
            diggerPanelInfo.isSendDigger = true;
    }
    public void closeBut()
    {
        onRun();
    }
}
