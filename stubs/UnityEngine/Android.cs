// Stand-in for the Unity engine: the Android Java bridge (calls go to handlers registered per Java class name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Func<string, object[], object>> natives = new Dictionary<string, Func<string, object[], object>>();
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		/// <summary>Stand-in only: answers the calls made on objects of the Java class className (method name, arguments).</summary>
		public static void RegisterNative(string className, Func<string, object[], object> handler)
		{
			lock (natives)
			{
				natives[className] = handler;
			}
		}

		/// <summary>Stand-in only: what the native side's UnityPlayer.UnitySendMessage does; delivered by the next EngineLoop.Frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			EngineLoop.QueueMain(delegate
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null)
				{
					Debug.LogError("UnitySendMessage: object " + objectName + " not found");
					return;
				}
				go.SendMessage(methodName, message, SendMessageOptions.RequireReceiver);
			});
		}

		protected object Dispatch(string methodName, object[] args)
		{
			Func<string, object[], object> handler;
			lock (natives)
			{
				natives.TryGetValue(className, out handler);
			}
			return handler != null ? handler(methodName, args ?? new object[0]) : null;
		}

		static T Convert<T>(object value)
		{
			if (value == null)
			{
				return default(T);
			}
			if (value is T)
			{
				return (T)value;
			}
			return (T)System.Convert.ChangeType(value, typeof(T));
		}

		public void Call(string methodName, params object[] args)
		{
			Dispatch(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Dispatch(methodName, args));
		}

		/// <summary>An AndroidJavaObject field answers an object of the same class (the "instance" singleton); others ask the handler.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(className);
			}
			return Convert<T>(Dispatch(fieldName, new object[0]));
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
