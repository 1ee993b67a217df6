/*
 * Buff turns a JSON array of status entries into objects, and BuffState shows one WarObject's
 * current statuses as a row of sprite icons. Each Update reads hero.isShowHp to hide or show the
 * showPenat panel. While the panel is shown, ShowBuff takes hero.allState1 and fills the buffs
 * slots in order, and SetBuff maps each status code to a sprite name.
 */
using UnityEngine;
using System.Collections.Generic;


public class Buff : EEJsonObjectInterface
{
    public int type;
    public int target;
    public int value;
    public int isDead;
    public bool fromJson(EEJson json)
    {
        json.getValue("type", out type);
        json.getValue("target", out target);
        json.getValue("value", out value);
        json.getValue("isDead", out isDead);
        return true;
    }

    /// <summary>
    /// Reads the nested array under key and passes it to the overload below, which returns null
    /// when that value is null.
    /// </summary>
    public static Buff[] GetArray(EEJson json, string key)
    {
        EEJson tempJson = null;
        json.getValue(key, out tempJson);
        return GetArray(tempJson);
    }

    public static Buff[] GetArray(EEJson json)
    {
        if (json == null)
            return null;
        // Builds one Buff per element, in the order of the array.
        Buff[] buffs = new Buff[json.Count()];
        for (int i = 0; i < buffs.Length; i++)
        {
            buffs[i] = new Buff();
            buffs[i].fromJson(json.getAt(i));
        }
        return buffs;
    }
}
public class BuffState : MonoBehaviour
{
    public WarObject hero;
    public GameObject showPenat;
    public UISprite[] buffs;
	// Use this for initialization
    private List<int> buffInt=new List<int>();
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        if (hero != null)
        {
            if (hero.isShowHp == false)
            {
                showPenat.SetActive(false);
            }
            else
            {
                showPenat.SetActive(true);
                ShowBuff();
            }
        }
    }

    /// <summary>
    /// 设置状态。根据状态类型设置状态图标， 具体类型名称参照企划文档Status.xls
    /// </summary>
    /// <param name="type"></param>
    /// <param name="buff"></param>
    public void SetBuff(int type,UISprite buff)
    {
        // Codes other than 3, 4, 5, 6, 9 and 11 leave the sprite name unchanged, so a reused slot
        // keeps its previous icon.
        if (type == 3)
        {
            buff.spriteName = "Xue";
        }
        else if (type == 4)
        {
            buff.spriteName = "Du";
        }
        else if (type == 5)
        {
            buff.spriteName = "Gong";
        }
        else if (type == 6)
        {
            buff.spriteName = "Fang";
        }
        else if (type == 11)
        {
            buff.spriteName = "Hun";
        }
        else if(type==9)
        {
            buff.spriteName = "Feng";
        }
    }

    /// <summary>
    /// 显示状态
    /// </summary>
    public void ShowBuff()
    {
        // This assigns the list reference, not a copy, so buffInt mirrors hero.allState1 from here
        // on.
        buffInt = hero.allState1;
        // Slots past the end of the list are hidden, and statuses past the slot count are not
        // shown. For example, 3 slots with 5 statuses show the first 3, and 3 slots with 1 status
        // show slot 0 and hide slots 1 and 2.
        for (int i = 0; i < buffs.Length; i++)
        {
            if (buffInt.Count > i)
            {
                buffs[i].gameObject.SetActive(true);
                SetBuff(buffInt[i], buffs[i]);
            }
            else
            {
                buffs[i].gameObject.SetActive(false);
            }
        }
    }
}
