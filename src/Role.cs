/*
 * Keeps the signed-in player's role state, loaded from server JSON, and runs its per-second
 * countdowns. fromJson fills the fields, and several go through setters with side effects: qhs is
 * clamped, the *tf strings become int lists, treasureNum writes into DiggerPanelInfo.hoeCount, and
 * ftTokens refreshes the PVE button. StartTiming has to run after fromJson, because it copies
 * sysRws, registers ogf as opened buildings, merges heroSoul into the lookup and only then starts
 * a one-second System.Timers.Timer. That timer's handler ticks energy, stamina, the two exchange
 * cooldowns and the book timers on a thread-pool thread, which is why the book dictionary is
 * locked.
 */
using System;
using System.Collections.Generic;
using System.Timers;

/// <summary>
/// 玩家角色
/// </summary>
public class Role : EEJsonObjectInterface
{

    /// <summary>
    /// 添加五系
    /// </summary>
    public List<string> SysRws = new List<string>();

    /// <summary>
    /// 主城解封情况
    /// </summary>
    public List<string> OpenBuildList = new List<string>();

    /// <summary>
    /// 武将位置
    /// </summary>
    public string loc = "0,0";
    /// <summary>
    /// 同盟ID
    /// </summary>
    public string aid;

    /// <summary>
    /// 经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 五系经验
    /// </summary>
    public int fexp;

    /// <summary>
    /// 角色金币数量
    /// </summary>
    public int gd;

    /// <summary>
    /// 玩家ID
    /// </summary>
    public string id;

    /// <summary>
    /// 精力
    /// </summary>
    public int jl;

    /// <summary>
    /// 等级
    /// </summary>
    public int lv;

    /// <summary>
    /// 玩家角色名
    /// </summary>
    public string name;

    /// <summary>
    /// 服务器ID
    /// </summary>
    public int sid;

    /// <summary>
    /// 体力
    /// </summary>
    public int tl;

    /// <summary>
    /// 玩家消息数量
    /// </summary>
    public int xw;

    /// <summary>
    /// 绑定仟子
    /// </summary>
    public int yb;

    /// <summary>
    /// 折算次数
    /// </summary>
    public int zsTimes;

    /// <summary>
    /// 折算折算
    /// </summary>
    public int zsCount = 5;

    /// <summary>
    /// 金币储存量
    /// </summary>
    public int sz;

    /// <summary>
    /// 体力增长时间 秒
    /// </summary>
    public int tlsx;

    /// <summary>
    /// 资源服务器
    /// </summary>
    public string resName;

    private bool _isPVE;
    /// <summary>
    /// Every assignment, including one with an unchanged value, updates the BtnType.pve sprite and
    /// flags ShowNameUI2 to refresh. ftTokens drives the same button, so whichever property was set
    /// last decides the sprite.
    /// </summary>
    public bool isPVE
    {
        get { return _isPVE; }
        set
        {
            _isPVE = value;
            ToolManager.SetBtnSprite(BtnType.pve, _isPVE);
            ShowNameUI2.isUpdate = true;
        }
    }

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    private static Nullable<DateTime> _serverTime;
    /// <summary>
    /// ServerTime stays null until systemTime is given a string that parses as a long.
    /// </summary>
    public static Nullable<DateTime> ServerTime
    {
        get { return _serverTime; }
        set { _serverTime = value; }
    }
    /// <summary>
    /// 当前服务器时间
    /// </summary>
    static string _systemTime = null;
    public static string systemTime
    {
        get { return _systemTime; }
        set
        {
            // The raw string is kept as given, and ServerTime is only recomputed when it parses as
            // a millisecond count. Example: "86400000" gives 1970-01-02 08:00:00. A non-numeric
            // value is only logged and leaves ServerTime unchanged.
            _systemTime = value;
          long msSpan;
          if (long.TryParse(_systemTime, out msSpan))
          {
              // The base is 08:00 on 1970-01-01. If the count is milliseconds since the Unix
              // epoch, the result is that instant on a UTC+8 wall clock.
              ServerTime = new DateTime(1970, 1, 1,8,0,0);
              UnityEngine.Debug.Log(ServerTime.Value.ToString("yyyy-MM-dd hh:mm:ss"));
              ServerTime = ServerTime.Value.AddMilliseconds(msSpan);
              UnityEngine.Debug.Log(ServerTime.Value.ToString("yyyy-MM-dd hh:mm:ss"));
          }
          else
          {
              UnityEngine.Debug.Log(value);
          }
        }
    }

