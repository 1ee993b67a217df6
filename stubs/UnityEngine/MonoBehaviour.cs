// Stand-in for the Unity engine: MonoBehaviour (game scripts: Invoke and coroutines on stand-in time).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineLoop.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		/// <summary>Runs the named method (any visibility) as a coroutine; a plain void method is just called.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 1 ? new object[] { value } : null;
				result = m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
			{
				return EngineLoop.StartCoroutine(this, EmptyRoutine(), methodName);
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		static IEnumerator EmptyRoutine()
		{
			yield break;
		}

		public void StopCoroutine(string methodName)
		{
			EngineLoop.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
