/*
 * Acts as the app-wide singleton that sets up ads, purchases and debug UI at startup, and shows
 * the quit dialog when Escape is released. Static helpers reach the scene instance through
 * Instance to run coroutines for delayed calls, screen captures and network requests. Network
 * failures show retry or error dialogs according to which callbacks the caller passes. One-shot
 * flags kept in PlayerPrefs control the end roll, the review-reward prompt and the once-a-day
 * information panel. Banner and movie ads are shown only after the tutorial is completed, and
 * movie ad results reach callers through static completion delegates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JALRERA.Utility;
using JALRERA.UI;
using ChartboostSDK;
using MiniJSON;

namespace JALRERA.Manager{

	/// <summary>
	/// Every static member here goes through Instance or instance, so the SystemManager object must
	/// exist in the scene before any of them is called.
	/// </summary>
	public class SystemManager : SingletonMonoBehaviour<SystemManager> {

		/// <summary>
		/// Start switches DebugCanvas on or off with Debug.isDebugBuild. ShowHeaderAD and
		/// ShowFooterAD switch the two banner objects together with the matching SDK banner.
		/// </summary>
		[Header ("DEBUG: AD")]
		/// <summary>
		/// デバッグcanvs
		/// </summary>
		public GameObject DebugCanvas;
		/// <summary>
		/// バナー広告header
		/// </summary>
		public GameObject BannerHeaderAD;
		/// <summary>
		/// バナー広告footer
		/// </summary>
		public GameObject BannerFootorAD;
		/// <summary>
		/// インタースティシャル広告
		/// </summary>
		public GameObject InterstitialAD;
		/// <summary>
		/// These utilities are exposed to other code through the static ADF, ADFMovie and
		/// ADFMovieInters properties below.
		/// </summary>
		[Header ("AD: Adfurikun")]
		public AdfurikunUtility _adfurikun;
		public AdfurikunMovieRewardUtility _adfurikunMovie;
		public AdfurikunMovieInterstitialUtility _adfurikunMovieInters;

		public delegate void ADFMovieInterstitalDelegate(AdfurikunMovieInterstitialUtility.ADF_MovieStatus status);
		/// <summary>
		/// AdfurikunMovieInterstitialAdStart stores the caller's completion here after it starts a
		/// movie. MovieInterstitialCallback then invokes it. Nothing clears it afterwards.
		/// </summary>
		public static ADFMovieInterstitalDelegate ADFMovieInterstitalCompletion;

		public delegate void ADFMovieDelegate(AdfurikunMovieRewardUtility.ADF_MovieStatus status);
		/// <summary>
		/// AdfurikunMovieAdStart stores the caller's completion here after it starts a reward
		/// movie. MovieRewardCallback then invokes it.
		/// </summary>
		public static ADFMovieDelegate ADFMovieCompletion;

		public static AdfurikunUtility ADF{
			get{ return Instance._adfurikun; }
		}
		public static AdfurikunMovieRewardUtility ADFMovie{
			get{ return Instance._adfurikunMovie; }
		}
		public static AdfurikunMovieInterstitialUtility ADFMovieInters{
			get{ return Instance._adfurikunMovieInters; }
		}

		/// <summary>
		/// ストア初期化完了
		/// </summary>
		public static event Action InitHandler = ()=> {};

		/// <summary>
		/// This is raised from the purchase callback in Start with the product id, after the
		/// purchase has been logged.
		/// </summary>
		public static event Action<string> PurchaseCompleteHandler = (s)=> {};

		/// <summary>
		/// This is read through CheckCloseDetailDialog. The empty default subscriber returns false.
		/// </summary>
		public static event Func<bool> CloseDetailDalogHandler = ()=> { return false; };

		/// <summary>
		/// The Escape key shows the quit dialog only when the check returns true; with several
		/// subscribers only the last one's result counts.
		/// </summary>
		public static event Func<bool> QuitCheckHandler = ()=> { return true; };

		/// <summary>
		/// Start registers this object with both movie ad utilities and sets up the purchase
		/// callback before raising InitHandler. Anything that subscribes to InitHandler after Start
		/// has run misses that call.
		/// </summary>
		void Start(){
			
			DebugCanvas.SetActive (Debug.isDebugBuild);

			ADFMovie.setMovieRewardSrcObject (this.gameObject);
			ADFMovieInters.setMovieInterstitialSrcObject (this.gameObject);

			AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;

			// Initialize the IAP Manager.
			PurchaseManager.Init((string productId)=>{
				// The product is looked up by id, and the dictionary indexer throws if the id is
				// absent. The price string is parsed as a float in the current culture and then
				// cast to decimal, so "120" is logged as 120.
				ProductItem product = PurchaseManager.Instance.ProductList[productId];
				Fabric.Answers.Answers.LogPurchase (
					(decimal)float.Parse(product.price),
					product.currencyCode,
					true,
					product.title,
					"Dia",
					product.id,
					null
				);
				PurchaseCompleteHandler (productId);
			});

			// InitHandler runs right after PurchaseManager.Init has been called.
			InitHandler ();
			// Chartboost then caches ads on its own. Failures to load an interstitial are only
			// logged.
			Chartboost.setAutoCacheAds (true);
			Chartboost.didFailToLoadInterstitial += (CBLocation arg1, CBImpressionError arg2) => {
				Debug.LogFormat ("Chartboost: [{0}: {1}]",new object[]{arg1.ToString(),arg2.ToString()});
			};
		}
		void Update(){
			// GetKeyUp is true only in the frame the key is released, so a single press opens one
			// dialog. Unity maps the Android back button to Escape.
			if (Input.GetKeyUp (KeyCode.Escape)) {
				Debug.Log ("KeyCode.Escape");
				if (QuitCheckHandler ()) {
					ShowQuitDialog ();
				}
			}
		}

		/// <summary>
		/// OpenTwitter.
		/// </summary>
		/// <param name="url">URL.</param>
		public static void OpenTwitter(string url){
			CantSchemeOpenTwitter(url);
		}

		/// <summary>
		/// The Twitter web URL opens only when url equals AppData.SCHEME_TWITTER. Any other value
		/// does nothing.
		/// </summary>
		public static void CantSchemeOpenTwitter(string url){
			if (url == AppData.SCHEME_TWITTER) {
				Application.OpenURL (AppData.URL_TWITTER);
			}
		}

		void OnPackageCheckResult(AN_PackageCheckResult result) {
			if(result.IsSucceeded) {
				string packageName = result.packageName;
			}
		}

		/// <summary>
		/// Calls the wait for one frame.
		/// </summary>
		/// <param name="act">Act.</param>
		public static void CallWaitForOneFrame(Action act){
			// The coroutine runs on the singleton, so act is delayed by one frame and then runs
			// there.
			SystemManager.Instance.StartCoroutine (DoCallWaitForOneFrame (act));
		}

		static IEnumerator DoCallWaitForOneFrame(Action act){
			// Yielding 0 waits one frame, the same as yielding null.
			yield return 0;
			act ();
		}

		/// <summary>
		/// Calls the wait for seconds.
		/// </summary>
		/// <param name="seconds">Seconds.</param>
		/// <param name="act">Act.</param>
		public static void CallWaitForSeconds(float seconds , Action act){
			SystemManager.Instance.StartCoroutine (DoCallWaitForSeconds (seconds,act));
		}

		static IEnumerator DoCallWaitForSeconds(float seconds ,Action act){
			// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the action waits
			// until time resumes.
			yield return new WaitForSeconds (seconds);
			act ();
		}

		/// <summary>
		/// This returns false when no handler is attached. With several subscribers, only the last
		/// one's result is returned.
		/// </summary>
		public static bool CheckCloseDetailDialog(){
			if(CloseDetailDalogHandler!=null){
				return CloseDetailDalogHandler ();
			}
			return false;
		}

		IEnumerator LoadingCapture(string name , Action<Texture2D> onCompletion){
			WWW www = new WWW ("file://" + GetScreenShotPath(name));
			Debug.Log(www.url);
			while(!www.isDone){
				yield return null;
			}
			onCompletion (www.texture);
		}

		/// <summary>
		/// Android and iPhone use persistentDataPath plus "/datas/" plus the name, and other
		/// platforms use DataPath.BaseDirectory() instead. For example, "a.png" on Android becomes
		/// persistentDataPath + "/datas/a.png".
		/// </summary>
		static string GetScreenShotPath(string name){
			string path = string.Empty;
			switch (Application.platform) {
			case RuntimePlatform.Android:
				path = Application.persistentDataPath + "/datas/" + name;
				break;
			case RuntimePlatform.IPhonePlayer:
				path = Application.persistentDataPath + "/datas/" + name;
				break;
			default:
				path = DataPath.BaseDirectory () + "/datas/" + name;
				break;
			}
			return path;
		}

		/// <summary>
		/// This runs _TakeCapture on the singleton and forwards the finished texture to
		/// onCompletion.
		/// </summary>
		public static void TakeCapture(string name , Action<Texture2D> onCompletion){
			SystemManager.Instance.StartCoroutine (SystemManager.Instance._TakeCapture ((tex) => {
				onCompletion(tex);
			}));
		}

		IEnumerator _TakeCapture(Action<Texture2D> onCompletion){
			// ReadPixels needs the frame to be fully rendered, so the read waits for the end of
			// the frame.
			yield return new WaitForEndOfFrame ();
			// The texture is 167 pixels shorter than the screen, and ReadPixels counts y from the
			// bottom edge, so the bottom 167 rows are left out. For example, a 1080x1920 screen
			// gives a 1080x1753 texture.
			Texture2D tex = new Texture2D (Screen.width, Screen.height-167);
			tex.ReadPixels (new Rect (0, 167, Screen.width, Screen.height-167), 0, 0);
			// Apply uploads the pixels that were read so the texture can be drawn.
			tex.Apply ();
			onCompletion (tex);
		}

		/// <summary>
		/// IGAWorksManager.Session(false) is called before the dialog appears. No calls
		/// Session(true) again, and Yes quits the application.
		/// </summary>
		public static void ShowQuitDialog(){
			IGAWorksManager.Session (false);
			string msg = string.Format ("「{0}」を\n終了しますか？",AppData.APP_NAME_FULL);
			DefaultDialog dialog = DefaultDialog.Create(DialogStyle.YesNo,msg);
			dialog.SetButtonYes (string.Empty, ()=>{
				Application.Quit();
			});
			dialog.SetButtonNo (string.Empty, ()=>{ IGAWorksManager.Session (true); });
			dialog.Show ();
		}

		/// <summary>
		/// When Cancel is given, the dialog is Yes/No with Retry and Cancel buttons. Without Cancel
		/// it is OK-only, and its single button is labelled for retry and runs Retry if there is
		/// one. An empty title falls back to the default network-error text.
		/// </summary>
		public static void ShowNetWorkRetryDialog(string title = "" , Action Retry = null , Action Cancel = null){
			DefaultDialog dialog = DefaultDialog.Create(
				(Cancel != null) ? DialogStyle.YesNo : DialogStyle.OK,
				(title == string.Empty) ? "ネットワークエラー" : title );
			dialog.SetButtonYes ("リトライ", ()=>{
				if(Retry != null){ Retry(); }
			});
			if(Cancel != null){ dialog.SetButtonNo ("キャンセル", ()=>{ Cancel(); }); }
			dialog.Show ();
		}

		/// <summary>
		/// This shows an OK-only dialog, and an empty title uses the default connection-error text.
		/// OK runs on the button only if it is given.
		/// </summary>
		public static void ShowNetWorkErrorDialog(string title = "" , Action OK = null){
			DefaultDialog dialog = DefaultDialog.Create(
				DialogStyle.OK,
				(title == string.Empty) ? "ネットワーク接続エラー\nネットワーク環境を確認してください。" : title );
			dialog.SetButtonYes (string.Empty, ()=>{ if(OK != null){ OK(); } });
			dialog.Show ();
		}

		/// <summary>
		/// The same precedence applies to no connection, OnFail and OnDisposed. The caller's own
		/// handler wins. Failing that, if retry is true, a retry dialog calls NetworkConnection
		/// again with the same arguments and so builds a new WWWClient. Otherwise a plain error
		/// dialog appears. Done is called only from OnDone.
		/// </summary>
		public static void NetworkConnection(string url , Action<WWW> Done , bool retry = true , Action ConnectError = null , Action<WWW> Fail = null , Action Disposed = null){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				if(ConnectError != null){ ConnectError(); }
				else if (retry) { ShowNetWorkRetryDialog (string.Empty, () => { NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed); }); }
				else{ ShowNetWorkErrorDialog (string.Empty); }
			}else {
				DebugEx.EditorCode (()=>{
					Debug.Log ("Network Connection: [" + url + "]");
				});
				WWWClient wc = new WWWClient (SystemManager.instance, url);
				wc.Timeout = 120f;
				wc.OnDone = (WWW www) => {
					DebugEx.EditorCode (()=>{
						Debug.Log ("Network Connection Result: [" + www.text + "]");
					});
					if(Done != null){ Done(www); }
				};
				wc.OnFail = (WWW www) => {
					if(Fail != null){ Fail(www); }
					else if (retry) { ShowNetWorkRetryDialog (string.Empty, () => { NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed); }); }
					else{ ShowNetWorkErrorDialog (string.Empty); }
				};
				wc.OnDisposed = ()=>{
					if(Disposed != null){ Disposed(); }
					else if (retry) { ShowNetWorkRetryDialog (string.Empty, () => { NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed); }); }
					else{ ShowNetWorkErrorDialog (string.Empty); }
				};
				wc.Request ();
			}
		}

		/// <summary>
		/// This is one-shot across launches. The first call stores 1 and returns true, and every
		/// later call returns false.
		/// </summary>
		public static bool CanProvideEndRoll(){
			if (PlayerPrefs.GetInt ("PrefKey.EndRoll", 0) != 1) {
				PlayerPrefs.SetInt ("PrefKey.EndRoll", 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// This needs CanReview set to 1 (written by ShowInformation) and no reward given yet. The
		/// stored review level, which defaults to startLevel, must be no more than both maxLevel
		/// and currentLevel. With defaults and nothing stored, currentLevel 3 gives false and 4
		/// gives true.
		/// </summary>
		public static bool CanProvideAppReviewReward(int currentLevel,int startLevel = 4,int maxLevel = 10){
			if (PlayerPrefs.GetInt ("PrefKey.CanReview", 0) == 1 && 
				PlayerPrefs.GetInt ("PrefKey.ReviewRewarded", 0) != 1 && 
				PlayerPrefs.GetInt ("PrefKey.ReviewLevel", startLevel) <= maxLevel && 
				PlayerPrefs.GetInt ("PrefKey.ReviewLevel", startLevel) <= currentLevel) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shows the provide app review dialog.
		/// </summary>
		/// <param name="onReward">On reward.</param>
		public static void ShowProvideAppReviewDialog(Action onReward , Action onClose){
			// Each time the dialog opens, the stored level goes up by one, so the next prompt
			// waits a level longer. With nothing stored this becomes 5. The default here is a
			// fixed 4, whatever startLevel was passed to CanProvideAppReviewReward.
			PlayerPrefs.SetInt ("PrefKey.ReviewLevel", PlayerPrefs.GetInt ("PrefKey.ReviewLevel", 4) + 1);
			string dialogMessage = string.Format ("「{0}」を\n楽しくプレイされていますか？",AppData.APP_NAME_FULL);
			DefaultDialog mailDialog = DefaultDialog.Create(DialogStyle.YesNo,dialogMessage);
			// Yes leads to a second dialog asking for a store rating.
			mailDialog.SetButtonYes(string.Empty , () => {
				DefaultDialog ratingDialog = DefaultDialog.Create (DialogStyle.YesNo, "アプリの評価をお願いします！\n<size=40>アプリの評価を書いて頂くと\nお礼としてダイヤを１つ\nプレゼント致します。</size>");
				ratingDialog.SetButtonYes(string.Empty , () => {
					Application.OpenURL (AppData.URL_APP_STORE);
					// The reward flag is saved as soon as the store page is opened, which stops
					// CanProvideAppReviewReward from returning true again.
					PlayerPrefs.SetInt("PrefKey.ReviewRewarded",1);
					if(onReward != null){ onReward(); }
					if(onClose != null){ onClose(); }
				});
				ratingDialog.SetButtonNo(string.Empty , onClose);
				ratingDialog.Show ();
			});
			// No leads to a support dialog that can open a mail draft.
			mailDialog.SetButtonNo(string.Empty , () => {
				DefaultDialog SupportDialog = DefaultDialog.Create (DialogStyle.YesNo, "アプリに問題がある場合は\nこちらでお問い合わせください。");
				SupportDialog.SetButtonYes(string.Empty , () => {
					SendMail("ご意見・ご要望");
					if(onClose != null){ onClose(); }
				});
				SupportDialog.SetButtonNo(string.Empty , onClose);
				SupportDialog.Show ();
			});
			mailDialog.Show ();
		}

		/// <summary>
		/// Sends the mail.
		/// </summary>
		public static void SendMail(string subjects = ""){
			string line = "\n";
			string formMessage = "---------以下の内容はそのままで---------" + line;
			string title = JALRERA.Utility.AppData.APP_NAME_FULL + " : " + subjects;
			string deviceModel = SystemInfo.deviceModel;
			string mailMessage = line + line + formMessage + line;
			mailMessage += "Device   : " + deviceModel + line;
			mailMessage += "OS       : " + SystemInfo.operatingSystem + line;
			mailMessage += "Ver      : " + AppData.BUNDLE_VERSION + line;
			mailMessage += "Language : " + Application.systemLanguage.ToString() + line;
			// Uri.EscapeDataString percent-encodes newlines and Japanese text so the body and
			// subject stay valid inside the mailto URL.
			mailMessage = Uri.EscapeDataString(mailMessage);
			title = Uri.EscapeDataString(title);
			Application.OpenURL ("mailto:" + AppData.MAIL_SUPPORT + "?subject=" + title + "&body=" + mailMessage);
		}

		/// <summary>
		/// In splash mode this runs only if CanShowInformation agrees, that is, when
		/// SetInformation(true) has not stored today's date. Otherwise onClose is called right
		/// away. The wait dialog is dismissed on every outcome.
		/// </summary>
		public static void ShowInformation(bool isSplashShow = true , Action onClose = null){
			if (!isSplashShow || SystemManager.CanShowInformation ()) {
				DefaultDialog dialog = DefaultDialog.Create (DialogStyle.MessageOnly,"しばらくお待ちください...");
				dialog.Show ();
				// The timestamp query makes every request URL different. The pattern uses hh,
				// which is the 12-hour clock.
				NetworkConnection (AppData.URL_JSON_INFO + "?ts=" + DateTime.Now.ToString ("yyMMddhhmmss"), (WWW www) => {
					dialog.Dismiss ();
					// When isSplashShow is true, the response must hold "show_splash" and "close"
					// as numeric strings. "url" is always read, and "review" is optional.
					IDictionary dictionary = Json.Deserialize (www.text) as IDictionary;
					if (dictionary != null) {
						string infoUrl = dictionary ["url"] + "?ts=" + DateTime.Now.ToString ("yyMMddhhmmss");
						// The value of "review" is stored as CanReview, which
						// CanProvideAppReviewReward checks.
						if (dictionary ["review"] != null) {
							int canReview = int.Parse (dictionary ["review"] as string);
							PlayerPrefs.SetInt ("PrefKey.CanReview", canReview);
						}
						// A "show_splash" value other than 1 skips the panel and calls onClose.
						// The "close" value becomes the second ShowWeb argument, which the
						// non-splash path always sets to true. The two paths also pass different
						// sizes, 900x750 and 900x850.
						if (isSplashShow) {
							bool showSplash = int.Parse (dictionary ["show_splash"] as string) == 1;
							if (!showSplash) {
								if(onClose != null){ onClose(); }
								return;
							}
							bool isCloseSplash = int.Parse (dictionary ["close"] as string) == 1;
							WebViewPanel web = WebViewPanel.Create ();
							web.ShowWeb (infoUrl, isCloseSplash, true, true, onClose);
							web.WebView.AutoWebViewInsets (UIManager.DefaultCanvas.GetComponent<RectTransform> (), 485, 0, 
								new Vector2 (900f, 750f));
						} else{
							WebViewPanel web = WebViewPanel.Create ();
							web.ShowWeb (infoUrl, true, false, true, onClose);
							web.WebView.AutoWebViewInsets (UIManager.DefaultCanvas.GetComponent<RectTransform> (), 485, 0, 
								new Vector2 (900f, 850f));
						}
					}
				}, true, () => {
					dialog.Dismiss();
					ShowNetWorkErrorDialog(string.Empty, onClose);
				},(WWW fail)=>{
					dialog.Dismiss();
					ShowNetWorkErrorDialog(string.Empty, onClose);
				}, () => {
					dialog.Dismiss();
					ShowNetWorkErrorDialog(string.Empty, onClose);
				});
			} else if(onClose != null){ onClose(); }
		}

		/// <summary>
		/// Passing true stores today's short date string, which blocks splash information for the
		/// rest of that day. Passing false deletes the key.
		/// </summary>
		public static void SetInformation(bool isLock){
			if (isLock) {
				PlayerPrefs.SetString ("PrefKey.Informations", DateTime.Now.ToShortDateString());
			} else {
				PlayerPrefs.DeleteKey ("PrefKey.Informations");
			}
		}

		public static bool CanShowInformation(){
			Debug.Log (PlayerPrefs.GetString ("PrefKey.Informations") + " : " + DateTime.Now.ToShortDateString ());
			// Both values are in the current culture's short date format. An absent key reads as
			// an empty string, so this returns true.
			return PlayerPrefs.GetString ("PrefKey.Informations") != DateTime.Now.ToShortDateString();
		}

		/// <summary>
		/// If a HomeScreen interstitial is cached, it is shown. Otherwise the call only asks for
		/// one to be cached, so this call shows nothing.
		/// </summary>
		public static void ChartBoost_InterstitialAD(){
			if((Chartboost.hasInterstitial (CBLocation.HomeScreen))){
				Chartboost.showInterstitial (CBLocation.HomeScreen);
			}else{
				Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			}
		}

		/// <summary>
		/// ADFと連動して広告を表示する
		/// </summary>
		/// <param name="shown">If set to <c>true</c> shown.</param>
		public static void ShowHeaderAD(bool shown){
			// Until the tutorial is completed, the banner stays hidden whatever shown says. SDK
			// banner index 0 is paired with the header object.
			if (TutorialManager.IsCompleted) {
				if (shown) {
					SystemManager.instance.BannerHeaderAD.SetActive (true);
					SystemManager.ADF.showBannerAd (0);
				} else {
					SystemManager.instance.BannerHeaderAD.SetActive (false);
					SystemManager.ADF.hideBannerAd (0);
				}
			} else {
				SystemManager.instance.BannerHeaderAD.SetActive (false);
				SystemManager.ADF.hideBannerAd (0);
			}
		}
		/// <summary>
		/// ADFと連動して広告を表示する
		/// </summary>
		/// <param name="shown">If set to <c>true</c> shown.</param>
		public static void ShowFooterAD(bool shown){
			// This works the same as ShowHeaderAD, with SDK banner index 1 paired with the footer
			// object.
			if (TutorialManager.IsCompleted) {
				if (shown) {
					SystemManager.instance.BannerFootorAD.SetActive (true);
					SystemManager.ADF.showBannerAd (1);
				} else {
					SystemManager.instance.BannerFootorAD.SetActive (false);
					SystemManager.ADF.hideBannerAd (1);
				}
			} else {
				SystemManager.instance.BannerFootorAD.SetActive (false);
				SystemManager.ADF.hideBannerAd (1);
			}
		}

		public static void AdfurikunMovieInterstitialAdStart(ADFMovieInterstitalDelegate completion){
			// With int arguments, Random.Range(0, 8) returns 0 to 7, so about one call in eight
			// tries to play. In every other case, including when no movie is prepared, completion
			// gets FailedPlaying at once.
			if (TutorialManager.IsCompleted && UnityEngine.Random.Range (0, 8) == 1) {
				if(SystemManager.ADFMovieInters.isPreparedMovieInterstitial ()){
					ADFMovieInters.playMovieInterstitial ();
					ADFMovieInterstitalCompletion = completion;
				}else{
					completion(AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying);
				}
			}else{
				completion(AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying);
			}
		}

		/// <summary>
		/// vars[0] holds the status and vars[2] a string that is logged with the content view.
		/// Every status is passed to the stored completion. Only FinishedPlaying forces portrait
		/// orientation and logs the view.
		/// </summary>
		void MovieInterstitialCallback (ArrayList vars)
		{
			AdfurikunMovieInterstitialUtility.ADF_MovieStatus status = (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)vars[0];
			if(ADFMovieInterstitalCompletion != null){ ADFMovieInterstitalCompletion (status); }
			if (status == AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying) {
				Screen.orientation = ScreenOrientation.Portrait;
				Fabric.Answers.Answers.LogContentView ("AdfurikunMovieInterstitalAD", status.ToString ("G"), (string)vars [2], null);
			}
		}

		/// <summary>
		/// There is no random gating here. The movie plays whenever the tutorial is completed and a
		/// reward movie is prepared, and otherwise completion gets NotPrepared immediately.
		/// </summary>
		public static void AdfurikunMovieAdStart(ADFMovieDelegate completion){
			if (TutorialManager.IsCompleted && SystemManager.ADFMovie.isPreparedMovieReward ()) {
				SystemManager.ADFMovie.playMovieReward ();
				ADFMovieCompletion = completion;
			}else{
				completion (AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared);
			}
		}

		/// <summary>
		/// This has the same layout and flow as MovieInterstitialCallback, but for reward movies
		/// and ADFMovieCompletion.
		/// </summary>
		void MovieRewardCallback (ArrayList vars)
		{
			AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)vars[0];
			if(ADFMovieCompletion != null){ ADFMovieCompletion (status); }
			if (status == AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying) {
				Screen.orientation = ScreenOrientation.Portrait;
				Fabric.Answers.Answers.LogContentView ("AdfurikunMovieAD", status.ToString ("G"), (string)vars [2], null);
			}
		}
	}
}
