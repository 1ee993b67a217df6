/*
 * Holds one hero record parsed from JSON, plus static helpers that turn its values into UI sprite
 * names, colour components and star rows. fromJson reads the fields from a flat EEJson object.
 * Copy rebuilds a hero from another: per-hero values such as level, stats and position come from
 * that object, and template values such as type, skills and upgrade items come from
 * GameData.heroData2, looked up by baseId. CompareTo orders heroes for sorting and puts positioned
 * heroes ahead of the rest.
 */
using System;
/// <summary>
/// 角色JSON解析
/// </summary>
public class HeroObject : EEJsonObjectInterface, IComparable {

	public string id;
	public string name;
	public string roleId;//该條記錄得角色id
	/// <summary>
	/// Key into GameData.heroData2, used by Copy.
	/// </summary>
	public int baseId;
	public int sex;
	public int att;
	public int attType;
	public int isLock;
	public int exp;
	public int qual;
	public int str;
	public int dur;
	public int agi;
	public int hp;
	public int maxHp;
    public int skillId;//角色技能
    public int specialSkillId;//特殊技能
	public int def;
	public int xp;
	public int speed;
	public int origin;
	public string features;
	public string normalSkill;
	public int level;
	public int position;
	public string rageSkill;
	public string iconPath;
	public string readme;

    public int maxlv;
    public int nextgold;
    public int levelExp;
    public int nextHero;

    public string feture1;
    public string feture2;
    public string feture3;
    public string feture4;
    public string feture5;

    /// <summary>
    /// item1–item5 and num1–num5 are taken from the template in Copy, not from the source hero.
    /// </summary>
    public int num1;
    public int num2;
    public int num3;
    public int num4;
    public int num5;

    public string item1;
    public string item2;
    public string item3;
    public string item4;
    public string item5;
    public int kgold;

    public bool isSelect;
    public int uptimes;

    //成长配置
    public string attLevelGrow;
    /// <summary>
    /// Like attLevelGrow above, these growth strings are neither read by fromJson nor set by Copy.
    /// </summary>
    public string defLevelGrow;
    public string hpLevelGrow;
    public string speedLevelGrow;
    //攻击资质
    public string attGrow;
    //防御资质
    public string defGrow;
    //生命资质
    public string hpGrow;
    //速度资质
    public string speedGrow;

    public int type;//1：近战 2：远战 3：辅助 4：奇谋 5：战奇

    public int canImpart;//是否可传功给他
    public int canFight;//是否可上阵
    public int specialLv;//特殊武器等级
    public int breakthroughNeedItem;//突破需要的道具
    public int groupid;
	//英雄竞技场条件
	public string modeId;
    /// <summary>
    /// Passing itself keeps the per-hero values and refreshes every template field from
    /// GameData.heroData2 for the current baseId.
    /// </summary>
    public void Copy()
    {
        Copy(this);
    }
    public void Copy(HeroObject obj)
    {
        // Requires an entry for obj.baseId in GameData.heroData2; every heroDb value below is the
        // same for all heroes sharing that baseId.
        HeroObject heroDb = GameData.heroData2[obj.baseId];
        //数据库数据
        name = obj.name;
        sex = heroDb.sex;
        att = obj.att;
        attType = obj.attType;
        isLock = obj.isLock;
        exp = obj.exp;
        qual = obj.qual;
        str = obj.str;
        dur = obj.dur;
        agi = obj.agi;
        hp = obj.hp;
        maxHp = obj.maxHp;
        def = obj.def;
        xp = obj.xp;
        speed = obj.speed;
        level = obj.level;
        levelExp = obj.levelExp;
        kgold = obj.kgold;
        position = obj.position;

        feture1 = obj.feture1;
        feture2 = obj.feture2;
        feture3 = obj.feture3;
        feture4 = obj.feture4;
        feture5 = obj.feture5;

        type = heroDb.type;
        // attType was copied from obj above; this line replaces it with the template value.
        attType = heroDb.attType;
        readme = heroDb.readme;
        type = heroDb.type;
        canImpart = heroDb.canImpart;
        canFight = heroDb.canFight;
        groupid = heroDb.groupid;

        skillId = heroDb.skillId;
        specialSkillId = heroDb.specialSkillId;

        uptimes = obj.uptimes;

        //数据库数据
        item1 = heroDb.item1;
        item2 = heroDb.item2;
        item3 = heroDb.item3;
        item4 = heroDb.item4;
        item5 = heroDb.item5;
        num1 = heroDb.num1;
        num2 = heroDb.num2;
        num3 = heroDb.num3;
        num4 = heroDb.num4;
        num5 = heroDb.num5;

        nextgold = obj.nextgold;
        nextHero = heroDb.nextHero;
        maxlv = heroDb.maxlv;
        attGrow = heroDb.attGrow;
        defGrow = heroDb.defGrow;
        hpGrow = heroDb.hpGrow;
        speedGrow = heroDb.speedGrow;

        modeId = heroDb.modeId;
    }

