/*
 * Shows the details of the hero in SHero and sends the final choice to the server. Update copies
 * SHero.TextId into Id every frame, and the Id setter refreshes the labels, sprites and skill
 * icons only when the value changes. OnSend registers this panel as LoadDataBase.currPanelBase and
 * sends command 100005. UpDataPanel routes the matching reply to SendTo, which on success stores
 * the first hideGates entry and loads the MH scene.
 */
using UnityEngine;

public class SendSelectHero : ManagerBase
{
    public SelectHero SHero;
    public UILabel lable1;
    public UILabel lable2;
    public UILabel lable3;
    public UISprite name;
    public UISprite gf;
    public UITexture skill1, skill2;
    public UILabel level1;
    public UILabel level2;

    public UISprite skill1Name;
    public UISprite skill2Name;
    public SeleteMange mang;
    public static bool IsSelect=false;
    int id;
    public int Id
    {
        get { return id; }
        set
        {
            // The comparison keeps the lookups from running every frame. Because id starts at 0, a
            // TextId of 0 never fills the panel.
            if (id != value)
            {
                id = value;
                // A failed lookup or parse stops the rest of the refresh and is swallowed, leaving
                // any fields already set. IsSelect is set before that point, so it is true even
                // then.
                try
                {
                    IsSelect = true;
                    HeroObject he = GameData.heroData2[id];
                    // An attType other than 1, 2 or 3 leaves gf's sprite unchanged.
                    switch (he.attType)
                    {
                        case 1:
                            gf.spriteName = "WaiGong";
                            break;
                        case 2:
                            gf.spriteName = "NeiGong";
                            break;
                        case 3:
                            gf.spriteName = "QiMen";
                            break;
                    }
                    lable1.text = he.readme;
                    Debug.Log(he.normalSkill);
                    Debug.Log(he.rageSkill);
                    // normalSkill and rageSkill are strings parsed to int keys into
                    // GameData.skillData.
                    lable2.text = GameData.skillData[int.Parse(he.normalSkill)].readme;
                    lable3.text = GameData.skillData[int.Parse(he.rageSkill)].readme;
                    level1.text = string.Format("{0}级", GameData.skillData[int.Parse(he.normalSkill)].level);
                    level2.text = string.Format("{0}级", GameData.skillData[int.Parse(he.rageSkill)].level);
                    name.spriteName =SHero.name;
                    skill1Name.spriteName = SHero.skill1;
                    skill1Name.MakePixelPerfect();
                    skill2Name.spriteName = SHero.skill2;
                    skill2Name.MakePixelPerfect();

                    skill1.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[int.Parse(he.normalSkill)].iconName);
                    skill2.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[int.Parse(he.rageSkill)].iconName);
                }
                catch (System.Exception)
                { 
                 
                }
            }
        }
    }
    void Start ()
    {  
    }
	void Update ()
    {
        if (SHero != null)
        {
            Id = SHero.TextId;
        }
	}

    public void OnCallBack()
    {
        mang.GoBack();
    }

    public void OnSend()
    {
        LoadDataBase.currPanelBase = this;

        Debug.Log("send to server");
        string str = PlayerPrefs.GetString("selectHeroMessage");

        Debug.Log(str);
      
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 100005);
        // The stored selectHeroMessage is joined directly with the TextId, with no separator added
        // here.
        json.setValue("select", str + SHero.TextId.ToString());
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    
    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);
        // Only replies whose sent json had c equal to 100005 reach SendTo.
        if (data.SendJson.getInt("c") == 100005)
        {
            SendTo(data.Json);
        }
    }

    public void SendTo(EEJson json)
    {
        // On rs 1 the first hideGates entry becomes GameData.nowAceVO before the scene changes.
        // Any other rs is only logged.
        if(json.getInt("rs")==1)
        {
           ActVO[] ActVos= ActVO.GetArray(json, "hideGates");

            GameData.nowAceVO = ActVos[0];

            SceneManager.getInstance().changeToScene("MH");
        }
        else
        {
            Debug.LogError("111111");
        }
    }

    public void GetGateVO(EEJson json)
    {
        CensorshipMange.GetData(json, true, true);
    }
}
