using UnityEngine;
/// <summary>
/// 物品的闪烁
/// </summary>
public class ShanSuo :AnimctionObject{
    
}
