using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Game.Tests
{
	/// <summary>A small HTTP server on this machine that serves fixed files by path; the game's
	/// server setting (AppData.ServerURL) is pointed at it.</summary>
	public sealed class LocalServer : IDisposable
	{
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
		public LocalServer Add(string path, byte[] data) { Files[path] = data; return this; }

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch { return; }
				var path = ctx.Request.Url.AbsolutePath;
				lock (Requests) Requests.Add(path);
				if (Files.TryGetValue(path, out var data))
				{
					ctx.Response.StatusCode = 200;
					await ctx.Response.OutputStream.WriteAsync(data, 0, data.Length);
				}
				else ctx.Response.StatusCode = 404;
				ctx.Response.Close();
			}
		}

		public void Dispose() { listener.Stop(); listener.Close(); }
	}
}
