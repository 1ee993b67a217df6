/*
 * A popup panel that shows a current hero beside a next hero and can send request 300025 for the
 * current hero's group. ShowTuPoItemInfo loads the prefab from Resources, parents it under
 * GameData.IdtParent and makes it LoadDataBase.currPanelBase. The static tuPoItemInfo keeps this
 * to one instance, so further calls do nothing until closePanel or getTuPo clears the field and
 * destroys the object. UpDataPanel redraws through show from the stored heroes, levels and counts.
 */
using UnityEngine;

public class TuPoItemInfo : ManagerBase
{
	public static GameObject tuPoItemInfo;
	public UITexture heroIcon;
	public UILabel[]heroItem;
	public UISprite[]xinxin;
	public UISprite[]heroType;
	public ManagerBase mBase;
	public HeroObject currHero;
	public HeroObject toHero;
	public int currLevel;
	public int toLevel;
	public int toNum;
	public int currNum;
	public UISprite qualdb;

    void Start ()
    {
    }
    void Update ()
    {
    }	
    /// <summary>
    /// The left column comes from nowHero and is skipped when it is null; the right column comes
    /// from nextHero and keeps its old text when that is null.
    /// </summary>
    public void show (HeroObject nowHero, HeroObject nextHero, int nowlevel,int nextlevel, int needNum, int hasNum)
    {
        if (nowHero != null) {
            heroIcon.aynascMainTexture = IconManager.getHeadIcon (ClientResData.getClientRes (nowHero.modeId).iconName);
            heroItem [0].text = nowHero.name;
            heroItem [1].text = string.Format ("魂魄达到{0}可突破", needNum);
            heroItem [2].text = string.Format ("目前拥有魂魄  {0}", hasNum);
            heroItem [3].text = nowHero.level.ToString ()+" + "+nowlevel.ToString();
            heroItem [5].text = nowHero.att.ToString ();
			heroItem [6].text = nowHero.def.ToString ();
			heroItem [7].text = nowHero.hp.ToString();
			heroItem [8].text = nowHero.speed.ToString ();
			// One star is lit per qual point, so qual 3 gives three lit and two dim. qual 6 and 7
			// add a sixth sprite with its own icon; any other value hides it.
			for (int i=0; i<5; i++) {
				if (i < nowHero.qual) {
					xinxin [i].spriteName = "NewUI_v001_rw_xx";
				} else {
					xinxin [i].spriteName = "NewUI_v001_rw_xxd";
				}
			}
			if (nowHero.qual == 6) {
				xinxin [5].gameObject.SetActive (true);
				xinxin [5].spriteName = "NewUI_v001_rw_Z";
			}else
				if (nowHero.qual == 7) {
					xinxin [5].gameObject.SetActive (true);
					xinxin [5].spriteName = "NewUI_v001_RW_shen";
				}else {
					xinxin [5].gameObject.SetActive (false);
				}

				string[] attTypeAndType = HeroObject.GetAttTypeAndType (nowHero);
				// Index 1 of GetAttTypeAndType feeds heroType[0], and index 0 feeds heroType[1].
				heroType [0].spriteName = attTypeAndType [1].ToString ();
				heroType [1].spriteName = attTypeAndType [0].ToString ();
        }
        // Reads nowHero.qual outside the block above, so it repeats the null check.
        if (qualdb != null && nowHero != null) {
            // qual 1 to 7 each pick a backing sprite; any other value keeps the previous one.
            switch (nowHero.qual) {
            case 1:
                qualdb.spriteName = "NewUI_v001_rw_bs";
                break;
            case 2:
                qualdb.spriteName = "NewUI_v001_rw_ns";
                break;
            case 3:
                    qualdb.spriteName = "NewUI_v001_rw_ls";
                    break;
            case 4:
                    qualdb.spriteName = "NewUI_v001_rw_zs";
                    break;
            case 5:
                    qualdb.spriteName = "NewUI_v001_rw_cs";
                    break;
            case 6:
                    qualdb.spriteName = "NewUI_v001_rw_hs";
                    break;
            case 7:
                    qualdb.spriteName = "NewUI_v001_rw_Hs1";
                    break;
            default:
                break;
            }
        }
        if (nextHero != null) {
            heroItem [4].text = nextHero.level.ToString ()+" + "+nextlevel.ToString();
            heroItem [9].text = nextHero.att.ToString ();
			heroItem [10].text = nextHero.def.ToString ();
			heroItem [11].text = nextHero.hp.ToString();
			heroItem [12].text = nextHero.speed.ToString ();
        }
    }
    public void closePanel ()
    {
		LoadDataBase.currPanelBase = null;
        tuPoItemInfo = null;
        Destroy (this.gameObject);
    }
    public void getTuPo ()
    {
		// currPanelBase is set to mBase before sending, because this object is destroyed right
		// after.
		LoadDataBase.currPanelBase = mBase;
        EEJson json = EEJsonCreator.createJson ();
        json.setValue ("c", 300025);
        json.setValue ("heroGroupId", currHero.groupid);
        LoadDataBase.loadDataBase.SendData (new SoulTuPoInfo (json));
		tuPoItemInfo = null;
		Destroy (this.gameObject);
    }

	public override void  UpDataPanel ()
	{
		base.UpDataPanel ();
		// toNum is passed as needNum and currNum as hasNum.
		show(currHero,toHero,currLevel,toLevel,toNum,currNum);
	}
	public static void ShowTuPoItemInfo(){
		// A panel is created only when none exists yet.
		if (tuPoItemInfo == null) {
			tuPoItemInfo = Instantiate (Resources.Load ("GUI/MainUI/panel(突破)") as GameObject) as GameObject;
			tuPoItemInfo.transform.parent = GameData.IdtParent.transform;
			tuPoItemInfo.transform.localScale = Vector3.one;
			tuPoItemInfo.transform.localPosition = new Vector3 (0, 0, 0);
			TuPoItemInfo tuPoItemInfoScr = tuPoItemInfo.GetComponent<TuPoItemInfo> ();
			LoadDataBase.currPanelBase = tuPoItemInfoScr;
		}
	}
}