    /// <summary>
    /// A negative result means this hero sorts first; obj must be a HeroObject.
    /// </summary>
    public int CompareTo(object obj)
    {
        HeroObject hero = obj as HeroObject;
        // When both are positioned they ascend by position: 1 against 3 gives -(3.CompareTo(1)) =
        // -1. When only one is positioned, hero.position.CompareTo(position) is -1 if it is this
        // hero, so positioned heroes lead.
        if (hero.position > 0 || position > 0)
        {
            if (hero.position > 0 && position > 0)
                return -hero.position.CompareTo(position);
            else
                return hero.position.CompareTo(position);

        }
        else
        {
            // Unpositioned heroes sort by quality, then level, then baseId, each descending: qual
            // 5 against qual 3 returns 3.CompareTo(5) = -1, so the higher quality comes first.
            if (hero.qual.CompareTo(qual) != 0)
            {
                return hero.qual.CompareTo(qual);
            }
            // Testing level.CompareTo for nonzero is the same as testing the reversed comparison,
            // so the returned order is still descending by level.
            if (level.CompareTo(hero.level) != 0)
            {
                return hero.level.CompareTo(level);
            }
            else
            {
                return hero.baseId.CompareTo(baseId);
            }
        }
    }

    /// <summary>
    /// 角色职位分类
    /// </summary>
    /// <returns></returns>
    public static string[] GetAttTypeAndType(HeroObject hero)
    {
        // Slot 0 holds the sprite for type and slot 1 the one for attType; type 4 with attType 2
        // gives NewUI_v001_TX_G and NewUI_v001_TX_N0. An unlisted value leaves its slot null.
        string[] s = new string[2];
        switch (hero.type)
        {
            case 1:
            case 4:
            case 5:
                s[0] = "NewUI_v001_TX_G"; break;
            case 2:
                s[0] = "NewUI_v001_TX_F"; break;
            case 3:
                s[0] = "NewUI_v001_TX_Fs"; break;
        }

        switch (hero.attType)
        {
            case 1:
                s[1] = "NewUI_v001_TX_W0"; break;
            case 2:
                s[1] = "NewUI_v001_TX_N0"; break;
            case 3:
                s[1] = "NewUI_v001_TX_Q0"; break;
        }
        return s;
    }


    public static float[] GetXKFontColor(int num)
    {
        // Returns three 0–255 colour components for num: values 1–5 each have their own row, 6–10
        // share one row and 11–15 share another. Any other num leaves all three at 0, because a
        // new float array starts zeroed.
        float[] s = new float[3];
        switch (num) {

            case 1:
                s[0] = 222f;
                s[1] = 213f;
                s[2] = 197f;
                break;
            case 2:
                s[0] = 133f;
                s[1] = 198f;
                s[2] = 51f;
                break;
            case 3:
                s[0] = 79f;
                s[1] = 153f;
                s[2] = 197f;
                break;
            case 4:
                s[0] = 197f;
                s[1] = 80f;
                s[2] = 186f;
                break;
            case 5:
                s[0] = 216f;
                s[1] = 93f;
                s[2] = 41f;
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                s[0] = 224f;
                s[1] = 32f;
                s[2] = 12f;
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                s[0] = 244f;
                s[1] = 200f;
                s[2] = 26f;
                break;
        }
        return s;
    }



      //技能等级
    public static float[] GetSkillFontColor(int num)
    {
        // Covers levels 1–6; row 1 matches GetXKFontColor, and any other num returns zeros.
        float[] s = new float[3];
        switch (num)
        {

            case 1:
                s[0] = 222f;
                s[1] = 213f;
                s[2] = 197f;
                break;
            case 2:
                s[0] = 36f;
                s[1] = 255f;
                s[2] = 46f;
                break;
            case 3:
                s[0] =0f;
                s[1] =204f;
                s[2] =255f;
                break;
            case 4:
                s[0] = 248f;
                s[1] = 46f;
                s[2] = 250f;
                break;
            case 5:
                s[0] = 255f;
                s[1] = 84f;
                s[2] = 0f;
                break;
            case 6:
                s[0] = 255f;
                s[1] =24f;
                s[2] =0f;
                break;
              
        }
        return s;
    }
    
      //资质
    public static float[] GetZBFontColor(int num)
    {
        // Rows 1–6 equal rows 1–6 of GetXKFontColor; any other num returns zeros.
        float[] s = new float[3];
        switch (num)
        {

            case 1:
                s[0] = 222f;
                s[1] = 213f;
                s[2] = 197f;
                break;
            case 2:
                s[0] = 133f;
                s[1] = 198f;
                s[2] = 51f;
                break;
            case 3:
                s[0] = 79f;
                s[1] = 153f;
                s[2] = 197f;
                break;
            case 4:
                s[0] = 197f;
                s[1] = 80f;
                s[2] = 186f;
                break;
            case 5:
                s[0] = 216f;
                s[1] = 93f;
                s[2] = 41f;
                break;
            case 6:
                s[0] = 224f;
                s[1] = 32f;
                s[2] = 12f;
                break;
     
        }
        return s;
    }


