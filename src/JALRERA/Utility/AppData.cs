/*
 * Holds the app's fixed texts and link targets: name, version, support address, social links,
 * store pages and partner sites. The server addresses are properties built from ServerURL on every
 * read, and ServerURL is a plain static field, so changing it at run time moves every derived
 * address with it.
 */
using System.Collections.Generic;

namespace JALRERA.Utility
{
	/// <summary>
	/// アプリの定数.
	/// </summary>
	public static class AppData
	{
		public const string APP_NAME_FULL = "メイドと仔猫の館";
		public const string BUNDLE_VERSION = "1.0.0";

		public const string MAIL_SUPPORT = "support@game.example";

		/// <summary>
		/// SNSアプリで開くアカウントのスキーム.
		/// </summary>
		public const string SCHEME_TWITTER = "sns://user?screen_name=maid_kitten";
		public const string URL_TWITTER = "https://sns.example/maid_kitten";

		public const string URL_APP_PAGE = "https://game.example/";

		/// <summary>
		/// Joined at compile time, so the share text ends with the app page address on its own
		/// line.
		/// </summary>
		public const string SHARE_MESSAGE = "メイドと仔猫の館で起こる不思議な物語を一緒に楽しもう！\n#メイドと仔猫の館\n" + URL_APP_PAGE;
		public const string URL_APP_STORE = "https://store.example/apps/maid-kitten";

		public const string URL_LINE_STAMP = "https://stickers.example/maid-kitten";
		public const string URL_LINE_STAMP_SQ = "https://stickers.example/studio";
		public const string URL_NAZOQ_COM = "https://quiz.example/";
		public const string URL_SINARIO_WRITER = "https://writer.example/";
		public const string URL_SQ_INC = "https://studio.example/";

		/// <summary>
		/// 開発元のアプリ一覧 (OS別).
		/// </summary>
		public static readonly Dictionary<string, string> URL_SQ_APP_STORES = new Dictionary<string, string>()
		{
			{ "iOS", "https://store.example/ios/developer/studio" },
			{ "Android", "https://store.example/android/developer/studio" },
		};

		/// <summary>
		/// ゲームのサーバー (末尾にスラッシュなし).
		/// </summary>
		public static string ServerURL = "https://server.game.example";

		/// <summary>
		/// お知らせ情報 (url, review, show_splash, close).
		/// </summary>
		public static string URL_JSON_INFO
		{
			// ServerURL has no trailing slash, so each path here begins with one.
			get { return ServerURL + "/json/info.json"; }
		}

		/// <summary>
		/// おすすめアプリ情報.
		/// </summary>
		public static string URL_JSON_PR_APP
		{
			get { return ServerURL + "/json/pr_app.json"; }
		}

		/// <summary>
		/// シェア画像.
		/// </summary>
		public static string URL_IMAGE_ICON
		{
			get { return ServerURL + "/images/icon.png"; }
		}

		/// <summary>
		/// アセットバンドルの配信元.
		/// </summary>
		public static string URL_ASSETBUNDLE
		{
			// Ends with a slash so that a bundle name can be appended directly.
			get { return ServerURL + "/AssetBundles/"; }
		}
	}
}
