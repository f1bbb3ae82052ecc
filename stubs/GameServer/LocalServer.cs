// Stand-in for the game's own server (information and promoted-app JSON, the share icon, the
// asset bundles): a small HTTP server on a free loopback port that serves the plain files of a
// folder by path (a folder's path lists the files under it) and answers 404 for the rest. Answers set in
// Files are served before the folder's files; a null answer is a 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class LocalServer : IDisposable
	{
		/// <summary>The files beside this stand-in, copied next to the program that runs it.</summary>
		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "GameServer", "files");

		readonly HttpListener listener = new HttpListener();
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
		public readonly List<string> Requests = new List<string>();
		public string Url { get; }

		public LocalServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			Task.Run(Serve);
		}

		public LocalServer Add(string path, string text) { Files[path] = Encoding.UTF8.GetBytes(text); return this; }

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch { return; }
				var path = ctx.Request.Url.AbsolutePath;
				lock (Requests) Requests.Add(path);
				var data = Find(path);
				if (data != null)
				{
					ctx.Response.StatusCode = 200;
					await ctx.Response.OutputStream.WriteAsync(data, 0, data.Length);
				}
				else ctx.Response.StatusCode = 404;
				ctx.Response.Close();
			}
		}

		byte[] Find(string path)
		{
			if (Files.TryGetValue(path, out var data)) return data;
			var local = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
			if (File.Exists(local)) return File.ReadAllBytes(local);
			if (!Directory.Exists(local)) return null;
			var names = Directory.GetFiles(local, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(local, f).Replace('\\', '/')).OrderBy(n => n);
			return Encoding.UTF8.GetBytes(string.Join("\n", names));
		}

		public void Dispose() { listener.Stop(); listener.Close(); }
	}
}
