using UnityEngine;

namespace JALRERA.Utility
{
	/// <summary>
	/// 実行中のOS.
	/// </summary>
	public static class Platform
	{
		/// <summary>
		/// "iOS" on iPhone, otherwise "Android".
		/// </summary>
		public static string OS
		{
			get { return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android"; }
		}
	}
}
