/*
 * Reads a server reply and, when rs is 1, stores in HttpManager the chat URL and three payment
 * URLs derived from one base.
 */
using System;

public class PayChatUrlGet : DataBase
{
    public PayChatUrlGet(EEJson js)
        : base(js)
    {

    }

    public override void SetData()
    {
        int tmpRs;
        this.Json.getValue("rs", out tmpRs);
        if (tmpRs == 1)
        {
            this.Json.getValue("chatUrl", out HttpManager.chatUrl);
            string url=String.Empty;
            this.Json.getValue("payUrl", out url);
            // The base is joined with no separator, so a base B gives BcreateTrade, Bnotify and
            // Bnotify?.
            HttpManager.payUrl = url + "createTrade";
            HttpManager.payResultUrl = url + "notify";
            HttpManager.payYDUrl = url + "notify?";
        }
    }
}
