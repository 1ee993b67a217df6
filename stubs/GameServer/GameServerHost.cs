// Stand-in for the game's server: HTTP on 127.0.0.1, reading message=<json> bodies and answering as the client expects.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// The HTTP side: game, chat, pay and device-activation replies are raw gzip bytes; the server list is
	/// plain UTF-8 JSON. Start(0) picks a free port.
	/// </summary>
	public class GameServerHost
	{
		public const string GamePath = "/Swordsman/doGame";
		public const string ServerListPath = "/SwordsmanDomain/serverList";
		public const string ActivateDevicePath = "/SwordsmanDomain/activateDevice";
		public const string ChatPath = "/SwordsmanChat/chat";
		public const string PayPath = "/SwordsmanPay/";

		/// <summary>Names and texts go out as they are, not as \u escapes.</summary>
		static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		HttpListener listener;
		Thread thread;
		GameCommands commands;

		/// <summary>The answers and the facts they keep per role.</summary>
		public GameCommands Commands { get { return commands; } }
		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>tablesFolder: the game tables the answers read (src/Resources/Data).</summary>
		public void Start(int port, string tablesFolder)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			commands = new GameCommands(BaseUrl, tablesFolder);
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();
			thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null)
				return;
			listener.Close();
			listener = null;
		}

		void Listen()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = l.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath;
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd().TrimEnd('\0');
				JsonObject request = ReadMessage(body);
				Console.WriteLine("GameServer " + path + " " + body);
				if (path == ServerListPath)
				{
					Write(context, Encoding.UTF8.GetBytes(commands.ServerList().ToJsonString(JsonOptions)), "application/json");
					return;
				}
				JsonObject reply;
				if (path == GamePath)
					reply = commands.Game(request);
				else if (path == ActivateDevicePath)
					reply = commands.ActivateDevice(request);
				else if (path == ChatPath)
					reply = commands.Chat(request);
				else if (path.StartsWith(PayPath))
					reply = commands.Pay(request);
				else
				{
					context.Response.StatusCode = 404;
					context.Response.Close();
					return;
				}
				Console.WriteLine("GameServer reply " + reply.ToJsonString(JsonOptions));
				Write(context, Gzip(reply.ToJsonString(JsonOptions)), "application/octet-stream");
			}
			catch (Exception ex)
			{
				Console.WriteLine("GameServer error " + ex);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// The body is "message=" followed by the JSON as it is: it is not form-encoded, so it is not decoded.
		/// </summary>
		static JsonObject ReadMessage(string body)
		{
			const string prefix = "message=";
			string text = body.StartsWith(prefix) ? body.Substring(prefix.Length) : body;
			if (text.Trim().Length == 0)
				return new JsonObject();
			return JsonNode.Parse(text) as JsonObject ?? new JsonObject();
		}

		static byte[] Gzip(string text)
		{
			MemoryStream ms = new MemoryStream();
			using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal, true))
			{
				byte[] data = Encoding.UTF8.GetBytes(text);
				gz.Write(data, 0, data.Length);
			}
			return ms.ToArray();
		}

		static void Write(HttpListenerContext context, byte[] bytes, string contentType)
		{
			context.Response.StatusCode = 200;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
