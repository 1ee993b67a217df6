// Stand-in for the Unity engine: UnityEngine.Object (base of game objects, components and assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal readonly int instanceId = nextId++;
		internal bool destroyed;
		internal bool dontDestroy;
		string objName = "";

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		internal Object ShallowCopy()
		{
			return (Object)MemberwiseClone();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			// Same object, or a destroyed one compared with null; lists can still remove destroyed objects.
			return ReferenceEquals(this, other) || (other == null && IsNull(this));
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineLoop.QueueDestroy(obj, Time.time + t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyNow(obj);
		}

		/// <summary>
		/// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset and
		/// logs an error unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyHierarchy();
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				// A Transform is skipped silently in this stub, whereas Unity logs an error that a
				// Transform cannot be destroyed apart from its game object.
				if (c is Transform)
				{
					return;
				}
				c.gameObject.RemoveComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target))
			{
				return;
			}
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.dontDestroy = true;
			}
			else
			{
				target.dontDestroy = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					found.Add(go);
					continue;
				}
				foreach (Component c in go.ComponentList())
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}

	/// <summary>Copies a GameObject hierarchy for Instantiate: serialized fields shallowly, references into the copied hierarchy remapped.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcGo == null && srcComp != null)
			{
				srcGo = srcComp.gameObject;
			}
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			root.SetScene(true);
			root.ActivateIfNeeded();
			return srcComp != null ? map[srcComp] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name, false);
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.SetActiveSilently(src.activeSelf);
			map[src] = copy;
			Transform st = src.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in src.ComponentList())
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)cc).SetEnabledSilently(b.enabled);
				}
				copy.AttachSilently(cc);
				map[c] = cc;
			}
			for (int i = 0; i < st.childCount; i++)
			{
				GameObject child = CopyTree(st.GetChild(i).gameObject, map);
				child.transform.SetParent(ct, false);
			}
			return copy;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
#pragma warning disable SYSLIB0050
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0))
					{
						continue;
					}
#pragma warning restore SYSLIB0050
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				if (arr.Rank == 1)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
