/*
 * Runs the panel that lists the player's upgradable entries in three categories, each backed by an
 * id list on GameData.role (jyInt, xkInt, jnInt). A tab call points jueXueInt at one list,
 * ChangeSelete swaps the tab visuals, GetData fills the JueXueItem slots from GameData.jueXueData,
 * and CloesAll marks one slot selected and refreshes the labels through RestUI. Upgrade and reset
 * requests go out through LoadDataBase.loadDataBase.SendData. Replies arriving in UpDataPanel
 * rewrite the role's lists and redraw the panel. ShowJueXue and HideJueXue create and destroy one
 * shared panel instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class JueXueMange : ManagerBase
{
    public MainMange mangSend;
    public GameObject toast;

    public UILabel roleXw;
    public UILabel lv;
    public UILabel XhXw;
    public UILabel readme;
    public UILabel seleteName;
    public UITexture icon;

    public JueXueObject seleteJueXue;

    /// <summary>
    /// Index in lists of the slot that GetData selects; it is only ever reset to 0, so each rebuild
    /// selects the first slot.
    /// </summary>
    private int loac = 0;


    public GameObject Flash;

    void Start()
    {
        // OnEnable runs before Start on the first enable and skips GetData while isFirst is true;
        // Start loads the build tab and then clears isFirst, so later enables refresh the panel.
        GameData.SetBtnFlash(Flash, true);
        mangSend = GameData.mainMange;
        SeleteBuild();
        this.isFirst = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Any left-button release restores the current description that Down replaced with the
        // next level's description.
        if (Input.GetMouseButtonUp(0))
        {
            this.Up();
        }
    }

    public void SeleteBuild()
    {
        this.jueXueInt = GameData.role.jyInt;
        ChangeSelete(0);
    }

    public void SeleteHero()
    {
        this.jueXueInt = GameData.role.xkInt;
        ChangeSelete(1);
    }

    public void SeleteSkill()
    {
        this.jueXueInt = GameData.role.jnInt;
        ChangeSelete(2);
    }

    /// <summary>
    /// Parallel arrays indexed by tab: 0, 1 and 2 as passed by SeleteBuild, SeleteHero and
    /// SeleteSkill, so each array needs at least three entries.
    /// </summary>
    public GameObject[] befors;
    public GameObject[] seletes;


    public void ChangeSelete(int index)
    {
        // All tabs are reset to the unselected look before the chosen index is flipped, so exactly
        // one tab shows as selected.
        foreach (GameObject obj in befors)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in seletes)
        {
            obj.SetActive(false);
        }
        befors[index].SetActive(false);
        seletes[index].SetActive(true);
        GetData();
    }

    public void UpdateJX(int id)
    {
        // Runs after UpdateRs has already put the new id at the same list position, so a slot
        // whose old entry pointed to id through nextId reloads from jueXueInt[i]. Example: slot 2
        // held id 10 with nextId 11; once the list holds 11 at index 2, UpdateJX(11) loads entry
        // 11 into slot 2 and selects it.
        for (int i = 0; i < jueXueInt.Count; i++)
        {
            if (jueXues[i].jueXue.nextId == id)
            {
                JueXueObject jue = getJueXue(jueXueInt[i]);
                jueXues[i].jueXue = jue;
                jueXues[i].InitData();
                CloesAll(jueXues[i]);
            }
        }
    }

    public void Down()
    {
        // When the selected entry has no next level, getJueXue returns null and reading desc
        // throws; the catch leaves the label unchanged.
        try
        {
            JueXueObject jue = getJueXue(seleteJueXue.nextId);
            readme.text = jue.desc;
            readme.color = Color.green;
        }
        catch (Exception)
        {
        }
    }

    public void Up()
    {
        readme.color = Color.white;
        readme.text = this.seleteJueXue.desc;
    }

    public void RestUI()
    {
        roleXw.text = GameData.role.xw.ToString();
        XhXw.text = seleteJueXue.prestige.ToString();
        seleteName.text = seleteJueXue.name;
        readme.text = seleteJueXue.desc;
        icon.aynascMainTexture = IconManager.getSkillIcon(seleteJueXue.icon);
        lv.text = "" + seleteJueXue.level;
    }

    public void SendUpdate()
    {
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 401003);
        json.setValue("id", this.seleteJueXue.id);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void UpdateRs(EEJson json)
    {
        // On success, the old selected id is swapped for the new one at the same index in the list
        // chosen by the new entry's type (1 jyInt, 2 xkInt, 3 jnInt), which keeps the slot order.
        if (json.getInt("rs") == 1)
        {
            GameData.role.xw = json.getInt("xw");

            JueXueObject jue = getJueXue(json.getInt("id"));

            switch (jue.type)
            {
                case 1:
                    int i = GameData.role.jyInt.IndexOf(this.seleteJueXue.id);
                    GameData.role.jyInt.Remove(this.seleteJueXue.id);
                    GameData.role.jyInt.Insert(i, jue.id);
                    break;
                case 2:
                    int i2 = GameData.role.xkInt.IndexOf(this.seleteJueXue.id);
                    GameData.role.xkInt.Remove(this.seleteJueXue.id);
                    GameData.role.xkInt.Insert(i2, jue.id);
                    break;
                case 3:
                    int i3 = GameData.role.jnInt.IndexOf(this.seleteJueXue.id);
                    GameData.role.jnInt.Remove(this.seleteJueXue.id);
                    GameData.role.jnInt.Insert(i3, jue.id);
                    break;
                default:
                    break;
            }
            UpdateJX(jue.id);
            // CloesAll inside UpdateJX has already set seleteJueXue to the upgraded entry, so this
            // checks the new entry's type; type 2 entries belong to xkInt and send a 300001
            // request.
            if (seleteJueXue.type == 2)
            {
                EEJson j = EEJsonCreator.createJson();
                j.setValue("c", 300001);
                LoadDataBase.loadDataBase.SendData(new EmptyInfo(j));
            }
        }
        else
        {
        }

        // These optional fields are applied whether or not rs was 1; a key that is absent leaves
        // the role value untouched.
        int tlTime;
        if (json.getValue("tltime", out tlTime))
        {
            GameData.role.tltime = tlTime;
        }

        int reapGoldE;
        if (json.getValue("goldParam", out reapGoldE))
        {
            GameData.role.reapGoldE = reapGoldE;
        }

        int reapPresE;
        if (json.getValue("presParam", out reapPresE))
        {
            GameData.role.reapPresE = reapPresE;
        }
    }


    public void InitHero(EEJson json)
    {
        if (json.getInt("rs") == 1)
        {
            // Replaces the whole hero array, then calls Copy on every hero.
            GameData.heros = HeroObject.GetArray(json, "heros");

            for (int i = 0; i < GameData.heros.Length; i++)
            {
                GameData.heros[i].Copy();
            }
        }
    }


    public void GetData()
    {
        // Slots beyond jueXueInt.Count stay hidden; jueXues needs at least as many slots as there
        // are ids, and lists needs an entry at loac for the final CloesAll call.
        this.jueXueList.Clear();
        this.lists.Clear();

        foreach (JueXueItem j in jueXues)
        {
            j.Invisible();
        }
        for (int i = 0; i < jueXueInt.Count; i++)
        {
            JueXueObject jue = getJueXue(jueXueInt[i]);
            this.jueXueList.Add(jue);
            jueXues[i].Visible();
            jueXues[i].mange = this;
            jueXues[i].jueXue = jue;
            lists.Add(jueXues[i]);
            jueXues[i].InitData();

        }
        CloesAll(lists[loac]);
    }

    public void CloesAll(JueXueItem item)
    {
        for (int i = 0; i < lists.Count; i++)
        {
            // The matching slot becomes seleteJueXue and every other slot is deselected, so RestUI
            // then shows the matching entry.
            if (item.Equals(lists[i]))
            {
                lists[i].SeleteItem();
                seleteJueXue = lists[i].jueXue;
            }
            else
            {
                lists[i].CloesSelete();
            }
        }
        RestUI();
    }

    /// <summary>
    /// Marks whether the pending reset is the paid one, so Rs7 deducts 5 yb locally only for that
    /// request.
    /// </summary>
    private bool isYB = false;


    public void Reset7()
    {
        isYB = false;
        EEJson json = EEJsonCreator.createJson();
        json.setValue("c", 401005);
        json.setValue("type", 0);
        LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
    }

    public void Rs7(EEJson json)
    {
        if (json.getInt("rs") == 1)
        {
            // On success, xw and the three tf strings come from the reply, the popup hides, and
            // the panel returns to the build tab with its first slot selected.
            if (this.isYB)
            {
                GameData.role.yb -= 5;
            }
            GameData.role.xw = json.getInt("xw");
            GameData.role.jytf = json.getString("jytf");
            GameData.role.wjtf = json.getString("wjtf");
            GameData.role.jntf = json.getString("jntf");
            toast.SetActive(false);
            loac = 0;
            SeleteBuild();
        }
    }

    public void CloseRest()
    {
        toast.SetActive(false);
    }

    public void Reset10()
    {
        // The paid reset needs at least 5 yb; otherwise the popup closes, message 100203 is shown
        // and Shoping is subscribed to GameData.shoppingHandler.
        if (GameData.role.yb >= 5)
        {
            isYB = true;
            EEJson json = EEJsonCreator.createJson();
            json.setValue("c", 401005);
            json.setValue("type", 1);
            LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        }
        else
        {
            this.CloseRest();
            GameData.ShowMsgPanel(GameData.MsgData["100203"], string.Empty);
            GameData.shoppingHandler += Shoping;
        }
    }

    public void Shoping(object sender, EventArgs e)
    {
        // Unsubscribes itself on the first event, which makes the subscription one-shot.
        GameData.shoppingHandler -= Shoping;
    }


    public void Reset()
    {
        toast.SetActive(true);
    }


    void OnEnable()
    {
        LoadDataBase.currPanelBase = this;
        if (!this.isFirst)
        {
            GetData();
        }
    }



    private bool isFirst = true;
    private List<JueXueItem> lists = new List<JueXueItem>();
    private List<JueXueObject> jueXueList = new List<JueXueObject>();

    /// <summary>
    /// Splits a comma list into ints by appending a trailing comma, then cutting one number per
    /// pass while a comma lies past index 0. Example: "3,7" becomes "3,7,", which yields 3 and then
    /// 7, and the empty rest ends the loop. An empty string or a leading comma yields an empty
    /// array, "3,,4" stops at the empty field and yields only 3, and a non-numeric field makes
    /// int.Parse throw.
    /// </summary>
    public int[] GetInt(string suzu)
    {
        suzu += ",";
        List<int> ints = new List<int>();
        while (suzu.IndexOf(",") > 0)
        {
            string need = suzu.Substring(0, suzu.IndexOf(","));
            ints.Add(int.Parse(need));
            suzu = suzu.Substring(suzu.IndexOf(",") + 1);
        }
        return ints.ToArray();
    }

    /// <summary>
    /// Any exception from the lookup, such as one from an unknown id, gives null instead.
    /// </summary>
    public JueXueObject getJueXue(int id)
    {
        JueXueObject ay = null;
        try
        {
            ay = GameData.jueXueData[id];
        }
        catch (Exception)
        {
        }

        return ay;
    }


    public override void UpDataPanel(DataBase data)
    {
        base.UpDataPanel(data);

        // Replies are dispatched by code: 401004 goes to UpdateRs, 300002 to InitHero and 401006
        // to Rs7; other codes reach only the base handler.
        switch (data.C)
        {
            case 401004:
                this.UpdateRs(data.Json);
                break;
            case 300002:
                InitHero(data.Json);
                break;
            case 401006:
                Rs7(data.Json);
                break;
            default:
                break;
        }
    }

    public JueXueItem[] jueXues;
    private List<int> jueXueInt;

    public void Close()
    {
        HideJueXue();
    }

	/// <summary>
	/// The single shared panel instance; it is null after the panel is hidden, so the next
	/// ShowJueXue creates a fresh copy.
	/// </summary>
	public static GameObject juexue;
    public static void ShowJueXue()
    {
        if (juexue == null)
        {
            // The new copy is parented under GameData.IdtParent, which GameManges.Start assigns,
            // and its scale and local position are reset.
            GameObject juexuePrefab = Resources.Load("Tools/Panel(绝学)") as GameObject;
			juexue = UnityEngine.Object.Instantiate(juexuePrefab) as GameObject;
            juexue.transform.parent = GameData.IdtParent.transform;
            juexue.transform.localScale = Vector3.one;
            juexue.transform.localPosition = new Vector3();
        }
        else
        {
			juexue.SetActive (true);
        }
    }

    public static void HideJueXue()
    {
		// The static is cleared before the destroy, so ShowJueXue never reactivates a destroyed
		// object.
		GameObject show = juexue;
		juexue=null;
		GameObject.Destroy(show);
    }
}
