// Stand-in for the Unity engine: GameObject (components, activation, messages, scene list).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		bool selfActive = true;
		bool inScene;
		Transform trans;

		/// <summary>
		/// This stub accepts any string as tag and any int as layer, while Unity rejects a tag that
		/// is not defined and a layer outside 0 to 31.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			trans = new Transform();
			AttachSilently(trans);
			SetScene(inScene);
		}

		public Transform transform
		{
			get { return trans; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !selfActive)
				{
					return false;
				}
				Transform p = trans.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Old API: reads activeInHierarchy, sets like SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			// A destroyed object ignores SetActive in this stub; Unity throws a
			// MissingReferenceException instead.
			if (destroyed || selfActive == value)
			{
				return;
			}
			selfActive = value;
			if (value)
			{
				ActivateIfNeeded();
			}
			else
			{
				DeactivateIfNeeded();
			}
		}

		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in SceneObjects())
				{
					if (go.trans.parent == null && go.name == first && go.activeInHierarchy)
					{
						if (slash < 0)
						{
							return go;
						}
						Transform t = go.trans.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, while Unity reports an error.
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		internal static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		internal Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachSilently(c);
			if (inScene && activeInHierarchy)
			{
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					b.AwakeAndEnable();
				}
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type)
					{
						return c;
					}
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return null;
			}
			Component c = GetComponent(type);
			if (c != null)
			{
				return c;
			}
			foreach (Transform child in trans.ChildList())
			{
				c = child.gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(GetComponents(type));
			foreach (Transform child in trans.ChildList())
			{
				child.gameObject.CollectInChildren(type, includeInactive, found);
			}
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), false));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		static T[] Cast<T>(Component[] list)
		{
			T[] result = new T[list.Length];
			for (int i = 0; i < list.Length; i++)
			{
				result[i] = (T)(object)list[i];
			}
			return result;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>Calls methodName (any visibility) on every MonoBehaviour of an active object; true if one had it.</summary>
		bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return false;
			}
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
				{
					continue;
				}
				MethodInfo m = Messages.Find(mb.GetType(), methodName, value != null ? 1 : 0);
				if (m == null)
				{
					continue;
				}
				any = true;
				object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
				Messages.Call(mb, m, args);
			}
			return any;
		}

		// ---- internals used by the engine stand-in ----

		internal static List<GameObject> SceneObjects()
		{
			return new List<GameObject>(scene);
		}

		internal List<Component> ComponentList()
		{
			return new List<Component>(components);
		}

		internal void SetScene(bool value)
		{
			if (inScene == value)
			{
				return;
			}
			inScene = value;
			if (value)
			{
				scene.Add(this);
			}
			else
			{
				scene.Remove(this);
			}
			foreach (Transform child in trans.ChildList())
			{
				child.gameObject.SetScene(value);
			}
		}

		internal bool IsInScene
		{
			get { return inScene; }
		}

		internal void SetActiveSilently(bool value)
		{
			selfActive = value;
		}

		internal void AttachSilently(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>Awake/OnEnable for every component of the hierarchy that is now active and has not had them.</summary>
		internal void ActivateIfNeeded()
		{
			if (!inScene || !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.destroyed && (object)b.gameObject == this && activeInHierarchy)
				{
					b.AwakeAndEnable();
				}
			}
			foreach (Transform child in trans.ChildList())
			{
				child.gameObject.ActivateIfNeeded();
			}
		}

		/// <summary>OnDisable for every live component of the hierarchy that is no longer active.</summary>
		internal void DeactivateIfNeeded()
		{
			if (activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					b.Disable(true);
				}
			}
			foreach (Transform child in trans.ChildList())
			{
				child.gameObject.DeactivateIfNeeded();
			}
		}

		internal void DestroyHierarchy()
		{
			if (destroyed)
			{
				return;
			}
			// As Unity does, a parent's OnDestroy runs before its children are gone.
			foreach (Component c in components.ToArray())
			{
				if (!(c is Transform))
				{
					RemoveComponent(c);
				}
			}
			foreach (Transform child in trans.ChildList())
			{
				child.gameObject.DestroyHierarchy();
			}
			destroyed = true;
			trans.destroyed = true;
			if (trans.parent != null)
			{
				trans.parent.RemoveChild(trans);
			}
			scene.Remove(this);
		}

		internal void RemoveComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				b.Disable(true);
				b.CallOnDestroy();
			}
			c.destroyed = true;
			components.Remove(c);
		}
	}
}
