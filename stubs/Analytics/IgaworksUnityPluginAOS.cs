// Stand-in for the IGAWorks analytics plugin (Android) in the game's build: each call is written
// to the log and kept in a list, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		static readonly List<string> logged = new List<string>();

		/// <summary>The calls logged so far, one line each.</summary>
		public static IList<string> Logged { get { return logged.AsReadOnly(); } }

		public static void InitPlugin()
		{
			Log("InitPlugin");
		}

		public static class Common
		{
			public static void startApplication() { Log("startApplication"); }
			public static void startSession() { Log("startSession"); }
			public static void endSession() { Log("endSession"); }
		}

		public static class Adbrix
		{
			public static void firstTimeExperience(string name) { Log("firstTimeExperience " + name); }
			public static void retention(string name) { Log("retention " + name); }
			public static void retention(string name, string param) { Log("retention " + name + " " + param); }
			public static void buy(string name) { Log("buy " + name); }
			public static void buy(string name, string param) { Log("buy " + name + " " + param); }

			public static void purchase(string orderId, string productId, string productName, double price,
				int quantity, string currencyString, string category)
			{
				Log(string.Format("purchase orderId={0} productId={1} productName={2} price={3} quantity={4} currency={5} category={6}",
					orderId, productId, productName, price, quantity, currencyString, category));
			}
		}

		static void Log(string line)
		{
			logged.Add(line);
			Debug.Log("IGAWorks: " + line);
		}
	}
}
