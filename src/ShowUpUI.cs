using UnityEngine;

/// <summary>
/// Also runs in the editor.
/// </summary>
[ExecuteInEditMode]
//展示模块管理类
public class ShowUpUI : MonoBehaviour
{

	public enum SHOW
	{
		Wrold,
		Function,
		Vip,
		Figure,
		Mail,
		Chat,
	}
	//当前展示
	public SHOW show;
	//以前展示
	SHOW befor;

	//vip系统
	public GameObject Vip;
	//地图选择
	public GameObject figure;
	//功能树
	public GameObject function;

	//邮箱
	public GameObject mail;
	//聊天
	public GameObject chat;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Acts only when the value changes: it hides every panel, then shows the chosen one. Wrold
		// shows none.
		if (befor != show) {
			befor = show;
			//场景关闭－初始化
			Vip.SetActive (false);
			figure.SetActive (false);
			function.SetActive (false);
			mail.SetActive (false);
			chat.SetActive (false);
			//新的场景展示
			switch (show) {
			case SHOW.Figure:
				figure.SetActive (true);
				break;
			case SHOW.Function:
				
				function.SetActive (true);
				
				break;
			case SHOW.Vip:
				Vip.SetActive (true);
				break;

			case SHOW.Mail:
				mail.SetActive (true);
				break;

			case SHOW.Chat:
				chat.SetActive (true);
				break;
			default:
				break;
			}
			
		}
	}
}
