/*
 * Defines the mail requests and the parsers for their replies. Each MessageForSend_ class builds a
 * JSON payload in Send from its public fields, stores it in SendJson and passes itself to
 * LoadDataBase.loadDataBase.SendData. Its SetData hands the inherited Json to the matching
 * MailSystem handler. That handler creates the matching MessageForReceive_ class, whose Receive
 * returns false when the integer "rs" is below 1 and otherwise fills its public field from the
 * reply. The public fields must be set before Send, because Send reads them only at that moment.
 */
using UnityEngine;
public class MessageForSend_SendMail : DataBase
{
    public int toRole;
    public string toRoleName;
    public string title;
    public string content;

    public MessageForSend_SendMail() : base(null)
    {
    }

    /// <summary>
    /// The payload holds key c fixed to 601001, then one recipient key, then title and content.
    /// </summary>
    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601001);
        // A toRole above zero sends the numeric id; zero or a negative value sends toRoleName
        // instead, so exactly one recipient key is written. For example, toRole = 0 and toRoleName
        // = "A" sends only toRoleName.
        if (toRole > 0)
		{
			_json.setValue("toRole", toRole);
		}
		else
		{
			_json.setValue("toRoleName", toRoleName);
		}
        _json.setValue("title", title);
        _json.setValue("content", content);
        // SendJson is assigned before SendData runs because SendData receives this object, not the
        // payload.
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_SendMail(Json);
    }
}

public class MessageForSend_QueryMail : DataBase
{
    public int type;

    public MessageForSend_QueryMail() : base(null)
    {
    }

    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601003);
		// Only values below 3 write the type key. MailSystem.queryMails uses type 3, so that
		// request carries only the c value.
		if (type < 3)
		{
			_json.setValue("type", type);
		}
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_QueryMail(Json);
    }
}


public class MessageForSend_GetItem : DataBase
{
	public string emailId;

    public MessageForSend_GetItem() : base(null)
    {
    }
	
    /// <summary>
    /// The payload is key c fixed to 601005 plus the emailId whose attachments are claimed; the
    /// reply is applied to the local role in MailSystem.onMessage_GetItem.
    /// </summary>
    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601005);
        _json.setValue("emailId", emailId);
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_GetItem(Json);
    }
}

public class MessageForSend_DeleteMail : DataBase
{
    public string emailId;

    public MessageForSend_DeleteMail() : base(null)
    {
    }

    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601007);
        _json.setValue("emailId", emailId);
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_DeleteMail(Json);
    }
}

/// <summary>
/// Builds the same payload as MessageForSend_DeleteMail (the same c value and a single emailId) and
/// routes its reply to the same handler.
/// </summary>
public class MessageForSend_DeleteAllMail : DataBase
{
    public string emailId;

    public MessageForSend_DeleteAllMail() : base(null)
    {
    }

    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601007);
        _json.setValue("emailId", emailId);
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_DeleteMail(Json);
    }
}

public class MessageForSend_GetMailContent : DataBase
{
	public string emailId;

    public MessageForSend_GetMailContent() : base(null)
    {
    }
	
    /// <summary>
    /// The payload is key c fixed to 601009 plus emailId; the reply is merged into the stored mail
    /// list by onMessage_GetMailContent.
    /// </summary>
    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 601009);
        _json.setValue("emailId", emailId);
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().onMessage_GetMailContent(Json);
    }
}

//-----------------------------------------下面是请求消息定义-------------------------------------

//请求发件--------------------------
public class MessageForReceive_SendMail
{
    /// <summary>
    /// An rs of 1 or more counts as success; 0 or a negative value counts as failure.
    /// </summary>
    public bool Receive(EEJson json)
    {
        int rs;
        json.getValue("rs", out rs);
        if (rs < 1)
        {
            return false;
        }
        return true;
    }
}

//请求所有邮件-------------------
public class MessageForReceive_QueryMail
{
    public MailData[] mails;

    public bool Receive(EEJson json)
    {
        int rs;
        json.getValue("rs", out rs);
        if (rs < 1)
        {
            return false;
        }
        // mails is assigned only on success, so it stays null after a failed Receive and is read
        // only after a true result.
        mails = MailData.GetArray(json, "emails");
        return true;
    }
}

//请求附件-----------------------
public class MessageForReceive_GetItem
{
    public EmailAttach[] items;

    public bool Receive(EEJson json)
    {
        int rs;
        json.getValue("rs", out rs);
        if (rs < 1)
        {
            return false;
        }
        // The attachments come from the "attachs" key and are assigned only on success.
        items = EmailAttach.GetArray(json, "attachs");
        return true;
    }
}

//删除邮件-----------------------
public class MessageForReceive_DeleteMail
{
    public bool Receive(EEJson json)
    {
        int rs;
        json.getValue("rs", out rs);
        if (rs < 1)
        {
            return false;
        }
        return true;
    }
}

//获取邮件内容
public class MessageForReceive_GetMailContent
{
    public MailData email;

    public bool Receive(EEJson json)
    {
        int rs;
        json.getValue("rs", out rs);
        if (rs < 1)
        {
            return false;
        }
        // The single mail comes from the "email" key; email stays null when rs is below 1.
        email = MailData.GetMailDataFromJson(json, "email");
        return true;
    }
}

//----------------------------------请求确认好友-------------------------
public class MessageForSend_SendSurFriend : DataBase
{
    public string emailId;
    public string roleId;

    public MessageForSend_SendSurFriend() : base(null)
    {
    }

    /// <summary>
    /// Sends emailId, roleId and a fixed type of 1 under key c value 602007; the reply is passed to
    /// MailSystem.CallSureFriendMail.
    /// </summary>
    public void Send(Object obj, string str)
    {
        EEJson _json = EEJsonCreator.createJson();
        _json.setValue("c", 602007);
        _json.setValue("emailId", emailId);
        _json.setValue("roleId", roleId);
        _json.setValue("type", 1);
        SendJson = _json;
        LoadDataBase.loadDataBase.SendData(this);
    }

    public override void SetData()
    {
        MailSystem.getInstance().CallSureFriendMail(Json);
    }
}
