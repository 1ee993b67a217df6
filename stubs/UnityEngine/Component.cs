// Stand-in for the Unity engine: Component (a part of a GameObject).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform
		{
			get { return owner != null ? owner.transform : null; }
		}

		public Animation animation
		{
			get { return owner.GetComponent<Animation>(); }
		}

		public Collider collider
		{
			get { return owner.GetComponent<Collider>(); }
		}

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set
			{
				if (owner != null)
				{
					owner.name = value;
				}
				else
				{
					base.name = value;
				}
			}
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			// This stub compares against any string; Unity reports an error when the tag is not
			// defined.
			return owner.tag == tag;
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return owner.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return owner.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}
	}

	/// <summary>Finds and calls engine messages (Awake, Update, SendMessage targets...) by name, private ones too.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			lock (cache)
			{
				MethodInfo found;
				if (cache.TryGetValue(key, out found))
				{
					return found;
				}
				MethodInfo fallback = null;
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition)
						{
							continue;
						}
						int n = m.GetParameters().Length;
						if (n == argCount)
						{
							found = m;
							break;
						}
						if (n <= 1 && fallback == null)
						{
							fallback = m;
						}
					}
				}
				found = found ?? fallback;
				cache[key] = found;
				return found;
			}
		}

		/// <summary>Calls m; an exception of the game's code is logged as Unity does; an IEnumerator result runs as a coroutine.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && (args == null || args.Length == 0))
			{
				args = new object[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
			}
			else if (ps.Length == 0)
			{
				args = null;
			}
			object result;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
			System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			if (routine != null && mb != null)
			{
				return mb.StartCoroutine(routine);
			}
			return result;
		}

		/// <summary>Sends a parameterless message if the object's class has it; true if it had.</summary>
		internal static bool Send(object target, string name)
		{
			if (!(target is MonoBehaviour))
			{
				return false;
			}
			MethodInfo m = Find(target.GetType(), name, 0);
			if (m == null)
			{
				return false;
			}
			Call(target, m, null);
			return true;
		}
	}
}
