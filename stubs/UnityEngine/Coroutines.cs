// Stand-in for the Unity engine: coroutines and the things a coroutine can wait on (WaitForSeconds, AsyncOperation, WWW, AssetBundle).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine: a stack of enumerators (nested yields) and what the top one waits on.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal bool done;
		object wait;
		int resumeFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			stack.Clear();
		}

		internal bool Ready()
		{
			if (done)
			{
				return false;
			}
			if (Time.frameCount < resumeFrame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.time + EngineLoop.TimeEpsilon >= resumeTime;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).isDone;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).done;
			}
			return true;
		}

		/// <summary>Runs the coroutine to its next yield; exceptions of the game's code are logged and end it, as Unity does.</summary>
		internal void Advance()
		{
			while (!done)
			{
				if (stack.Count == 0)
				{
					done = true;
					return;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (done)
				{
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					stack.Push((IEnumerator)y);
					continue;
				}
				wait = y;
				resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds)
				{
					resumeTime = Time.time + ((WaitForSeconds)y).seconds;
				}
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool finished = true;

		public bool isDone
		{
			get { return finished; }
		}

		public float progress
		{
			// This stub gives only 0 or 1, while Unity also reports values in between while an
			// operation is still loading.
			get { return finished ? 1f : 0f; }
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle
		{
			// Always null in this stub, unlike Unity, where a finished request gives the loaded
			// bundle.
			get { return null; }
		}
	}

	/// <summary>Asset bundles hold art, which the stand-in does not have: loads answer null.</summary>
	public sealed class AssetBundle : Object
	{
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest();
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return null;
		}

		public Object Load(string name)
		{
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	/// <summary>WWW: file:// URLs are read from disk at once; other URLs are fetched with HttpClient in the background.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseCookies = false });
		Task<HttpResponseMessage> request;
		byte[] data;
		string failure;
		bool finished;
		readonly Dictionary<string, string> headersReceived = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					data = File.ReadAllBytes(new Uri(url).LocalPath);
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				finished = true;
				return;
			}
			try
			{
				HttpRequestMessage message = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null)
				{
					message.Content = new ByteArrayContent(postData);
					message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (DictionaryEntry h in headers)
					{
						string key = h.Key.ToString(), value = h.Value != null ? h.Value.ToString() : "";
						if (!message.Headers.TryAddWithoutValidation(key, value) && message.Content != null)
						{
							message.Content.Headers.Remove(key);
							message.Content.Headers.TryAddWithoutValidation(key, value);
						}
					}
				}
				request = http.SendAsync(message);
			}
			catch (Exception e)
			{
				failure = e.Message;
				finished = true;
			}
		}

		public bool isDone
		{
			get
			{
				Poll();
				return finished;
			}
		}

		public string error
		{
			get
			{
				Poll();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				Poll();
				return data ?? new byte[0];
			}
		}

		public string text
		{
			get
			{
				Poll();
				return data != null ? Encoding.UTF8.GetString(data) : "";
			}
		}

		public AssetBundle assetBundle
		{
			get { return null; }
		}

		/// <summary>Response headers, names upper-cased as Unity gives them.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get
			{
				Poll();
				// Only the HTTP headers are stored here, while Unity's WWW also adds a STATUS
				// entry holding the status line.
				return headersReceived;
			}
		}

		void Poll()
		{
			if (finished || request == null || !request.IsCompleted)
			{
				return;
			}
			try
			{
				HttpResponseMessage response = request.Result;
				data = response.Content.ReadAsByteArrayAsync().Result;
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
				{
					headersReceived[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				}
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
				{
					headersReceived[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				}
				if (!response.IsSuccessStatusCode)
				{
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = (e.InnerException ?? e).Message;
			}
			finished = true;
		}

		/// <summary>
		/// Does nothing in this stub, while Unity's Dispose aborts a download still running and
		/// frees its data.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
