// The start: plays the engine's part for the game. Sets the data folder, starts the stand-in for
// the game's server (unless a server URL is given), loads the boot scene, runs the frame loop for
// a stretch of simulated time (typing its console input into the game), then quits so that the
// game saves.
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
			// The keyboard: each line of the console input is typed into the input field on screen,
			// and at the end of input an empty one.
			string line = "";
			while (line != null && Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<UnityEngine.UI.InputField>() != null, seconds - Time.time))
			{
				line = Console.ReadLine();
				Player.Type(line ?? "");
				Player.Step();
			}
			Player.Run(seconds - Time.time);
			Player.Quit();
			Console.WriteLine(Player.Exceptions.Count == 0 ? "Quit after " + Time.time.ToString("F1") + " s." : Player.Exceptions.Count + " exception(s); see the log above.");
			return Player.Exceptions.Count == 0 ? 0 : 1;
		}
	}
}
