/*
 * List row for one recharge tier. Show fills the price, points and bonus labels. Pay records the
 * tier and its channels in MsgRoot, then asks MsgRoot.root to create the order.
 */
using UnityEngine;

public class PayItem : MonoBehaviour {
	
	public UILabel2[] labTxt;
	
	public PayInfo info;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show(PayInfo info)
	{
		this.info = info;
		// A null info leaves the row's active state and labels unchanged.
		if (info != null)
		{
			gameObject.SetActive(true);
			gameObject.name = ToolManager.NumToString(info.rmb, 5);
			
			labTxt[ 0 ].text = info.rmb.ToString();
			labTxt[ 1 ].text = info.point.ToString();
			labTxt[ 2 ].text = info.present.ToString();
		}
	}
	
	public void Pay()
	{
        MsgRoot.currPayInfo = info;
        
        MsgRoot.payTypes.Clear();
        
        // Example: payChannel "1,3" yields two payType values; an empty or non-numeric entry makes
        // int.Parse throw before any order is sent.
        string[] s= info.payChannel.Split(new char[]{','});
        for (int i = 0; i < s.Length; i++) {
            MsgRoot.payTypes.Add((payType)int.Parse(s[i]));
        }
        
        int channel = SDKInterface.getInstance().getChannel();
        
        MsgRoot.root.Pay(info.point,channel);
	}
}
