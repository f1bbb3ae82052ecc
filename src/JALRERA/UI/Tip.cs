using System;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Utility;

namespace JALRERA.UI
{
	public static class Tip
	{
		public const string PrefKeyTips = "PrefKey.Tips";
		public const string PrefKeyTipsIndex = "PrefKey.TipsIndex";

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="JALRERA.UI.Tip"/> can show.
		/// </summary>
		/// <value><c>true</c> if can show; otherwise, <c>false</c>.</value>
		public static bool CanShow{
			get{
				
				Debug.Log(PlayerPrefs.GetString(PrefKeyTips) + " : " + 
					DateTime.Now.ToShortDateString());
				// Same daily rule as the text ads: hidden while the stored date text equals
				// today's short date.
				return PlayerPrefs.GetString(PrefKeyTips) != DateTime.Now.ToShortDateString();
			}
			set{
				if (value) {
					// true stores today's date, hiding tips until the date changes; false deletes
					// the key.
					PlayerPrefs.SetString(PrefKeyTips, DateTime.Now.ToShortDateString());
				} else {
					PlayerPrefs.DeleteKey(PrefKeyTips);
				}
			}
		}

		public static int Index{
			// Defaults to 0 when the key has never been written.
			get{ return PlayerPrefs.GetInt(PrefKeyTipsIndex,0);}
			set{ PlayerPrefs.SetInt(PrefKeyTipsIndex,value);}
		}
	}
}
