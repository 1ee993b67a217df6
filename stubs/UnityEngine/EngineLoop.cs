// Stand-in for the Unity engine: the frame loop that the Unity player runs (stand-in's own driver, not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Drives frames: Start, Update, LateUpdate, due invokes and coroutines, queued main-thread messages, due destroys.</summary>
	public static class EngineLoop
	{
		sealed class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
			internal bool cancelled;
		}

		sealed class DestroyEntry
		{
			internal Object target;
			internal float due;
		}

		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<DestroyEntry> destroys = new List<DestroyEntry>();
		static readonly Queue<Action> mainThread = new Queue<Action>();

		/// <summary>Seconds of stand-in time per frame.</summary>
		public static float FrameTime = 1f / 30f;

		/// <summary>Slack for float sums of FrameTime when comparing due times.</summary>
		internal const float TimeEpsilon = 1e-4f;

		public static void Frame()
		{
			float dt = FrameTime * Time.timeScale;
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.unscaledDeltaTime = FrameTime;
			// Time here is simulated: realtimeSinceStartup and unscaledDeltaTime advance by
			// FrameTime on each frame, not by the wall clock as in Unity.
			Time.realtimeSinceStartup += FrameTime;

			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour b in live)
			{
				if (!b.started && b.live)
				{
					b.started = true;
					Messages.Send(b, "Start");
				}
			}
			Broadcast(live, "Update");
			Broadcast(live, "LateUpdate");
			RunInvokes();
			// Coroutines resume after LateUpdate here, whereas Unity resumes those waiting on null
			// or WaitForSeconds between Update and LateUpdate.
			RunCoroutines();
			RunQueued();
			RunDestroys();
			Application.FinishLevelLoad();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>Runs frames until done() is true (checked before each frame); false if maxFrames ran out first.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done())
				{
					return true;
				}
				Frame();
			}
			return done();
		}

		/// <summary>Destroys every object, clears invokes, coroutines and queued messages, and sets time to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (go.transform.parent == null)
				{
					go.DestroyHierarchy();
				}
			}
			foreach (GameObject go in GameObject.SceneObjects())
			{
				go.DestroyHierarchy();
			}
			Application.ResetState();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			lock (mainThread)
			{
				mainThread.Clear();
			}
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}

		/// <summary>Queues an action for the next Frame on the main thread (safe from any thread).</summary>
		internal static void QueueMain(Action action)
		{
			lock (mainThread)
			{
				mainThread.Enqueue(action);
			}
		}

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.ComponentList())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.live)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		static void Broadcast(List<Behaviour> list, string message)
		{
			foreach (Behaviour b in list)
			{
				if (b.live && b.started && !b.destroyed)
				{
					Messages.Send(b, message);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.due > Time.time + TimeEpsilon)
				{
					continue;
				}
				if (e.owner.destroyed)
				{
					invokes.Remove(e);
					continue;
				}
				if (e.repeat > 0f)
				{
					e.due += e.repeat;
				}
				else
				{
					invokes.Remove(e);
				}
				MethodInfo m = Messages.Find(e.owner.GetType(), e.method, 0);
				if (m == null || m.GetParameters().Length != 0)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					invokes.Remove(e);
					continue;
				}
				Messages.Call(e.owner, m, null);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Ready())
				{
					c.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunQueued()
		{
			while (true)
			{
				Action a;
				lock (mainThread)
				{
					if (mainThread.Count == 0)
					{
						return;
					}
					a = mainThread.Dequeue();
				}
				try
				{
					a();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry e in destroys.ToArray())
			{
				if (e.due <= Time.time + TimeEpsilon)
				{
					destroys.Remove(e);
					Object.DestroyNow(e.target);
				}
			}
		}

		internal static void QueueDestroy(Object target, float due)
		{
			destroys.Add(new DestroyEntry { target = target, due = due });
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(Behaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if ((object)e.owner == (object)owner && (method == null || e.method == method))
				{
					e.cancelled = true;
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		/// <summary>Stops the owner's coroutines started under methodName (all of them if null).</summary>
		internal static void StopCoroutines(Behaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if ((object)c.owner == (object)owner && (methodName == null || c.methodName == methodName))
				{
					c.Stop();
				}
			}
		}
	}
}