    /// <summary>
    /// 切换数 大于 0开启
    /// </summary>
    private int _qhs;
    public int qhs
    {
        get { return _qhs; }
        set {
            // Negative values are stored as 0, so -3 becomes 0 and 5 stays 5. fromJson assigns
            // through this property so the clamp applies to server data too.
            if (value < 0)
            {
                _qhs = 0;
            }
            else
            {
                _qhs = value;
            }
        }
    }

    /// <summary>
    /// 购买精力总量(暂无用)
    /// </summary>
    public int jlsx;

    /// <summary>
    /// 已购买次数(暂无用)
    /// </summary>
    public string buyLimits;
    /// <summary>
    /// Write-only. The value is read as comma-separated pairs of type and count, each type numbered
    /// from 1. Example: "1,4,3,2" sets hoeCount[0]=4 and hoeCount[2]=2. A null or empty value, or
    /// one with fewer than two parts, changes nothing.
    /// </summary>
    public string treasureNum
    {

        set
        {

            if (value == null || value.Length == 0) { return; }

            string[] thisInfo = value.Split(',');

            if (thisInfo.Length < 2) { return; }

            for (int i = 0; i < thisInfo.Length; i += 2) {

                int type = 0;

                // A pair whose type is empty or non-numeric is skipped. A parsed type must still
                // be at least 1 and inside hoeCount, and the pair's second part must be present
                // and numeric.
                if (thisInfo[i].Length > 0 && int.TryParse(thisInfo[i], out type)) {


                    DiggerPanelInfo.hoeCount[type - 1] = int.Parse(thisInfo[i + 1]);
                }

            }
        
        }

    }

    /// <summary>
    /// 玩家拥有的女佣数量
    /// </summary>
    public int slaveCount;

    /// <summary>
    /// 祝福手册刷新时间
    /// </summary>
    public int sCount;

    /// <summary>
    /// 悬赏金币产量
    /// </summary>
    public int reapGoldE;

    /// <summary>
    /// 悬赏声望产量
    /// </summary>
    public int reapPresE;
    /// <summary>
    /// 小兵
    /// </summary>
    public int xb;

    /// <summary>
    /// 体力上限
    /// </summary>
    public int bbsx;
    public static int CurrServerId;
    /// <summary>
    /// 英雄属性加点
    /// </summary>
    public int pointAdd;
    /// <summary>
    /// 继续GVG
    /// </summary>
    public int vipPoint;
    /// <summary>
    /// 墨计
    /// </summary>
    public int mo;
    /// <summary>
    ///单挑的五系数量
    /// </summary>
    public int[] ftTokens
    {
        get { return _ftTokens; }
        set
        {
            // The array is stored first, then IsDuel reads it to pick the PVE button state, so the
            // assigned value must be non-null.
            _ftTokens = value;
            ToolManager.SetBtnSprite(BtnType.pve, IsDuel());
            ShowNameUI2.isUpdate = true;
        }
    }
    private int[] _ftTokens;
    /// <summary>
    /// 五系限制
    /// </summary>
    public int wjsx;

    /// <summary>
    /// Seconds until the next point comes back. Zero means no countdown is running.
    /// </summary>
    public int lasttl;///距离上次体力恢复的时间
    public int lastjl;///距离上次精力恢复的时间
    /// <summary>
    /// VIP
    /// </summary>
    public int vip;

