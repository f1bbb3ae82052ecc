using System;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Utility;

namespace JALRERA.UI
{
	public static class TextAD
	{
		public const string PrefKeyTextAD = "PrefKey.TextAD";
		public const string PrefKeyTextADIndex = "PrefKey.TextADIndex";

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="JALRERA.UI.TextAD"/> can show.
		/// </summary>
		/// <value><c>true</c> if can show; otherwise, <c>false</c>.</value>
		public static bool CanShow{
			get{
				
				Debug.Log(PlayerPrefs.GetString(PrefKeyTextAD) + " : " + 
					DateTime.Now.ToShortDateString());
				// True unless today's short date is stored, so a day is compared as text in the
				// current culture's format.
				return PlayerPrefs.GetString(PrefKeyTextAD) != DateTime.Now.ToShortDateString();
			}
			set{
				if (value) {
					// Stores today's date when set to true, which hides the ad until the date
					// changes; false removes the key so it shows again.
					PlayerPrefs.SetString(PrefKeyTextAD, DateTime.Now.ToShortDateString());
				} else {
					PlayerPrefs.DeleteKey(PrefKeyTextAD);
				}
			}
		}

		public static int Index{
			// Next ad to show, 0 when never stored.
			get{ return PlayerPrefs.GetInt(PrefKeyTextADIndex,0);}
			set{ PlayerPrefs.SetInt(PrefKeyTextADIndex,value);}
		}
	}
}
