// Stand-in for the Fabric Answers analytics SDK in the game's build: each event is written to
// the log and kept in a list, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers
{
	public static class Answers
	{
		static readonly List<string> logged = new List<string>();

		/// <summary>The events logged so far, one line each.</summary>
		public static IList<string> Logged { get { return logged.AsReadOnly(); } }

		public static void LogPurchase(decimal? price, string currency, bool? success, string itemName,
			string itemType, string itemId, Dictionary<string, object> customAttributes)
		{
			Log(string.Format("Purchase price={0} currency={1} success={2} itemName={3} itemType={4} itemId={5}",
				price, currency, success, itemName, itemType, itemId));
		}

		public static void LogContentView(string contentName, string contentType, string contentId,
			Dictionary<string, object> customAttributes)
		{
			Log(string.Format("ContentView name={0} type={1} id={2}", contentName, contentType, contentId));
		}

		static void Log(string line)
		{
			logged.Add(line);
			Debug.Log("Answers: " + line);
		}
	}
}