    /// <summary>
    /// 体力增长单位时间
    /// </summary>
    public int tltime;

    /// <summary>
    /// 改名伏
    /// </summary>
    public int cgName;
    /// <summary>
    /// 系统任务
    /// </summary>
    public string[] sysRws;
    /// <summary>
    /// 连胜次数
    /// </summary>
    public int roundWin;
    /// <summary>
    /// 历史连胜
    /// </summary>
    public int winTimes;
    /// <summary>
    /// 历史最大连胜
    /// </summary>
    public int maxWinTimes;
    /// <summary>
    /// 金币累积汇率
    /// </summary>
    public int cjgHcTime;
    /// <summary>
    /// 声望累积汇率
    /// </summary>
    public int cjgBhTime;
    /// <summary>
    /// 祝福手册累积汇率
    /// </summary>
    public Dictionary<string, BookTimes> bookHcTime = new Dictionary<string, BookTimes>();
    /// <summary>
    /// This is the same dictionary as bookHcTime. The timer thread iterates it through this
    /// property while holding the lock on bookHcTime.
    /// </summary>
    public Dictionary<string, BookTimes> BookHcTime
    {
        get { return bookHcTime; }
        set { bookHcTime = value; }
    }
    /// <summary>
    /// 武将碎片
    /// </summary>
    public HeroSoulItem[] heroSoul;
    /// <summary>
    /// heroSoulList and heroSoulDic hold the same HeroSoulItem objects. The dictionary finds an
    /// item by id when merging, and the list keeps insertion order.
    /// </summary>
    public List<HeroSoulItem> heroSoulList = new List<HeroSoulItem>();
    public Dictionary<int, HeroSoulItem> heroSoulDic = new Dictionary<int, HeroSoulItem>();
    /// <summary>
    /// AddHeroSoul sets this to true whenever a soul is merged or added.
    /// </summary>
    public bool isReloadHeroSoul = true;
    /// <summary>
    /// 轮询倒计时
    /// </summary>
    private int PollingCountdown;

    /// <summary>
    /// 状态集
    /// </summary>
    public string[] vipLimit;

    /// <summary>
    /// 武将位置
    /// </summary>
    public int[] owz;

    /// <summary>
    /// 功能开启
    /// </summary>
    public int[] ogf;

    /// <summary>
    /// 建筑格子
    /// </summary>
    public string[] mapBuild;
    public List<int> jyInt;
    public List<int> xkInt;
    public List<int> jnInt;

    /// <summary>
    /// True as soon as any entry's Time is exactly 0. An empty dictionary gives false.
    /// </summary>
    public bool isBookHcEnd
    {
        get {
            int count = bookHcTime.Count;
            foreach (string id in bookHcTime.Keys)
            {
                if (bookHcTime[id].Time == 0)
                {
                    return true;
                }
            }
            return false;        
        }
    }

    /// <summary>
    /// 经验图腾
    /// </summary>
    public string jytf
    {
        get
        {
            return string.Empty;
        }
        // The getter always returns an empty string, so the value cannot be read back; it only
        // lives on as jyInt. A null value becomes "," inside GetInt and yields an empty list.
        set
        {
            jyInt = GetInt(value);
        }
    }

    /// <summary>
    /// Souls with num 0 are ignored. For a known id, the incoming num is added to the stored item
    /// (stored 3 plus incoming 2 gives 5) and the passed object is dropped. For a new id, the
    /// passed object itself goes into both collections, so later merges change that instance.
    /// </summary>
    public void AddHeroSoul(HeroSoulItem soul)
    {
        if (soul.num == 0)
        {
            return;
        }
        if (heroSoulDic.ContainsKey(soul.id))
        {
            heroSoulDic[soul.id].num += soul.num;
        }
        else
        {
            heroSoulDic.Add(soul.id, soul);
            heroSoulList.Add(soul); 
        }
        isReloadHeroSoul = true;
    }

