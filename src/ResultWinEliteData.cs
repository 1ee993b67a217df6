/*
 * Plain fields for an elite win screen: rewards and an item's prices.
 */
using UnityEngine;

public class ResultWinEliteData {
    public int money;
    public int exp;

    public string itemName;
    public int itemBefoeCost;
    public int itemNowCost;
    public string itemIconName;
        
}
