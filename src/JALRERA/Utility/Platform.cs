using UnityEngine;

namespace JALRERA.Utility
{
	/// <summary>
	/// 実行中のOS.
	/// </summary>
	public static class Platform
	{
		/// <summary>
		/// "iOS" on the phone build of that OS, otherwise "Android" (the keys of the server's app lists and of the text ads).
		/// </summary>
		public static string OS
		{
			get { return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android"; }
		}
	}
}