    public bool isOpenBuild(string buileId)
    {
        return OpenBuildList.Contains(buileId);
    }
    /// <summary>
    /// Ids are stored as strings. needUpdateUI is raised only when the id was not already in the
    /// list.
    /// </summary>
    public void AddOpenBuild(string buileId)
    {
        if (!OpenBuildList.Contains(buileId))
        {
            OpenBuildList.Add(buileId);
            FunctionButtonSystem.needUpdateUI = true;
        }
    }

    /// <summary>
    /// Each int is compared and stored as its ToString form. needUpdateUI is raised after the loop
    /// even if nothing new was added.
    /// </summary>
    public void AddOpenBuilds(int[] buileIds)
    {
        for (int i = 0; i < buileIds.Length; i++)
        {
            if (!OpenBuildList.Contains(buileIds[i].ToString()))
            {
                OpenBuildList.Add(buileIds[i].ToString());
            }
        }
        FunctionButtonSystem.needUpdateUI = true;
    }
    public void AddOpenBuild(int[] ids)
    {
    
        // A null or empty array returns early, so in that case the UI flag is not raised.
        if (ids != null && ids.Length > 0)
        {
            AddOpenBuilds(ids);
        }
    }

    /// <summary>
    /// 玲球图腾
    /// </summary>
    public string wjtf
    {
        get
        {
            return string.Empty;
        }
        set
        {
            // Fills xkInt through GetInt. The getter returns an empty string.
            xkInt = GetInt(value);
        }
    }
    public string jntf
    {
        get
        {
            return string.Empty;
        }
        set
        {
            // Fills jnInt through GetInt. The getter returns an empty string.
            jnInt = GetInt(value);
        }
    }

    public bool isMaxOwz
    {
        get
        {
            // True when the number of heroes in GameData.heros with position > 0 equals the number
            // of positive entries in owz. owz must be non-null, because the List constructor
            // rejects null.
            List<HeroObject> hoy = new List<HeroObject>(GameData.heros);
            List<HeroObject> hoyTem = hoy.FindAll(x => x.position > 0);
            List<int> sss = new List<int>(owz);
            List<int> sssTmp = sss.FindAll(x => x > 0);
            return hoyTem.Count == sssTmp.Count;
        }
    }
    public void To()
    {
        // Runs only while UIState.nowBuildID is 0. It picks the largest value in mapBuild,
        // starting from 0 so non-positive entries never win. Example: {"3","7","5"} gives 7, and
        // an empty array gives 0. lastBuild is filled with the same value only if it is still 0.
        if (UIState.nowBuildID == 0)
        {
            int test = 0;
            for (int i = 0; i < mapBuild.Length; i++)
            {
                if (int.Parse(mapBuild[i]) > test)
                {
                    test = int.Parse(mapBuild[i]);
                }
            }
            UIState.nowBuildID = test;
            if (UIState.lastBuild == 0)
            {
                UIState.lastBuild = test;
            }
        }
    }

    /// <summary>
    /// 奖励系统
    /// </summary>
    public RewardSystemInfo rewardSystemInfo
    {
        get {
            return null;
        }
    }


    public static bool SeleteOnClick;

    /// <summary>
    /// Appends setId as a string only if no entry already equals it. The new array is one element
    /// longer and copies the old entries in order. Example: {"1","4"} with 6 gives {"1","4","6"},
    /// and with 4 it is unchanged. SeleteOnClick is set only when something is appended. mapBuild
    /// must be non-null.
    /// </summary>
    public void AddMapBuild(int setId)
    {
        bool flag = true;
        for (int j = 0; j < mapBuild.Length; j++)
        {
            if (mapBuild[j].Equals(setId.ToString()))
            {
                flag = false;
            }
        }
        if (flag)
        {
            SeleteOnClick = true;
            string[] okms = new string[mapBuild.Length + 1];
            for (int j = 0; j < mapBuild.Length; j++) { okms[j] = mapBuild[j]; }
            okms[okms.Length - 1] = setId.ToString();
            mapBuild = okms;
        }
    }




