using System;
using UnityEngine.UI;
using UnityEngine;
using JALRERA.Utility;
using JALRERA.Manager;

namespace JALRERA.UI
{
	/// <summary>
	/// Share items.
	/// </summary>
	public class ShareItems : MonoBehaviour
	{
		[SerializeField] Button btnTwitter;
		[SerializeField] Button btnFacebook;
		[SerializeField] Button btnLINE;

		public System.Action<bool,ShareType> ShareCompletion;

		string shareText;
		/// <summary>
		/// Gets or sets the share text.
		/// </summary>
		/// <value>The share text.</value>
		public string ShareText{ get{ return shareText;} set{ shareText = value;} }
		string shareURL;
		/// <summary>
		/// Gets or sets the share URL.
		/// </summary>
		/// <value>The share URL.</value>
		public string ShareURL{ get{ return shareURL;} set{ shareURL = value;} }

		/// <summary>
		/// The take capture name.
		/// </summary>
		public string TakeCaptureName = string.Empty;

		string appendTextLINE = string.Empty;
		/// <summary>
		/// Gets or sets the append text LINE.
		/// 追加テキスト。ハッシュタグなど
		/// </summary>
		/// <value>The append text LINE.</value>
		public string AppendTextLINE{ get{ return appendTextLINE;} set{ appendTextLINE = value; } }

		UnityEngine.Texture2D shareTexture;
		/// <summary>
		/// Gets or sets the share texture.
		/// </summary>
		/// <value>The share texture.</value>
		public Texture2D ShareTexture{ get{ return shareTexture;} set{ shareTexture = value;} }

		/// <summary>
		/// Sets the share texture URL.
		/// </summary>
		/// <value>The share texture URL.</value>
		public string ShareTextureURL{ 
			set{
				// Downloads the image with a 120-second timeout; ShareTexture changes only when
				// the request completes.
				WWWClient client = new WWWClient(this,value);
				client.Timeout = 120f;
				client.OnDone = (WWW www)=>{
					shareTexture = www.texture;
				};
				client.Request();
			}
		}

		/// <summary>
		/// Raises the click share twitter event.
		/// </summary>
		public void OnClickShareTwitter()
		{
			Share(ShareType.Twitter);
		}

		/// <summary>
		/// Raises the click share facebook event.
		/// </summary>
		public void OnClickShareFacebook()
		{
			Share(ShareType.Facebook);
		}

		/// <summary>
		/// Raises the click share line event.
		/// </summary>
		public void OnClickShareLine()
		{
			Share(ShareType.LINE);
		}

		ShareType type;
		/// <summary>
		/// Share the specified type.
		/// </summary>
		/// <param name="type">Type.</param>
		void Share(ShareType type)
		{
			JALRERA.Manager.SoundManager.PlaySE("system_ok");
			// Twitter and Facebook go through an Android share intent picked by package fragment;
			// LINE opens a URL with the text escaped.
			var SUBJECT = AppData.APP_NAME_FULL;

			this.type = type;
			switch(type)
			{
			case ShareType.Twitter:
				AndroidSocialGate.StartShareIntent(SUBJECT,shareText + "\n" + shareURL,shareTexture,"twi");
				break;
			case ShareType.Facebook:
				AndroidSocialGate.StartShareIntent(SUBJECT,shareText + "\n" + shareURL,shareTexture,"facebook.katana");
				break;
			case ShareType.LINE:
				
				// The LINE message joins text, the extra text such as hashtags, and the URL on
				// separate lines.
				string url = "https://line.me/R/msg/text/?" + WWW.EscapeURL(shareText + "\n" + appendTextLINE + "\n" + shareURL);
				Application.OpenURL(url);
				break;
			default:
				break;
			}
			// Success is reported as soon as the share is handed off, not when the user actually
			// posts.
			if (ShareCompletion != null) ShareCompletion(true,this.type);
		}
	}
}
