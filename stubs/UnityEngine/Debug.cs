// Stand-in for the Unity engine: Debug (logs to the console and to the callback of Application.RegisterLogCallback).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		static readonly object consoleLock = new object();

		/// <summary>The exceptions logged so far (stand-in's own, for a host that checks that none was logged).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Write(exception, LogType.Exception);
		}

		/// <summary>Writes one line under a lock (game threads log too) and hands it to the registered callback.</summary>
		static void Write(object message, LogType type)
		{
			string text = message != null ? message.ToString() : "Null";
			string trace = "";
			Exception ex = message as Exception;
			if (ex != null)
			{
				text = ex.GetType().Name + ": " + ex.Message;
				trace = ex.StackTrace ?? "";
			}
			lock (consoleLock)
			{
				if (ex != null)
				{
					Exceptions.Add(ex);
				}
				if (type == LogType.Log)
				{
					Console.WriteLine(text);
				}
				else
				{
					Console.WriteLine(type + ": " + text + (trace.Length > 0 ? Environment.NewLine + trace : ""));
				}
			}
			Application.LogCallback callback = Application.logCallback;
			if (callback != null)
			{
				callback(text, trace, type);
			}
		}
	}
}
