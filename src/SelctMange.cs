using UnityEngine;

//选择你训练英雄的管理类
public class SelctMange : MonoBehaviour
{
	public SelectRols[] roles;
	public SeatObject[] seats;
	public GameObject mianZhan;
	//选择训练的英雄
	public SelectRols hero;
	//发送修行要求－－防止重连
	public bool isSend;

	public static SelctMange mange;

	public XiuLianMainUI mainUI;
	// Use this for initialization
	void Start ()
	{
		mange = this;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//打开可选的英雄--点击坐位显示英雄信息
	public void OnClick (SeatObject seat)
	{
		// A seat with a hero hides all roles; an empty seat shows a toast.
		if (seat.hero != null) {
			for (int i = 0; i < roles.Length; i++) {
				roles [i].SetNoShow ();
			}
		} else {
			mainUI.VisibleToast ();
			//点击坐位 选择英雄
			
		}
	}
}
