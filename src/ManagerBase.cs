using UnityEngine;

/// <summary>
/// 界面基类,新加界面要继承的一个类
/// </summary>
public class ManagerBase : MonoBehaviour {
	// Use this for initialization
	void OnEnable () {
	
	}

	public virtual void ClickItem(object obj)
	{
		
	}
	/// <summary>
	/// 更新普通数据
	/// </summary>
	public virtual void UpDataPanel()
	{
		// The base refresh reloads every registered message panel; overrides that skip base skip
		// it.
		for(int i = 0; i < MsgPanelBase.msgList.Count;i++)
		{
			MsgPanelBase.msgList[i].ReloadPanel();
		}
	}
	/// <summary>
	/// 更新消息数据
	/// </summary>
	/// <param name="data">Data.</param>
	public virtual void UpDataPanel(DataBase data)
	{
		
	}	
	/// <summary>
	/// 界面关闭时要销毁的内容
	/// </summary>
	public virtual void clearRes()
	{
		
	}

}