    public List<int> GetInt(string suzu)
    {
        List<int> hh = new List<int>();
        // The trailing comma is a sentinel so the last token is also cut off. The loop continues
        // while a comma exists past position 0. Example: "3,5,8" gives [3,5,8]. "" gives an empty
        // list. "3,,5" stops at the empty token and gives [3]. A non-numeric token throws
        // FormatException.
        suzu = suzu + ",";
        while (suzu.IndexOf(",") > 0)
        {
            string osdd = suzu.Substring(0, suzu.IndexOf(","));
            hh.Add(int.Parse(osdd));
            suzu = suzu.Substring(suzu.IndexOf(",") + 1);
        }
        return hh;
    }
    

    public void StartTiming()
    {
        // Depends on fromJson having filled sysRws, ogf and heroSoul. The hero souls are merged
        // through AddHeroSoul, so duplicate ids in heroSoul add their nums together.
        if (sysRws != null)
        {
            this.SysRws = new List<string>(sysRws);
        }
        this.AddOpenBuild(this.ogf);
        if (heroSoul != null)
        {
            for (int i = 0; i < heroSoul.Length; i++)
            {
                AddHeroSoul(heroSoul[i]);
            }
        }
        // Ticks every 1000 ms on a thread-pool thread. Each call of StartTiming creates and starts
        // a new timer and stores it in this field.
        timer = new System.Timers.Timer(1000);
        timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        timer.Start();
        // When cgName is 1, the cached GameData.roleNameData is cleared.
        if (this.cgName == 1) {
            GameData.roleNameData.Clear();
        }
    }

    #region 计时相关
    private System.Timers.Timer tiliTimer;
    private System.Timers.Timer jinliTimer;
    private System.Timers.Timer timer;
    private int gcCount;

    /// <summary>
    /// Runs the five per-second countdowns in a fixed order each tick.
    /// </summary>
    private void timer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
    {
        JinLiTiming(sender, e);
        TiLiTiming(sender, e);
        CjgBhTimeSpan(sender, e);
        CjgHcTimeSpan(sender, e);
        bookHcTimeSpan(sender, e);
    }
    #region 精力
    /// <summary>
    /// jinli is the new absolute value, not an amount to subtract. If no countdown is running and
    /// the value is below jlsx, a 10800-second (3 hour) countdown starts. Example: jlsx 100, lastjl
    /// 0, UseJinLi(90) gives jl 90 and lastjl 10800. Landing exactly on jlsx clears the countdown.
    /// </summary>
    public void UseJinLi(int jinli)
    {
        if (this.lastjl == 0 && jinli < this.jlsx)
        {
            this.lastjl = 3600 * 3;
        }
        this.jl = jinli;
        if (this.jl == this.jlsx)
        {
            this.lastjl = 0;
        }
    }
    public void JinLiTiming(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        // Below the cap, the countdown goes down one per tick. The tick after it reaches 0 adds
        // one point and restarts it at 10800, so one point comes every 10801 ticks. At or above
        // the cap nothing changes.
        if (this.jl < this.jlsx && this.lastjl > 0)
        {
            this.lastjl--;
        }
        else if (this.jl < this.jlsx) {
            this.jl++;
            this.lastjl = 3600 * 3;
        }
    }
    #endregion


    #region 体力

    public void UseTiLi(int tili)
    {
        if (this.lasttl == 0 && tili < this.tlsx)
        {
            // Same as UseJinLi, but the countdown length comes from the server value tltime
            // instead of a fixed 10800.
            this.lasttl = this.tltime;
        }
        this.tl = tili;
        if (this.tl == this.tlsx)
        {
            this.lasttl = 0;
        }
    }
    public void TiLiTiming(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        // Unlike the energy version, the else branch also resets lasttl to tltime while the cap is
        // reached, so at full stamina lasttl stays at tltime rather than 0. Example: with tltime
        // 300, one point comes every 301 ticks.
        if (this.tl < this.tlsx && this.lasttl > 0)
        {
            this.lasttl--;
        }
        else
        {
            if (this.tl < this.tlsx)
            {
                this.tl++;
            }
            this.lasttl = this.tltime;
        }
    }
    #endregion

