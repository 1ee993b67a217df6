/*
 * On Start, asks for the claim state of gift types 3, 5, 6 and 8 by sending command 900003 through
 * a GiftTypeInfo. The static giftTypes map, keyed by reward id, is read and updated by
 * LimitGiftManager and LimitGiftItem.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 初始化礼包
/// </summary>
public class InitGift : MonoBehaviour
{
	public static InitGift initGift;

	public static Dictionary<string, int> giftTypes = new Dictionary<string, int>();

	void Start ()
	{
		GetGiftType ();
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// 获取每个礼包是否已经领取
	/// </summary>
	public void GetGiftType ()
	{
		EEJson j = EEJsonCreator.createJson ();
		j.setValue ("c", 900003);
		j.setValue ("types", "3,5,6,8");//传入3,5,6,8 4种类型的礼物
		LoadDataBase.loadDataBase.SendData (new GiftTypeInfo (j));
	}

	public static void Show ()
	{
	}

	public void Close ()
	{
		initGift = null;
		WaitingLoad.closeShow ();
		Destroy (this.gameObject);
	}
}
