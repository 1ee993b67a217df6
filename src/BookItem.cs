/*
 * Holds one book record read from JSON and turns its pieces string into a piece-id to count table;
 * fromJson only copies fields, so SetData must run afterwards to fill goods.
 */
using System;
using System.Collections.Generic;

public class BookItem : EEJsonObjectInterface
{
	public string bookId;
	public int				state;
	public int	second;
	public string		pieces;
    public string grabPieces;
    public Dictionary<string,int> goods = new Dictionary<string,int>();
    public void SetData()
    {
        goods.Clear();
        if (pieces.Length == 0)
        {
            return;
        }
        // pieces alternates id and count, so the loop consumes two entries per pass: "a,2,b,5"
        // gives {a:2, b:5}; ids must be distinct because Dictionary.Add throws on a repeated key.
        string[] arr = pieces.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            goods.Add(arr[i],  int.Parse(arr[++i]));
        }
    }
    #region EEJsonObjectInterface 成员
    public bool fromJson(EEJson json)
    {
        json.getValue("bookId", out bookId);
        json.getValue("state", out state);
        json.getValue("second", out second);
        json.getValue("pieces", out pieces);
        json.getValue("grabPieces", out grabPieces);
        return true;
    }

    public static BookItem[] GetArray(EEJson json, string key)
    {
        EEJson js = null;
        json.getValue(key, out js);
        return GetArray(js);
    }

    public static BookItem[] GetArray(EEJson json)
    {
        // Returns null rather than an empty array when the key held no array.
        if (json == null)
        {
            return null;
        }
        BookItem[] params1 = new BookItem[json.Count()];
        for (int i = 0; i < params1.Length; ++i)
        {
            params1[i] = new BookItem();
            params1[i].fromJson(json.getAt(i));
        }
        return params1;
    }
    #endregion
}