    #region 金币声望汇率
    public void SetCjgBhTime(int time)
    {
        cjgBhTime = time;
    }
    /// <summary>
    /// Goes down once per tick and stops at 0. A negative value set through SetCjgBhTime is left as
    /// it is.
    /// </summary>
    public void CjgBhTimeSpan(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        if (cjgBhTime > 0)
        {
            cjgBhTime--;
        }
    }
    public void SetCjgHcTime(int time)
    {
        cjgHcTime = time;
    }
    public void CjgHcTimeSpan(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        // Same rule as CjgBhTimeSpan, applied to cjgHcTime.
        if (cjgHcTime > 0)
        {
            cjgHcTime--;
        }
    }
    public void bookHcTimeSpan(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        // Locked because this runs on the timer thread while AddBookHcTime and RemoveBookHcTime
        // may change the dictionary from elsewhere. Changing Time on a BookTimes value does not
        // modify the dictionary, so the foreach over Keys stays valid.
        lock (bookHcTime)
        {
            int count = BookHcTime.Count;
            foreach (string id in BookHcTime.Keys)
            {
                if (BookHcTime[id].Time > 0)
                {
                    BookHcTime[id].Time--;
                }
            }        
        }
    }

    public void AddBookHcTime(string id, int time)
    {
        lock (bookHcTime)
        {
            // For an existing id, Time is overwritten, not added to. A new id gets a BookTimes
            // whose BaseId repeats the key.
            if (bookHcTime.ContainsKey(id))
            {
                bookHcTime[id].Time = time;
            }
            else
            {
                bookHcTime.Add(id, new BookTimes
                {
                    BaseId =id,
                    Time= time,
                });
            }   
        }
    }

    public void RemoveBookHcTime(string id)
    {
        lock (bookHcTime)
        {
            // Removing an id that is not present does nothing.
            bookHcTime.Remove(id);
        }
    }
    #endregion

