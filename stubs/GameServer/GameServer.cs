// Stand-in for the game server: answers each POST /<path>/ with the file <data>/<path>.json, else {"_result":0}.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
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
		string reply = "{\"_result\":0}";
		if (path.Length > 0 && !path.Contains("..") && File.Exists(file))
			reply = File.ReadAllText(file);

		Console.WriteLine("GameServer: " + context.Request.HttpMethod + " /" + path + "/ " + body + " -> " + (File.Exists(file) ? path + ".json" : "{\"_result\":0}"));

		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.ContentType = "application/json";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.OutputStream.Close();
	}
}
