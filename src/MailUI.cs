/*
 * Drives the mail panel: mail and friend rows are cloned from templates into two NGUI grids, and
 * the chosen mail is shown in a right-hand pane. Every server action builds a MessageForSend_*
 * object and sends it with the name of the method that handles the reply. SelectMail fills the
 * pane and rewrites the sprite and functionName of a single action button, so the same button
 * claims attachments, confirms a friend mail or starts a reply depending on mail type. Deleting
 * and clearing work on MailSystem, the server and the rows together, and keep each row's mIndex
 * equal to its list position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailUI : MonoBehaviour
{

    private enum eMailEditType
    {
        _Send_Email_ = 0, 
        _Recive_Email_ = 1
    }
    
    /// <summary>
    /// Rows in the order they were added; each row's mData.mIndex equals its position here, and
    /// SelectMail and onDeleteEmail index this list with it.
    /// </summary>
    private List< MailItem > mMailObjects = new List< MailItem >();    
    /// <summary>
    /// Friend rows; each mIndex is set to the list count at the moment the row is added, so it
    /// matches its position.
    /// </summary>
    private List< MailFriendItem > mFriendObjects = new List< MailFriendItem >();
    
    private eMailEditType mType;
    
    public NavBtn mSendBt;
    public NavBtn mReceiveBt;


    /// <summary>
    /// Template cloned once per attachment by createItemBOX; no attachment rows are built when it
    /// is null.
    /// </summary>
    public GameObject mInitObject;
    public UIGrid mEmailItemsGrid;
    public UIGrid mFriendItemsGrid;
    
    public UILabel mEmailMainTitle;
    public UILabel mEmailSendName;
    public UILabel mSysMailContent;
    public GameObject mSysItemsNode;
    public UILabel mNormalMailContent;

    /// <summary>
    /// Sprite and click target of the one action button are rewritten by SelectMail for each mail
    /// type.
    /// </summary>
    public UISprite mButtonSprite;
    public UIButtonMessage mButtonMessage;
    
    /// <summary>
    /// Mail currently shown in the pane; null when the selected index was out of range or after
    /// onDeleteEmail.
    /// </summary>
    public MailData mCurData = null;
    /// <summary>
    /// Position in mMailObjects of the shown mail; onDeleteEmail sets it to -1 after removing that
    /// row.
    /// </summary>
    public int mCurDataIndex;
    
    public GameObject mRightObjects;
    public GameObject mHasThingsObject;
    public GameObject mNormalObject;
    
    /// <summary>
    /// Templates for mail rows (addMail) and friend rows (addFriend); if a template is null, no row
    /// is added.
    /// </summary>
    public GameObject mTitleMailObj;
    public GameObject mFriendMailObj;
    
    public UILabel mEmailTime;

    public UIInput mInputPlayerName;
    public UIInput mInputMailTitle;
    public UIInput mInputMailContent;

    private bool mIsUseRoleId = false;
    
    public string mSendRoleId;   

    /// <summary>
    /// If the mail's content has not been fetched yet, this sends a content request handled by
    /// onMessage_GetMailContent and returns early, so the pane is only filled once the content is
    /// present. An out-of-range index sets mCurData to null and leaves the pane as it was.
    /// </summary>
    public void SelectMail(int index)
    {
        // Stored even when the index is out of range.
        mCurDataIndex = index;
        
        if (index >= 0 && index < mMailObjects.Count)
        {
            mCurData = mMailObjects[ index ].mData.mMailData;
            
            if (mCurData.content == null || mCurData.content.Length == 0)
            {   //单封邮件查看
                MessageForSend_GetMailContent c = new MessageForSend_GetMailContent();
                c.emailId = mCurData.id;
                c.Send(null, "onMessage_GetMailContent");
                return;
            }
            
            
            //清空之前列出的邮件附件
            for (int i = 0; i < this.mSysItemsNode.transform.childCount; i++)
            {
                Destroy(this.mSysItemsNode.transform.GetChild(i).gameObject );
            }
            
            // State 0 gets one open-flag sprite and any other state gets the other.
            if (mCurData.state == 0)
            {
                mMailObjects[index].mOpenFlag.spriteName = "NewUI_v001_YJ_Tub";
            }
            else
            {
                mMailObjects[index].mOpenFlag.spriteName = "NewUI_v001_YJ_Tub1";
            }
            
            this.mEmailMainTitle.text = mCurData.title;
            this.mEmailSendName.text = mCurData.sendRoleName;
            this.mEmailTime.text = mCurData.sendTime;
            
            // The button is shown before branching; a system mail without attachments hides it
            // again, because there is nothing to claim.
            this.mRightObjects.SetActive( true );
            mButtonMessage.gameObject.SetActive( true );
            
            // mailType 0 is system mail and 1 is friend mail; any other value falls through to the
            // player-mail case.
            if (mCurData.mailType == 0)
            {//系统邮件
                this.mHasThingsObject.SetActive(true);
                this.mNormalObject.SetActive(false);
                this.mSysMailContent.text = mCurData.content;
                
                this.mButtonSprite.spriteName = "NewUI_v001_YJ_z3";
                // The button's click now reaches onSureSysMail; friend and player mails route it
                // to onSureFriendMail or onResendMail below.
                this.mButtonMessage.functionName = "onSureSysMail";   
                
                if (this.mCurData.attachs != null && this.mCurData.attachs.Count > 0)
                {
                    this.mSysItemsNode.SetActive(true);
                    this.createItemBOX();
                }
                else
                {
                    mButtonMessage.gameObject.SetActive( false );
                }

            }
            else
            {//非系统邮件 且 玩家邮件
                this.mNormalObject.SetActive(true);
                this.mHasThingsObject.SetActive(false);
                if (mCurData.mailType == 1)
                {//好友邮件
                    this.mButtonSprite.spriteName = "NewUI_v001_Yj_Qd";
                    this.mButtonMessage.functionName = "onSureFriendMail";
                }
                else
                {//玩家邮件
                    this.mButtonSprite.spriteName = "NewUI_v001_YJ_z2";
                    this.mButtonMessage.functionName = "onResendMail";
                }
                
                this.mNormalMailContent.text = mCurData.content;
            }
        }
        else
        {
            mCurData = null;
        }
    }

    /// <summary>
    /// Clones the template once per attachment under mSysItemsNode and asks the grid to lay them
    /// out. A second layout runs 0.1 s later through ResetRewardPanel, after the clones have become
    /// active.
    /// </summary>
    private void createItemBOX()
    {
        GameObject obj = this.mInitObject;
        if (obj != null)
        {
            int length = this.mCurData.attachs.Count;

            for (int i = 0; i < length; i++)
            {
                GameObject item = Instantiate(obj) as GameObject;
                if (item)
                {
                    // Setting parent keeps the world transform, so local position and scale are
                    // reset next to place the clone at the grid origin.
                    item.transform.parent = this.mSysItemsNode.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    
                    item.SetActive(true);
                    
                    //--控制在一行排多个
                    MailItemShow itemShow = item.GetComponent<MailItemShow>();
                    if (itemShow)
                    {
                        itemShow.show(mCurData.attachs[i]);
                    }
                }
            }
            UIGrid grid = this.mSysItemsNode.GetComponent<UIGrid>();
            if (grid)
            {
                grid.repositionNow = true;
            }
            
            // Invoked by name, so the string must keep matching ResetRewardPanel.
            Invoke("ResetRewardPanel", 0.1f);
        }
    }

    /// <summary>
    /// Requires a UIGrid on mSysItemsNode; unlike createItemBOX, this does no null check.
    /// </summary>
    public void ResetRewardPanel()
    {
        //排列道具界面
        UIGrid grid = this.mSysItemsNode.GetComponent<UIGrid>();
        grid.RepositionByAll();
    }

    /// <summary>
    /// Out-of-range indices are ignored, as they are in releaseSelectFriend.
    /// </summary>
    public void releaseSelectMail(int index)
    {
        if (index >= 0 && index < mMailObjects.Count)
        {
            mMailObjects[ index ].disSelected();
        }
    }    
    
    /// <summary>
    /// Only copies the friend's name into the recipient field; onSendMail addresses mail by that
    /// name with toRole 0.
    /// </summary>
    public void SelectFriend(int index)
    {
        if (index >= 0 && index < mFriendObjects.Count)
        {
            this.mInputPlayerName.text = mFriendObjects[ index ].mName;
        }
    }

    public void releaseSelectFriend(int index)
    {
        if (index >= 0 && index < mFriendObjects.Count)
        {
            mFriendObjects[ index ].disSelected();
        }
    }    
    /// <summary>
    /// Checks recipient, title and content in that order. At the first empty field it shows message
    /// 200001, 200002 or 200003, if that entry exists, and returns without sending. The fields are
    /// not cleared here; onSendOk clears them.
    /// </summary>
    public void onSendMail()
    {
        if (this.mInputPlayerName.text.Length == 0)
        {
            if( GameData.MsgData.ContainsKey( "200001" ) )
            {
                MsgItem item = GameData.MsgData[ "200001" ];
                
                GameData.ShowMsgPanel( item );
            }            
            return;
        }
        
        if (this.mInputMailTitle.text.Length == 0)
        {
            if( GameData.MsgData.ContainsKey( "200002" ) )
            {
                MsgItem item = GameData.MsgData[ "200002" ];
                
                GameData.ShowMsgPanel( item );
            }
            return;
        }

        if (this.mInputMailContent.text.Length == 0)
        {
            if( GameData.MsgData.ContainsKey( "200003" ) )
            {
                MsgItem item = GameData.MsgData[ "200003" ];
                
                GameData.ShowMsgPanel( item );
            }            
            return;
        }
        
        MessageForSend_SendMail c = new MessageForSend_SendMail();
        c.toRole = 0;
        c.toRoleName = this.mInputPlayerName.text;
        c.title = this.mInputMailTitle.text;
        c.content = this.mInputMailContent.text;
        
        c.Send( null, "onMessage_SendMail" );
    }
    
    /// <summary>
    /// Rebuilds the friend list from scratch: destroys every old row, then adds a row for each
    /// roleList entry with relType 1.
    /// </summary>
    public void onFrushFriends()
    {
        for (int i = 0; i < this.mFriendObjects.Count; i++)
        {
            Destroy(this.mFriendObjects[i].gameObject);
        }
        this.mFriendObjects.Clear();
        
        foreach(RolesItem item in FriendManager.roleList)
        {
            if (item.relType == 1)
            {
                addFriend(item, true);
            }
        }
    }
    
    public void onClearContent()
    {
        this.mInputMailContent.text = "";
    }
    
    /// <summary>
    /// The row's mIndex is the count before Add, so it equals its position. A clone without
    /// MailFriendItem stays under the grid but is not added to mFriendObjects.
    /// </summary>
    public void addFriend(RolesItem data, bool isNeedReposition)
    {
        UnityEngine.Object baseMsgResource = mFriendMailObj;
        if (!baseMsgResource)
        {
            return;
        }
        
        GameObject item = Instantiate(baseMsgResource) as GameObject;
        if (item)
        {
            item.transform.parent = this.mFriendItemsGrid.gameObject.transform;
            item.transform.localScale = Vector3.one;
            
            MailFriendItem renderItem = item.GetComponent<MailFriendItem>();
            if (renderItem)
            {
                renderItem.mSID = data.id;
                renderItem.mIndex = mFriendObjects.Count;
                renderItem.setName( data.name );
                
                mFriendObjects.Add(renderItem);
            }
        }
        
        // 重新对整列排序  
        if (isNeedReposition)
        {
            mFriendItemsGrid.repositionNow = true;
            mFriendItemsGrid.mDragToEndFlag = true;
        }        
    }
    
    
    /// <summary>
    /// Wraps data in a MailItemData whose mIndex is the current count, so new rows go to the end.
    /// With isNeedReposition set, it flags a grid reposition and sets the grid's drag fields to
    /// index 0 with 4 per page.
    /// </summary>
    public void addMail(MailData data, bool isNeedReposition)
    {
        UnityEngine.Object baseMsgResource = mTitleMailObj;
        if (!baseMsgResource)
        {
            return;
        }
        
        GameObject item = Instantiate(baseMsgResource) as GameObject;
        if (item)
        {
            item.transform.parent = this.mEmailItemsGrid.gameObject.transform;
            item.transform.localScale = Vector3.one;
            
            MailItem renderItem = item.GetComponent<MailItem>();
            if (renderItem)
            {
                MailItemData mailItemData = new MailItemData();
                mailItemData.mIndex = mMailObjects.Count;
                mailItemData.mIsSelected = false;
                mailItemData.mMailData = data;
                
                renderItem.setData( mailItemData );
                
                mMailObjects.Add(renderItem);
            }
        }
        
        // 重新对整列排序  
        if (isNeedReposition)
        {
            mEmailItemsGrid.repositionNow = true;
            mEmailItemsGrid.mDragToIndex = 0;
            mEmailItemsGrid.mDragMaxCountInOnePage = 4;
            mEmailItemsGrid.mDragToIndexFlag = true;
        }
    }
    
    /// <summary>
    /// Sends a single request for all rows, joining their ids with commas and no trailing separator
    /// (for example ids a, b, c become "a,b,c"). It records each id in mLastDeleteData, removes it
    /// from MailSystem and destroys its row, then empties the list, hides the pane and finally
    /// calls MailSystem's clear.
    /// </summary>
    public void onClearEmails()
    {
        MessageForSend_DeleteAllMail c = new MessageForSend_DeleteAllMail();
        string t_ids = "";
        for (int i = 0; i < this.mMailObjects.Count; i++)
        {
            string id = this.mMailObjects[i].mData.mMailData.id;
            t_ids += id;
            if (i < this.mMailObjects.Count - 1)
            {
                t_ids += ",";
            }
            
            MailSystem.getInstance().mLastDeleteData.Add( id );
            MailSystem.getInstance().deleteEmail( id );
            
            Destroy(this.mMailObjects[i].gameObject);
        }
        this.mMailObjects.Clear();
        this.mRightObjects.SetActive( false );

        c.emailId = t_ids;
        c.Send(null, "onMessage_DeleteMail");
        
        MailSystem.getInstance().clear();
    }
    
    /// <summary>
    /// Does nothing when no mail is shown. Otherwise it sends the delete request, hides the pane
    /// and removes the mail from MailSystem, then destroys and removes the row when mCurDataIndex
    /// is still valid.
    /// </summary>
    public void onDeleteEmail()
    {
        if (this.mCurData != null)
        {
            MessageForSend_DeleteMail c = new MessageForSend_DeleteMail();
            c.emailId = this.mCurData.id;
            c.Send(null, "onMessage_DeleteMail");
            
            mCurData = null;
            this.mRightObjects.SetActive( false );
            
            // c.emailId is read because mCurData has already been set to null two lines above.
            MailSystem.getInstance().deleteEmail( c.emailId );
            
            if (mCurDataIndex >= 0 && mCurDataIndex < mMailObjects.Count)
            {
                Destroy( mMailObjects[ mCurDataIndex ].gameObject );
                
                mMailObjects.RemoveAt(mCurDataIndex);
                mCurDataIndex = -1;  
                
                // Renumbers the remaining rows so mIndex matches position again; for example,
                // deleting index 1 of three rows turns the old index 2 into 1.
                for (int i = 0; i < this.mMailObjects.Count; i++)
                {
                    this.mMailObjects[i].mData.mIndex = i;
                }
            }            
        }
    }    

    /// <summary>
    /// Runs only while the shown mail still has attachments. After sending the claim it empties the
    /// local list, sets attachState to 2 and hides the items node, so a second click sends nothing.
    /// </summary>
    public void onSureSysMail()
    {
        if (this.mCurData != null && this.mCurData.attachs != null && this.mCurData.attachs.Count > 0)
        {
            MessageForSend_GetItem c = new MessageForSend_GetItem();
            c.emailId = this.mCurData.id;
            
            c.Send(null, "onMessage_GetItem");
           
            if (this.mCurData.attachs != null)
            {
                this.mCurData.attachs.Clear();
            }
            
            this.mCurData.attachState = 2;
            
            this.mSysItemsNode.SetActive(false);
        }
    }
    
    /// <summary>
    /// Prefills the recipient with the sender's name and clears the title while keeping the
    /// content, then presses the send tab button through OnMouseDown.
    /// </summary>
    public void onResendMail()
    {
        if (this.mCurData != null)
        {
            this.mInputPlayerName.text = this.mCurData.sendRoleName;
            this.mInputMailTitle.text = "";
            
            this.mSendBt.OnMouseDown();
        }
    }

    /// <summary>
    /// Sends the mail id together with the sender's role id; the reply is handled by
    /// CallSureFriendMail.
    /// </summary>
    public void onSureFriendMail()
    {
        if (this.mCurData != null)
        {
            MessageForSend_SendSurFriend c = new MessageForSend_SendSurFriend();
            c.emailId = this.mCurData.id;
            c.roleId = this.mCurData.sendRole;
            
            c.Send(null, "CallSureFriendMail");
        }
    }

    /// <summary>
    /// Requests the mail list with type 3; the reply is handled by onMessage_QueryMail.
    /// </summary>
    public void onQueryMails()
    {
        MessageForSend_QueryMail c = new MessageForSend_QueryMail();
        c.type = 3;
        
        c.Send(null, "onMessage_QueryMail");
    }

    public void onClose()
    {
        MailSystem.getInstance().close(true);
    }
    
    /// <summary>
    /// Clears all three compose fields, which onSendMail itself leaves filled.
    /// </summary>
    public void onSendOk()
    {
        this.mInputPlayerName.text = "";
        this.mInputMailTitle.text = "";
        this.mInputMailContent.text = "";
    }
}
