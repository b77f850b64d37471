// Stand-in for the game server: answers each POST /<path>/ with the file <data>/<path>.json, else {"_result":0}.
// A file may hold a list of replies, each chosen by its "_when"; "{{_name}}" takes the request's field _name
// and "{{today-N}}" the date N days before the game's today (UTC+9). It keeps no state and no game rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

public class GameServer : IDisposable
{
	// The answer when no file, or no reply of a file's list, fits the request.
	private const string NO_REPLY = "{\"_result\":0}";

	private HttpListener _listener;
	private Thread _thread;
	private string _dir;

	public int Port { get; private set; }

	public static GameServer Start(int port, string dir)
	{
		GameServer server = new GameServer();
		server.Port = port;
		server._dir = Path.GetFullPath(dir);
		server._listener = new HttpListener();
		server._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server._listener.Start();
		server._thread = new Thread(server.Loop);
		server._thread.IsBackground = true;
		server._thread.Start();
		return server;
	}

	public static int Main(string[] args)
	{
		int port = 5080;
		string dir = Path.Combine(AppContext.BaseDirectory, "data");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") dir = args[++i];
		}
		GameServer server = Start(port, dir);
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ with data " + server._dir);
		server._thread.Join();
		return 0;
	}

	public void Stop()
	{
		try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
	}

	public void Dispose()
	{
		Stop();
	}

	private void Loop()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try { context = _listener.GetContext(); }
			catch (Exception) { return; }
			try { Answer(context); }
			catch (Exception e) { Console.WriteLine("GameServer error: " + e.Message); }
		}
	}

	private void Answer(HttpListenerContext context)
	{
		string body;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			body = reader.ReadToEnd();

		string path = context.Request.Url.AbsolutePath.Trim('/');
		string file = Path.Combine(_dir, path.Replace('/', Path.DirectorySeparatorChar) + ".json");
		string reply = NO_REPLY;
		if (path.Length > 0 && !path.Contains("..") && File.Exists(file))
			reply = Fill(JsonNode.Parse(File.ReadAllText(file)), body.Length > 0 ? JsonNode.Parse(body) : null);

		Console.WriteLine("GameServer: " + context.Request.HttpMethod + " /" + path + "/ " + body + " -> " + (File.Exists(file) ? path + ".json" : NO_REPLY));

		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.ContentType = "application/json";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.OutputStream.Close();
	}

	// The reply for this request: of a list, the first whose "_when" fields all equal the request's.
	private static string Fill(JsonNode reply, JsonNode request)
	{
		if (reply is JsonArray list)
		{
			reply = null;
			foreach (JsonNode candidate in list)
			{
				JsonObject when = candidate["_when"] as JsonObject;
				bool match = true;
				if (when != null)
					foreach (var field in when)
						match = match && JsonNode.DeepEquals(Field(request, field.Key), field.Value);
				if (match)
				{
					reply = candidate.DeepClone();
					reply.AsObject().Remove("_when");
					break;
				}
			}
			if (reply == null)
				return NO_REPLY;
		}
		return Replace(reply, request).ToJsonString();
	}

	private static JsonNode Replace(JsonNode node, JsonNode request)
	{
		if (node is JsonObject obj)
		{
			foreach (string key in new List<string>(((IDictionary<string, JsonNode>)obj).Keys))
			{
				JsonNode replaced = Replace(obj[key], request);
				if (replaced != obj[key])
					obj[key] = replaced;
			}
		}
		else if (node is JsonArray array)
		{
			for (int i = 0; i < array.Count; i++)
			{
				JsonNode replaced = Replace(array[i], request);
				if (replaced != array[i])
					array[i] = replaced;
			}
		}
		else if (node is JsonValue value && value.TryGetValue(out string text))
		{
			Match today = Regex.Match(text, @"^\{\{today-(\d+)\}\}$");
			if (today.Success)
				return DateTime.UtcNow.AddHours(9).Date.AddDays(-int.Parse(today.Groups[1].Value)).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
			Match name = Regex.Match(text, @"^\{\{(\w+)\}\}$");
			JsonNode found = name.Success ? Field(request, name.Groups[1].Value) : null;
			if (found != null)
				return found.DeepClone();
		}
		return node;
	}

	// The request's field of that name at the shallowest depth, or null.
	private static JsonNode Field(JsonNode node, string name)
	{
		Queue<JsonNode> queue = new Queue<JsonNode>();
		queue.Enqueue(node);
		while (queue.Count > 0)
		{
			JsonNode next = queue.Dequeue();
			if (next is JsonObject obj)
			{
				if (obj.ContainsKey(name))
					return obj[name];
				foreach (var field in obj)
					queue.Enqueue(field.Value);
			}
			else if (next is JsonArray array)
			{
				foreach (JsonNode item in array)
					queue.Enqueue(item);
			}
		}
		return null;
	}
}
