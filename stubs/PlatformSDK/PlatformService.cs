// Stand-in for the phone's platform SDK (sign-in, user centre, billing), reached by the game through the Android bridge.
using System;
using UnityEngine;

namespace PlatformSDK
{
	/// <summary>
	/// Answers init and login at once with the account from settings, and every payment unpaid
	/// unless a test has called AnswerNextPaymentPaidForTest.
	/// </summary>
	public class PlatformService
	{
		/// <summary>The Java class name the game asks for.</summary>
		public const string ClassName = "com.obvito.wlcs.PlatformSDK";

		readonly string account;
		readonly string sid;
		readonly int channel;
		readonly string serverListUrl;

		string receiver;
		bool answerPaid;
		int orderCount;

		PlatformService(string account, string sid, int channel, string serverListUrl)
		{
			this.account = account;
			this.sid = sid;
			this.channel = channel;
			this.serverListUrl = serverListUrl;
		}

		/// <summary>
		/// Registers a stand-in signed in as account (session id sid) on channel, whose server
		/// list lives at serverListUrl (the game-server stand-in).
		/// </summary>
		public static PlatformService Install(string account, string sid, int channel, string serverListUrl)
		{
			PlatformService service = new PlatformService(account, sid, channel, serverListUrl);
			AndroidJavaObject.RegisterNative(ClassName, service.Handle);
			return service;
		}

		/// <summary>Test only: the next payment answers paid.</summary>
		public void AnswerNextPaymentPaidForTest()
		{
			answerPaid = true;
		}

		object Handle(string method, object[] args)
		{
			switch (method)
			{
				case "init":
					receiver = (string)args[0];
					Debug.Log("[sdk] init");
					AndroidJavaObject.UnitySendMessage(receiver, "onInitFinish", "");
					return null;
				case "login":
					Debug.Log("[sdk] login as " + account);
					AndroidJavaObject.UnitySendMessage(receiver, "onLoginSuccess", sid + "|" + account);
					return null;
				case "getChannel":
					return channel;
				case "getServerListUrl":
					return serverListUrl;
				case "pay":
					// args: answer object, goods id, amount, pay-server order id.
					bool paid = answerPaid;
					answerPaid = false;
					orderCount++;
					AndroidJavaObject.UnitySendMessage((string)args[0], "onPayResult", paid ? "1|sdk-" + orderCount : "0|");
					return null;
				default:
					// logout, showUserCenter, exit: nothing to show here.
					return null;
			}
		}
	}
}
