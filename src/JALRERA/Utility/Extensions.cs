/*
 * Extension helpers used across the game: a random pick from a list, number text with thousands
 * separators, clearing a transform's children, setting a layer on a whole hierarchy, loading a web
 * image into a UI Image, and fitting a UniWebView to an area given in canvas units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Utility
{
	/// <summary>
	/// 拡張メソッド.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// ランダムに一つ取得する.
		/// </summary>
		public static T RandomGet<T>(this List<T> list)
		{
			// The integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
			// An empty list makes list[0] throw.
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// 桁区切りの数字.
		/// </summary>
		public static string Numbers(this int value)
		{
			// With the invariant culture, 1234567 gives "1,234,567" and 0 gives "0" on every
			// device.
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 桁区切りの整数.
		/// </summary>
		public static string Numbers(this float value)
		{
			// The format has no decimals, so the value is rounded: 1234.6 gives "1,235".
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 子を全て破棄する.
		/// </summary>
		public static void RemoveChildrens(this Transform transform)
		{
			// Counts down from the last child so that the remaining indices stay valid even if
			// children leave the list along the way.
			for (int i = transform.childCount - 1; 0 <= i; i--)
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// 子も含めてレイヤーを変更する.
		/// </summary>
		public static void ChangeLayer(this GameObject obj, string layerName)
		{
			// Recurses depth-first, so every descendant ends up with the same layer.
			obj.layer = LayerMask.NameToLayer(layerName);
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				obj.transform.GetChild(i).gameObject.ChangeLayer(layerName);
			}
		}

		/// <summary>
		/// 画像をダウンロードして表示する.
		/// </summary>
		public static void LoadingTexture(this Image image, string url, Action onComplete)
		{
			// The coroutine runs on the image itself, so it stops if the image's object is
			// deactivated or destroyed.
			image.StartCoroutine(_LoadingTexture(image, url, onComplete));
		}

		static IEnumerator _LoadingTexture(Image image, string url, Action onComplete)
		{
			WWW www = new WWW(url);
			while (!www.isDone)
			{
				yield return null;
			}

			// If the download fails, nothing is shown and onComplete is not called.
			if (string.IsNullOrEmpty(www.error))
			{
				Texture2D texture = www.texture;
				image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				if (onComplete != null) onComplete();
			}
		}

		/// <summary>
		/// WebViewの表示範囲を設定する.
		/// </summary>
		public static void AutoWebViewInsets(this UniWebView webView, RectTransform canvas, int top, int bottom, Vector2 size)
		{
			// Converts canvas units to screen pixels. For example, a 1080 by 1920 screen over a
			// 540 by 960 canvas gives a scale of 2 on both axes.
			float scaleX = Screen.width / canvas.rect.width;
			float scaleY = Screen.height / canvas.rect.height;

			// Centres the area horizontally. With a scale of 2, a width of 500 gives (1080 - 1000)
			// / 2 = 40 pixels on each side.
			int side = (int)((Screen.width - size.x * scaleX) / 2f);
			int insetTop = (int)(top * scaleY);
			// Uses whichever is larger: the requested bottom, or the space left below the area.
			// With top 100, height 600 and a scale of 2, that is 1920 - 1400 = 520, which beats a
			// bottom of 50 scaled to 100.
			int insetBottom = (int)Mathf.Max(bottom * scaleY, Screen.height - (top + size.y) * scaleY);

			webView.insets = new UniWebViewEdgeInsets(insetTop, side, insetBottom, side);
		}
	}
}
