using System;
using Google2u;
using UnityEngine;
using JALRERA.Manager;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// ダイヤ画像を取得する.
		/// </summary>
		/// <returns>The sprite.</returns>
		/// <param name="row">Row.</param>
		public static Sprite LoadSprite(this DiasRow row)
		{
			// Every Dia row shares one sprite.
			return AssetsManager.LoadingAsset<Sprite>("sprites/shop", "Dia");
		}
		
		/// <summary>
		/// ダイヤ画像を取得する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void LoadSprite(this DiasRow row, Action<Sprite> onCompletion)
		{
			AssetsManager.LoadingAsset<Sprite>("sprites/shop", "Dia", onCompletion);
		}
	}
}
