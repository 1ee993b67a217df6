/*
 * Server-response handlers: each class takes a parsed EEJson reply and, in SetData, writes its
 * fields into the shared GameData store and triggers UI. That store includes role gold and points,
 * book timers on GameData.role, the bag list BBGoods and the fragment list CPGoods. Most handlers
 * act only when IsResultTrue() passes; CJGGetGoodsPartInfo and CJGQingDuoInfo read the reply
 * without that check. Fragment handlers match CPGoods entries by id, baseId or effect, so they
 * must agree on those keys. CJGQingDuoInfo keeps the whole reply in GameData.warJson and switches
 * to the battle map; warStart reads its portraits from that field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Applies a box-opening reply: destroys the caller's display object, updates hero souls, adds the
/// box contents, shows some of them, and adds a separate returned item to the bag.
/// </summary>
public class BackcopyBoxInfo : DataBase
{
    /// <summary>
    /// Object supplied by the caller and destroyed once the reply succeeds; null is allowed and
    /// skipped.
    /// </summary>
    GameObject mShowObj;
    public BackcopyBoxInfo(EEJson data, GameObject showObj)
        : base(data)
    {
        mShowObj = showObj;
    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            if (mShowObj != null)
            {
                GameObject.Destroy(mShowObj);
            }

            GameData.SetHeroSoul(Json);
            EEJson box = null;
            if (Json.getValue("box", out box))
            {
                if (box != null)
                {
                    BoxCO one = new BoxCO();
                    if (one.fromJson(box))
                    {
                        // The contents that are added and shown come from the object
                        // GetActualBoxCO returns, not from the parsed wrapper.
                        BoxCO one2 = one.GetActualBoxCO();
                        BoxCO.AddBoxCOContent(one2);
                        bool isShow = false;
                        // type picks which array is displayed: 1 goods, 2 heroes, 4 hero-soul
                        // items; any other type still adds contents but displays nothing.
                        if (one2.type == 1)
                        {
                            // For goods every entry is shown, so a box with three goods calls
                            // showHeroResult three times; isShow is set but not checked in this
                            // branch.
                            for (int i = 0; i < one2.goods.Length; i++)
                            {
                                Goods item = one2.goods[i];
                                HeroWantedSystem.getInstance().showHeroResult(item);
                                isShow = true;
                            }
                        }
                        else if (one2.type == 2)
                        {
                            for (int i = 0; i < one2.heros.Length; i++)
                            {
                                HeroObject item = one2.heros[i];
                                // For heroes and soul items the isShow flag limits display to the
                                // first entry, e.g. a box of three heroes shows only heros[0].
                                if (!isShow)
                                {
                                    HeroWantedSystem.getInstance().showHeroResult(item);
                                    isShow = true;
                                }
                            }

                        }
                        else if (one2.type == 4)
                        {
                            for (int i = 0; i < one2.heroSoulItem.Length; i++)
                            {
                                HeroSoulItem item = one2.heroSoulItem[i];
                                if (!isShow)
                                {
                                    HeroWantedSystem.getInstance().showHeroResult(item);
                                    isShow = true;
                                }
                            }
                        }
                    }
                }
            }

            EEJson item1 = null;
            // The 'item' key is handled apart from the box: if it parses, it is dated with GetDate
            // and appended to the bag.
            if (Json.getValue("item", out item1))
            {
                Goods item = new Goods();
                if (item.fromJson(item1))
                {
                    item.GetDate();
                    GameData.BBGoods.Add(item);
                }
            }
        }
    }
}

/// <summary>
/// Applies a start reply: overwrites gold and point balances, updates or removes one bag item, and
/// sets the role's end time.
/// </summary>
public class CJGBhStartInfo : DataBase
{
    public CJGBhStartInfo(EEJson data)
        : base(data)
    {
    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            int res;
            // Balances are replaced with the server's values rather than adjusted by a difference.
            Json.getValue("gold", out res);
            GameData.role.gd = res;
            int res1;
            Json.getValue("point", out res1);
            GameData.role.yb = res1;
            EEJson good = null;
            if (Json.getValue("item", out good))
            {
                Goods item = new Goods();
                if (item.fromJson(good))
                {
                    Goods g = null;
                    // The scan does not stop at a match, so with duplicate ids the last matching
                    // bag entry is the one changed.
                    foreach (Goods e in GameData.BBGoods)
                    {
                        if (e.id.Equals(item.id))
                        {
                            g = e;
                        }
                    }
                    if (g != null)
                    {
                        // A returned count of 0 removes the bag entry; any other count replaces
                        // it, e.g. a bag count of 5 with a reply of 4 becomes 4.
                        if (item.num == 0)
                        {
                            GameData.BBGoods.Remove(g);
                        }
                        else
                        {
                            g.num = item.num;
                        }
                    }
                }
            }

            int startTime;
            Json.getValue("proEnd", out startTime);
            GameData.role.SetCjgBhTime(startTime);
            // Raises MainUI's updateData flag only after every role field above is written.
            MainUI.updateData = true;
        }
    }
}

/// <summary>
/// Synchronises book fragments from a 'books' list: for each book it refreshes the book timer and
/// makes CPGoods hold one entry per book and fragment with the server's count.
/// </summary>
public class CJGGetGoodsPartInfo : DataBase
{
    public CJGGetGoodsPartInfo(EEJson data)
        : base(data)
    {

    }

    public override void SetData()
    {
        EEJson books = null;
        if (Json.getValue("books", out books))
        {
            // The array is sized to the list; an empty list skips all per-book work but still
            // updates the end time below.
            BookItem[] book = new BookItem[books.Count()];
            if (books.Count() > 0)
            {
                for (int i = 0; i < books.Count(); i++)
                {
                    book[i] = new BookItem();
                    book[i].fromJson(books.getAt(i));
                }


                for (int i = 0; i < book.Length; i++)
                {
                    book[i].SetData();
                    // Each book's own state decides whether its timer is added or removed.
                    if (book[i].state == 1)
                    {
                        GameData.role.AddBookHcTime(book[i].bookId, book[i].second);
                    }
                    else if (GameData.role.bookHcTime.ContainsKey(book[i].bookId))
                    {
                        GameData.role.bookHcTime.Remove(book[i].bookId);
                    }
                    foreach (KeyValuePair<string, int> item in book[i].goods)
                    {
                        // Fragments are matched by effect equal to bookId and baseId equal to the
                        // goods key, so the same fragment under two books stays as two entries.
                        List<Goods> curGoods = GameData.CPGoods.FindAll(x => x.effect.Equals(book[i].bookId) && x.baseId.Equals(item.Key));
                        // A positive count keeps the first match with the new count and deletes
                        // the rest, e.g. matches a(2) and b(1) with value 5 leave a(5).
                        if (item.Value > 0)
                        {
                            if (curGoods.Count > 0)
                            {
                                curGoods[0].num = item.Value;
                                if (curGoods.Count > 1)
                                {
                                    for (int j = 1; j < curGoods.Count; j++)
                                    {
                                        GameData.CPGoods.Remove(curGoods[j]);
                                    }
                                }
                            }
                            else
                            {
                                // With no match, a new entry is built from
                                // allGoods[item.Key].Copy() and given the server's count.
                                Goods k = GameData.allGoods[item.Key].Copy();
                                k.num = item.Value;
                                GameData.CPGoods.Add(k);
                            }
                        }
                        else
                        {
                            // A count of zero or less removes every match for that book and
                            // fragment.
                            if (curGoods.Count > 0)
                            {
                                for (int j = 0; j < curGoods.Count; j++)
                                {
                                    GameData.CPGoods.Remove(curGoods[j]);
                                }
                            }
                        }
                    }
                }
            }

            // The end time is set even for an empty list, but it sits inside the 'books' check, so
            // a reply without that key changes nothing.
            GameData.role.SetCjgBhTime(Json.getInt("proEnd"));
        }
    }
}

/// <summary>
/// Applies a finished book: the 'book' goods goes into the bag, its timer is removed, it is shown,
/// and the fragments listed in 'delItem' are taken from CPGoods.
/// </summary>
public class CJGGetHcGoodsInfo : DataBase
{
    public CJGGetHcGoodsInfo(EEJson data)
        : base(data)
    {

    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            EEJson book = null;
            Json.getValue("book", out book);
            Goods g = new Goods();
            if (g.fromJson(book))
            {
                g.GetDate();
                // The timer is removed using the produced book's baseId as the key.
                GameData.role.RemoveBookHcTime(g.baseId);
                GameData.BBGoods.Add(g);
                HeroWantedSystem.getInstance().showHeroResult(g);
                EEJson delItem = null;
                Json.getValue("delItem", out delItem);
                // Fragment removal, the second GetDate and the InterimHandler call all sit in this
                // branch, so an empty delItem list skips them.
                if (delItem.Count() > 0)
                {
                    Goods[] s = new Goods[delItem.Count()];
                    for (int i = 0; i < s.Length; i++)
                    {
                        s[i] = new Goods();
                        s[i].fromJson(delItem.getAt(i));
                    }
                    foreach (Goods item in s)
                    {
                        Goods good = null;
                        foreach(Goods good2 in GameData.CPGoods)
                        {
                            if(item.id.Equals(good2.id))
                            {
                                good = good2;
                            }
                        }
                        // Each listed fragment lowers its matched entry by one, not by its own
                        // count: num 3 becomes 2, num 1 is removed; with duplicate ids the last
                        // match is used.
                        if(good != null)
                        {
                            if(good.num > 1)
                            {
                                good.num -= 1;
                            }
                            else
                            {
                                GameData.CPGoods.Remove(good);
                            }
                        }
                    }
                    g.GetDate();

                    // InterimHandler, when set, is invoked with a null sender and null args after
                    // the fragments are updated.
                    if (GameData.InterimHandler != null)
                    {
                        GameData.InterimHandler.Invoke(null, null);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Handles the rival list for a goods item: closes the loading indicator, then hands the 'grabs'
/// roles and the goods to PartRivalManager.
/// </summary>
public class CJGLoadAllRolesInfo : DataBase
{
    /// <summary>
    /// Goods passed to CreatePartRival together with the rival list.
    /// </summary>
    public Goods goods;
    public CJGLoadAllRolesInfo(EEJson data, Goods goods)
        : base(data)
    {
        this.goods = goods;
    }

    public override void SetData()
    {
        // The indicator closes before the result check, so it is dismissed on failure as well.
        WaitingLoad.closeShow();
        if (IsResultTrue())
        {
            EEJson grabs = null;
            Json.getValue("grabs", out grabs);
            RolesItem[] r = RolesItem.GetArray(grabs);
            // rivalRoles is replaced only when at least one rival came back; an empty list logs a
            // message and leaves the previous list in place.
            if (r.Length > 0)
            {
                PartRivalManager.rivalRoles = new List<RolesItem>(r);
                PartRivalManager.CreatePartRival(goods);
            }
            else
            {
                Debug.Log("没有刷到对手！");
            }
        }
        else
        {
            Debug.LogError("Load Roles error");
        }
    }
}

/// <summary>
/// Applies a battle reply: stores it, clears the timer, spends energy and updates exp. Then rs 1
/// builds plunder result data and enters the battle map, and rs -3 shows a message and drops
/// fragments.
/// </summary>
public class CJGQingDuoInfo : DataBase
{
    public CJGQingDuoInfo(EEJson data)
        : base(data)
    {
    }

    public override void SetData()
    {
        GameData.warJson = Json;
        // The timer is cleared before rs is checked, so it resets whatever the outcome.
        GameData.role.SetCjgBhTime(0);

        int energy;
        if (Json.getValue("energy", out energy))
        {
            GameData.role.UseJinLi(energy);
        }

        // expGain stays 0 unless exp is present and no upgrade block parses; e.g. role exp 120 and
        // reply exp 150 give expGain 30. A parsed upgrade leaves role.exp untouched here.
        int expGain = 0;
        int exp;
        EEJson upgradeJson = null;
        RoleUpgradeVO upgrade = new RoleUpgradeVO();
        if (Json.getValue("exp", out exp))
        {
            if (!Json.getValue("upgrade", out upgradeJson) || !upgrade.fromJson(upgradeJson))
            {
                expGain = exp - GameData.role.exp;
                GameData.role.exp = exp;
            }
        }

        int rs;
        Json.getValue("rs", out rs);
        if (rs == 1)
        {
            BattleResultPlunderData jresolt = new BattleResultPlunderData();
            jresolt.type = BattleType._Battle_Plunder_;
            jresolt.sex = GameData.role.xb;
            jresolt.exp = expGain;
            jresolt.goods = null;
            jresolt.score = Json.getInt("score");
            jresolt.mSendJson = SendJson;
            // sResultData holds this same object, so rs and goods set below still reach it.
            BattleManager.sResultData = jresolt;
            int result;
            Json.getValue("result", out result);
            // result 1 maps to rs 1; any other value maps to 0.
            jresolt.rs = (result == 1) ? 1 : 0;
            if (result == 1)
            {
                EEJson book_json = null;
                if (Json.getValue("bookPiece", out book_json))
                {
                    Goods bookPiece = new Goods();
                    bookPiece.fromJson(book_json);
                    if (bookPiece != null)
                    {
                        bookPiece.GetDate();
                        // effect is copied from the catalogue entry so the piece can be matched by
                        // book elsewhere in CPGoods.
                        bookPiece.effect = GameData.allGoods[bookPiece.baseId].effect;
                        Goods existGoods = null;
                        // Existing pieces are matched by baseId only; the last match gets the new
                        // count, which replaces the old one rather than adding to it.
                        foreach (Goods item in GameData.CPGoods)
                        {
                            if (item.baseId.Equals(bookPiece.baseId))
                            {
                                existGoods = item;
                            }
                        }
                        if (existGoods == null)
                        {
                            GameData.CPGoods.Add(bookPiece);
                        }
                        else
                        {
                            existGoods.num = bookPiece.num;
                        }

                        // jresolt.goods stays null unless a bookPiece key was present.
                        jresolt.goods = bookPiece;
                    }
                }
            }

            ShowNameUI2.isUpdate = true;
            // The current scene name is stored in warToScene before the switch to the scene's
            // battle map.
            GameData.warToScene = SceneManager.curScene.sceneName;
            UIState.opUI = 7;

            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
        }
        else if (rs == -3)
        {
            // rs -3 shows message 180204 and removes every CPGoods entry whose effect equals
            // pieceId.
            GameData.ShowMsgPanel(GameData.MsgData["180204"], string.Empty);
            string pieceId;
            if (Json.getValue("pieceId", out pieceId))
            {
                GameData.CPGoods.RemoveAll(x => x.effect.Equals(pieceId));
            }
        }
        else if (rs == 0)
        {
            // rs 0 only logs; other rs values do nothing beyond the common updates above.
            Debug.Log("抢夺返回0");
        }
    }
}
