// The start: plays the engine's part for the game. Sets the data folder, starts the stand-in for
// the game's server (unless a server URL is given), loads the boot scene, runs the frame loop for
// a stretch of simulated time, then quits so that the game saves.
//   dotnet run --project example -- [data folder] [seconds] [server URL]
using System;
using System.IO;
using UnityEngine;
using GameServer;
using JALRERA.Utility;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var folder = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
			var seconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 30f;
			using var server = args.Length > 2 ? null : new LocalServer();
			AppData.ServerURL = server?.Url ?? args[2];

			Console.WriteLine("Data folder: " + folder);
			Console.WriteLine("Server: " + AppData.ServerURL);
			Scenes.Start(folder);
			Player.Run(seconds);
			Player.Quit();
			Console.WriteLine(Player.Exceptions.Count == 0 ? "Quit after " + Time.time.ToString("F1") + " s." : Player.Exceptions.Count + " exception(s); see the log above.");
			return Player.Exceptions.Count == 0 ? 0 : 1;
		}
	}
}
