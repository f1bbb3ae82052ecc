using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Utility;

namespace JALRERA.UI
{

	/// <summary>
	/// Sqapp data.
	/// </summary>
	[Serializable]
	public class SQAppData
	{
		public string title;
		public string url;
		public string icon;
	}
	[Serializable]
	public class SQAppDataPlatform
	{
		public List<SQAppData> iOS;
		public List<SQAppData> Android;
	}


	/// <summary>
	/// User interface JALRERA.
	/// </summary>
	public class SQApps : ContentChildren
	{
		public Image imgAppIcon;
		public Text txtAppTitle;

		System.Collections.IDictionary _appData;

		/// <summary>
		/// Sets the app data.
		/// </summary>
		/// <value>The app data.</value>
		public System.Collections.IDictionary appData{
			set{
				_appData = value;

				// Expects the keys "title", "icon" and "url"; the icon stays hidden until its
				// texture has loaded.
				txtAppTitle.text = _appData["title"] as string;

				imgAppIcon.enabled = false;
				imgAppIcon.LoadingTexture(_appData["icon"] as string,()=>{	imgAppIcon.enabled = true;});
			}
		}

		/// <summary>
		/// Raises the click URL event.
		/// </summary>
		public void OnClickURL(){
			JALRERA.Manager.SoundManager.PlaySE("system_ok");
			// Needs appData to have been set first, or this dereferences null.
			Application.OpenURL(_appData["url"] as string);
		}

	}
}
