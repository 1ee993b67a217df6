/*
 * Keeps the client's mail list as a singleton and drives the mail window. Server replies arrive
 * through the onMessage_ handlers, which parse them with the MessageForReceive_ classes, merge the
 * results into mMailData and update mUI when the window exists. onOpen loads the window prefab
 * through ResManager with createUI as the callback. createUI fills the window from mMailData and
 * the friend list, so mail that arrives while the window is closed appears on the next open.
 * onClose destroys the window and restores the camera position that createUI saved. Mail and
 * friend selection indices are tracked here and forwarded to MailUI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MailSystem : UIInterface
{
	/// <summary>
	/// Null while the window is not loaded; UI calls in this class check it before use.
	/// </summary>
	private MailUI mUI;
	
	private int mCurSelectedEmail;

	private int mCurSelectedFriend;

    private List<MailData> mMailData = new List<MailData>();

	/// <summary>
	/// Set by new unread mail and by chat mail, and cleared on open and close; hasNewMail returns
	/// it.
	/// </summary>
	private bool mHasMail;
	
	private static MailSystem mInstance;
	
	/// <summary>
	/// Saved in createUI before the camera is moved away, and restored in onClose.
	/// </summary>
	private Vector3 camPos = new Vector3();

    public Transform mMailNode;
	
    public static MailSystem getInstance()
	{
		if (mInstance == null)
		{
			mInstance = new MailSystem();
		}
		
		return mInstance;
	}
	
	
	/// <summary>
	/// Empties only the list; mHasMail, the selection indices and the window keep their state.
	/// </summary>
	public void clear()
	{
		mMailData.Clear();
	}
	
	//返回是否有未读取的邮件
	public bool hasNewMail()
	{
		return mHasMail;
	}

    //获取到一封新的邮件
    public void onNewMail(MailData data)
    {
        // onNewMail does not check for duplicates; onMessage_QueryMail filters by id before
        // calling it.
        if (data != null)
        {
            if (data.state == (int)MailStates.UNREAD)
			{
				mHasMail = true;
				
				MainUI.needUpdateUI = true;
			}
			
            mMailData.Add(data);
            if (mUI)
            {
                mUI.addMail(data, true);
            }
        }
    }
	
	//获取到一封新的聊天邮件
	public void onChatMail(MailData data)
	{
		if (data != null)
		{
			// A chat mail whose id is in mLastDeleteData is dropped. The list is cleared in both
			// paths, so it applies only to the next chat mail that arrives.
			foreach (string id in mLastDeleteData)
			{
				if (id.Equals(data.id))
				{
					mLastDeleteData.Clear();
					return;
				}
			}
			mLastDeleteData.Clear();
			foreach (MailData a in mMailData)
			{
				if (a.id.Equals(data.id))
				{
					return;
				}
				// A stored mail whose id or publicId equals the incoming id also blocks it. For
				// example, a stored entry with publicId "p1" rejects a chat mail with id "p1".
				if (a.publicId != null && a.publicId.Equals(data.id))
				{
					return;
				}
			}
			
            mMailData.Add(data);
            if (mUI)
            {
                mUI.addMail(data, true);
            }
			// Chat mail raises the unread flag whatever its state.
			mHasMail = true;
			MainUI.needUpdateUI = true;
		}
	}

	//获取到一件新装备
	private void onNewGoods(Goods data)
	{
		GameData.BBGoods.Add(data);
    }

    //查询邮件
	public void queryMails( )
	{
		MessageForSend_QueryMail send = new MessageForSend_QueryMail();
		// Type 3 makes the request omit the type key.
		send.type = 3;
		send.Send(null, "onMessage_QueryMail");
	}

    //打开邮件桌面
    public override bool onOpen()
    {
		// The unread flag is cleared even when the window is already open; the prefab is requested
		// only on the first open while mUI is null.
		mHasMail = false;
		
		MainUI.needUpdateUI = true;
        if (!getIsOpen())
        {
			mIsOpen = true;
            if (mUI == null)
            {
                ResManager.createRes("WXQY/assets/ui/mail.ui", "uiRoot", "GUI/mail/prefab/uiRoot",
                    createUI);
            }
        }
        return base.onOpen();
    }

    //加载界面
    private void createUI(UnityEngine.Object resObj, params object[] parm)
    {
        // If the window was closed before the resource arrived, getIsOpen is false and nothing is
        // instantiated.
        if (resObj != null && getIsOpen())
        {
            GameObject goUI = UnityEngine.Object.Instantiate(resObj) as GameObject;
            goUI.transform.parent = GameData.IdtParent.transform;
            goUI.transform.localPosition = Vector3.zero;
            goUI.transform.localScale = Vector3.one;
            mUI = goUI.GetComponent<MailUI>();
            if (mUI)
            {
				GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mainCamera)
				{
					camPos = mainCamera.transform.localPosition;
					// The main camera is parked far away while the mail window is up; camPos keeps
					// the position for onClose.
					mainCamera.transform.localPosition = new Vector3(10000, 10000, 10000);
				}
                foreach (MailData data in mMailData)
                {
                    mUI.addMail(data, true);
                }
                foreach (RolesItem data in FriendManager.roleList)
                {
                    // Only roles whose relType equals TYPE_FRIENT are listed as recipients.
                    if (data.relType == (int)RelationSystem.TYPE_FRIENT)
                    {
                        mUI.addFriend(data, true);
                    }
                }
				
				// Applies the name and title stored by openForSend, triggers the send button, then
				// clears the flag so later opens behave normally.
				if (isOpenForSend)
				{
					mUI.mInputPlayerName.text = mSendName;
					mUI.mInputMailTitle.text = mSendMainTitle;
					
					mUI.mSendBt.OnMouseDown();
					isOpenForSend = false;
				}
				
                MsgRoot.isTips = false;
            }
        }
    }
	
	
	private bool isOpenForSend;
	private string mSendName;
	private string mSendMainTitle;
	/// <summary>
	/// Only stores the values and opens the window; they are applied in createUI once the window is
	/// built.
	/// </summary>
	public void openForSend(string name, string mainTitle)
	{
		NavPanelBase.NavLevel [0] = 1;
		isOpenForSend = true;
		
		mSendName = name;
		mSendMainTitle = mainTitle;
		
		open();
	}

    //关闭邮件桌面
    public override void onClose(bool isRelease)
    {
		mHasMail = false;
		
		MainUI.needUpdateUI = true;
        // The camera is restored only when a window existed, because only createUI moves it.
        if (mUI)
        {
            GameObject.Destroy(mUI.gameObject);
            DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/mail.ui");
            MsgRoot.isTips = true;
            mUI = null;
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			if (mainCamera)
			{
				mainCamera.transform.localPosition = camPos;
			}
        }
    }

    //删除邮件
    public void deleteEmail(string id)
    {
        // Removes only the first entry with a matching id; the window is not updated here.
        int count = mMailData.Count;
        for (int i = 0; i < count; i++)
        {
            if (mMailData[i].id.Equals(id))
            {
                mMailData.RemoveAt(i);
                break;
            }
        }
    }

    //选择邮件
    public void onSelectMail(int index)
    {
        // The previous index is released before the new one is selected; mCurSelectedEmail starts
        // at 0.
        releaseSelectMail(mCurSelectedEmail);
        mCurSelectedEmail = index;
        SelectMail(mCurSelectedEmail);
    }

    //选中邮件
    public void SelectMail(int index)
    {
        if (mUI)
        {
            mUI.SelectMail(index);
        }
    }

    //释放邮件
    public void releaseSelectMail(int index)
    {
        if (mUI)
        {
            mUI.releaseSelectMail(index);
        }
    }

	/// <summary>
	/// Holds ids that onChatMail refuses once; it is emptied on every chat mail.
	/// </summary>
	public List<string> mLastDeleteData = new List<string>();
    //请求发件
    public void onMessage_SendMail(EEJson json)
    {
        MessageForReceive_SendMail receive = new MessageForReceive_SendMail();
        if (receive.Receive(json))
        {
            if (mUI)
            {
                mUI.onSendOk();
            }
            Debug.Log("邮件发送成功!!");
        }
    }

    //请求所有邮件
    public void onMessage_QueryMail(EEJson json)
    {
        MessageForReceive_QueryMail receive = new MessageForReceive_QueryMail();
        if (receive.Receive(json))
        {
            int count = mMailData.Count;
            // With an empty list, mails are added from last to first: a reply [A, B, C] is added
            // as C, B, A.
            if (count == 0)
            {
                for (int j = receive.mails.Length - 1; j >= 0; j--)
                {
                    onNewMail(receive.mails[j]);
                }
            }
            else
            {
                foreach (MailData a in receive.mails)
                {
                    bool has = false;
                    // count was taken before the loop, so each new mail is compared only with
                    // entries stored before this reply.
                    for (int i = 0; i < count; i++)
                    {
						if (a.id.Equals(mMailData[i].id))
						{
							has = true;
							break;
						}
                    }
                    if (has)
                    {
                        continue;
                    }
                    onNewMail(a);
                }
            }
        }
	}
	
    //请求附件
	public void onMessage_GetItem(EEJson json)
	{
		MessageForReceive_GetItem receive = new MessageForReceive_GetItem();
		if (receive.Receive(json))
		{
			// Rewards are applied locally: goods go to GameData.BBGoods, heroes to
			// GameData.AddHero, and types 3 to 6 add the integer value to gd, qhs, xw and yb. Any
			// other type is ignored.
			foreach (EmailAttach attach in receive.items)
			{
				switch (attach.attachType)
				{
					//物品、材料
					case 1:
						Goods good = new Goods();
						good.fromJson(attach.value);
                        good.GetDate();
						GameData.BBGoods.Add(good);
					break;
					
					//武将
					case 2:
						HeroObject temp = new HeroObject();
						temp.fromJson(attach.value);
						temp.Copy();
						
						GameData.AddHero(temp);
	    			break;
					
					
					//银两
					case 3:
						GameData.role.gd += attach.value.getInt();
					break;
					
					//强化石
	            case 4:
						GameData.role.qhs += attach.value.getInt();
					break;

					//修为
	            case 5:
						GameData.role.xw += attach.value.getInt();
					break;
					
					//元宝	
	            case 6:
						GameData.role.yb += attach.value.getInt();
					break;
		        }
			}
			
			MainUI.needUpdateUI = true;
		}
	}


    //删除邮件
    public void onMessage_DeleteMail(EEJson json)
    {
        MessageForReceive_DeleteMail receive = new MessageForReceive_DeleteMail();
        if (receive.Receive(json))
        {
            if (mUI)
            {
                // On success only the grid is repositioned; entries leave mMailData through
                // deleteEmail.
                mUI.mEmailItemsGrid.repositionNow = true;
            }
        }
    }

    //获取邮件内容
    public void onMessage_GetMailContent(EEJson json)
    {
        MessageForReceive_GetMailContent receive = new MessageForReceive_GetMailContent();
        if (receive.Receive(json))
        {
            //将邮件内容赋值到本地
            int count = mMailData.Count;
			// Without a publicId the entry is matched by id alone, and its fields are overwritten
			// in place.
			if (string.IsNullOrEmpty(receive.email.publicId))
			{
				for (int i = 0; i < count; i++)
				{
					if (mMailData[i].id.Equals(receive.email.id))
					{
						mMailData[i].id = receive.email.id;
						mMailData[i].sendRole = receive.email.sendRole;
						mMailData[i].sendRoleName = receive.email.sendRoleName;
						mMailData[i].receiveRole = receive.email.receiveRole;
						mMailData[i].receiveRoleName = receive.email.receiveRoleName;
						mMailData[i].content = receive.email.content;
						mMailData[i].attachs = receive.email.attachs;
						mMailData[i].mailType = receive.email.mailType;
						mMailData[i].state = receive.email.state;
						mMailData[i].attachState = receive.email.attachState;
						mMailData[i].sendTime = receive.email.sendTime;
						if (mUI)
						{
							// Re-selects the updated row at the same index in the window.
							mUI.SelectMail(i);
						}
						break;
					}
				}
			}
			else
			{
				int index = 0;
				MailData ttmm = null;
				// With a publicId, the entry whose id equals publicId is tried first, then the
				// entry whose id equals the mail id.
				for (int i = 0; i < count; i++)
				{
					if (mMailData[i].id.Equals(receive.email.publicId))
					{
						ttmm = mMailData[i];
						index = i;
						break;
					}
				}
				if (ttmm == null)
				{
					for (int i = 0; i < count; i++)
					{
						if (mMailData[i].id.Equals(receive.email.id))
						{
							ttmm = mMailData[i];
							index = i;
							break;
						}
					}
				}
				if (ttmm != null)
				{
	                // Overwriting id links the entry to the new mail. For example, stored "p1"
	                // with reply id "m7" and publicId "p1" becomes "m7".
	                ttmm.id = receive.email.id;
	                ttmm.sendRole = receive.email.sendRole;
	                ttmm.sendRoleName = receive.email.sendRoleName;
	                ttmm.receiveRole = receive.email.receiveRole;
	                ttmm.receiveRoleName = receive.email.receiveRoleName;
	                ttmm.content = receive.email.content;
	                ttmm.attachs = receive.email.attachs;
	                ttmm.mailType = receive.email.mailType;
	                ttmm.state = receive.email.state;
	                ttmm.attachState = receive.email.attachState;
	                ttmm.sendTime = receive.email.sendTime;
	                if (mUI)
	                {
	                    mUI.SelectMail(index);
	                }
					
				}
			}
        }
    }
	
	//好友申请(已经发送了请求，等待服务器回消息)
	public void CallSureFriendMail(EEJson json)
	{
		
	}
	
    //选择好友
    public void onSelectFriend(int index)
    {
        // Works like onSelectMail, with its own index, which starts at 0.
        releaseSelectFriend(mCurSelectedFriend);
        mCurSelectedFriend = index;
        SelectFriend(mCurSelectedFriend);
    }

    //选中好友
    public void SelectFriend(int index)
    {
        if (mUI)
        {
            mUI.SelectFriend(index);
        }
    }

    //释放好友
    public void releaseSelectFriend(int index)
    {
        if (mUI)
        {
            mUI.releaseSelectFriend(index);
        }
    }
}