    /// <summary>
    /// Shows lv as three tiers of five stars on sprite[0]–sprite[4], with sprite[5] as a tier
    /// badge, so the array needs at least six entries; isBig picks the large or the small sprite
    /// set.
    /// </summary>
    public static void SetLvStar(UISprite[] sprite, int lv, bool isBig)
    {
        //10星就会算2级
        sprite[5].gameObject.SetActive(lv > 5);

        // Tier one: the first lv stars are filled and the rest are empty; an lv of 0 or below
        // leaves all five empty and hides the badge.
        if (lv <= 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i < lv)
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xx" : "NewUI_v001_rw_sxx";
                else
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xxd" : "NewUI_v001_rw_sxxd";
            }
        }
        else if (lv > 5 && lv <= 10)
        {
            // Tier two counts from 6: lv 7 shows the badge and fills sprites 0 and 1 with the
            // second-tier star, leaving 2–4 empty.
            sprite[5].spriteName = isBig ? "NewUI_v001_rw_Z" : "NewUI_v001_rw_sz";
            for (int i = 0; i < 5; i++)
            {
                if (i < lv - 5)
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xx2" : "NewUI_v001_rw_sxx2";
                else
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xxd" : "NewUI_v001_rw_sxxd";
            }
        }
        else if (lv > 10)
        {
            // Tier three counts from 11; any lv of 15 or more fills all five stars.
            sprite[5].spriteName = isBig ? "NewUI_v001_rw_s" : "NewUI_v001_rw_ss";
            for (int i = 0; i < 5; i++)
            {
                if (i < lv - 10)
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xx3" : "NewUI_v001_rw_sxx3";
                else
                    sprite[i].spriteName = isBig ? "NewUI_v001_rw_xxd" : "NewUI_v001_rw_sxxd";
            }
        }
    }

    /// <summary>
    /// Reads the array under key; a lookup that leaves jsonData null falls through to the
    /// empty-array case.
    /// </summary>
    public static HeroObject[] GetArray(EEJson json, string key)
    {
        EEJson jsonData = null;
        json.getValue(key, out jsonData);
        return GetArray(jsonData);
    }

    /// <summary>
    /// Unlike BattleInfo.GetArray, a null input yields an empty array, so callers can iterate
    /// without a null check.
    /// </summary>
    public static HeroObject[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return new HeroObject[0];
        }
        HeroObject[] rewardarr = new HeroObject[json.Count()];
        for (int i = 0; i < rewardarr.Length; i++)
        {
            rewardarr[i] = new HeroObject();
            rewardarr[i].fromJson(json.getAt(i));
        }
        return rewardarr;
    }

	/// <summary>
	/// Reads each field from one flat object and returns true; features, iconPath, origin, isSelect
	/// and the LevelGrow strings are not read and are left untouched.
	/// </summary>
	public bool fromJson (EEJson json)
	{
		json.getValue("id", out id);
		json.getValue("roleId", out roleId);
		json.getValue("baseId", out baseId);
        json.getValue("sex", out sex);
		json.getValue("name", out name);
		json.getValue("att", out att);
		json.getValue("attType", out attType);
		json.getValue("isLock", out isLock);
		json.getValue("exp", out exp);
		json.getValue("qual", out qual);
		json.getValue("str", out str);
		json.getValue("dur", out dur);
		json.getValue("agi", out agi);
		json.getValue("hp", out hp);
		json.getValue("maxHp", out maxHp);
		json.getValue("def", out def);
		json.getValue("xp", out xp);
		json.getValue("speed", out speed);
		json.getValue("level", out level);
        json.getValue("specialLv", out specialLv);
        json.getValue("levelExp", out levelExp);
        json.getValue("kgold", out kgold);
		json.getValue("position", out position);
        json.getValue("feture1", out feture1);
        json.getValue("feture2", out feture2);
        json.getValue("feture3", out feture3);
        json.getValue("feture4", out feture4);
        json.getValue("feture5", out feture5);
        json.getValue("uptimes", out uptimes);
        json.getValue("nextgold", out nextgold);

        json.getValue("sex", out sex);
        json.getValue("type", out type);
        json.getValue("attType", out attType);
        json.getValue("readme", out readme);
        json.getValue("canImpart", out canImpart);
        json.getValue("canFight", out canFight);
        json.getValue("groupid", out groupid);
        json.getValue("breakthroughNeedItem", out breakthroughNeedItem);

        json.getValue("skillId", out skillId);
        json.getValue("specialSkillId", out specialSkillId);

        json.getValue("item1", out item1);
        json.getValue("item2", out item2);
        json.getValue("item3", out item3);
        json.getValue("item4", out item4);
        json.getValue("item5", out item5);
        json.getValue("num1", out num1);
        json.getValue("num2", out num2);
        json.getValue("num3", out num3);
        json.getValue("num4", out num4);
        json.getValue("num5", out num5);

        json.getValue("nextHero", out nextHero);
        json.getValue("maxlv", out maxlv);

		json.getValue("attGrow", out attGrow);
		json.getValue("defGrow", out defGrow);
		json.getValue("hpGrow", out hpGrow);
		json.getValue("speedGrow", out speedGrow);
		json.getValue("modeId", out modeId);
        json.getValue("rageSkill", out rageSkill);
        json.getValue("normalSkill", out normalSkill);
		return true;
	}

}