    #region 轮询
    /// <summary>
    /// 轮询倒计时
    /// </summary>
    public void PollingCountdownSpan(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {
        // Each call adds one until the counter exceeds 120. Starting from 0, the 122nd call sees
        // 121, calls MsgRoot.root.Polling and resets to 0, so polling happens once every 122
        // calls.
        if (PollingCountdown > 120)
        {
            PollingCountdown = 0;
            MsgRoot.root.Polling();
        }
        else
        {
            PollingCountdown++;
        }
    }
    #endregion

    #region 建筑物上次工作时间
    public void SetBuildsTime(Object sender, System.Timers.ElapsedEventArgs eventArgs)
    {

        // Each call takes 1000 off every building's reapCdEnd and cdEnd and clamps them at 0.
        // Example: 2500 goes to 1500, then 500, then 0 instead of -500. Null entries are skipped.
        if (GameData.MyBuilds!=null)
        {
            foreach (KeyValuePair<BuildingType, BuildLocaData> buid in GameData.MyBuilds)
            {
                if (buid.Value != null)
                {
                    if (buid.Value.reapCdEnd > 0)
                    {
                        buid.Value.reapCdEnd = buid.Value.reapCdEnd - 1000;
                    }
                    if (buid.Value.reapCdEnd < 0)
                    {
                        buid.Value.reapCdEnd = 0;
                    }
                    if (buid.Value.cdEnd > 0)
                    {
                        buid.Value.cdEnd = buid.Value.cdEnd - 1000;
                    }
                    if (buid.Value.cdEnd < 0)
                    {
                        buid.Value.cdEnd = 0;
                    }
                }
            }
        }
    }
    #endregion
    #endregion

    //------------------------------LvyMap------------------
    #region 开启野外地图

    /// <summary>
    /// 世界地图使用的 point key 值
    /// </summary>
    public int worldPointIndex
    {
        get
        {
            // loc is "point,screen", by default "0,0". Example: "12,3" gives 12. A null or empty
            // loc gives 0.
            if (loc == null || loc.Length == 0) return 0;
            string[] locs = loc.Split(',');
            return int.Parse(locs[0]);
        }
    }


    /// <summary>
    /// 世界地图使用的 map key 值
    /// </summary>
    public int worldScreenIndex
    {
        get
        {
            if (loc == null || loc.Length == 0) return 0;
            string[] locs = loc.Split(',');
            // Reads the second part, so "12,3" gives 3. loc must contain a comma, or locs[1] is
            // out of range.
            return int.Parse(locs[1]);
        }
    }

    public bool IsDuel()
    {

        // True if any token is positive. An empty array gives false, and ftTokens must be
        // non-null.
        for (int i = 0; i < ftTokens.Length; i++)
        {
            if (ftTokens[i] > 0)
            {
                return true;
            }
        }
        return false;
    }

    #endregion
    #region BEAN
    /// <summary>
    /// Most fields are read directly, but some go through properties whose setters carry side
    /// effects. ftTokens also touches the UI, and loc overwrites its "0,0" default.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("aid", out this.aid);
        json.getValue("sid", out this.sid);
        json.getValue("name", out this.name);
        json.getValue("tl", out this.tl);
        json.getValue("jl", out this.jl);
        json.getValue("mo", out this.mo);
        json.getValue("tlsx", out this.tlsx);
        json.getValue("jlsx", out this.jlsx);
        json.getValue("xw", out this.xw);
        json.getValue("lv", out this.lv);
        json.getValue("gd", out this.gd);
        json.getValue("yb", out this.yb);
        json.getValue("pointAdd", out this.pointAdd);
        json.getValue("vipPoint", out this.vipPoint);
        json.getValue("exp", out this.exp);
        json.getValue("fexp", out this.fexp);
        json.getValue("xb",out this.xb);
        this.owz = ToolManager.GetIntArray(json, "owz");
        // C# cannot pass a property as an out argument, so qhs, the *tf strings and treasureNum
        // are read into locals first and then assigned through their setters.
        int temp=0;
        json.getValue("qhs", out temp);
        this.qhs = temp;
        this.mapBuild = ToolManager.GetStringArray(json, "mapBuild");
        string tmp;
        json.getValue("jytf", out tmp);
        this.jytf = tmp;
        json.getValue("wjtf", out tmp);
        this.wjtf = tmp;
        json.getValue("jntf", out tmp);
        this.jntf = tmp;
        json.getValue("reapGoldE", out this.reapGoldE);
        json.getValue("reapPresE", out this.reapPresE);
        json.getValue("buyLimits", out this.buyLimits);
        json.getValue("slaveCount", out this.slaveCount);
        json.getValue("bbsx", out this.bbsx);
        json.getValue("wjsx", out this.wjsx);
        json.getValue("resName", out this.resName);
        json.getValue("lasttl", out this.lasttl);
        json.getValue("tltime",out this.tltime);
        json.getValue("lastjl", out this.lastjl);
        this.ogf = ToolManager.GetIntArray(json, "ogf");
        json.getValue("vip", out this.vip);
        this.sysRws = ToolManager.GetStringArray(json, "sysRws");
        this.vipLimit = ToolManager.GetStringArray(json, "vipLimit");
        this.ftTokens = ToolManager.GetIntArray(json, "ftTokens");
        this.heroSoul = HeroSoulItem.GetArray(json, "heroSoul");
        json.getValue("loc", out this.loc);
        // This local shares the property's name, so this.treasureNum is needed to reach the
        // setter.
        string treasureNum;
        json.getValue("treasureNum", out treasureNum);
        this.treasureNum = treasureNum;
        return true;
    }
    #endregion
}
