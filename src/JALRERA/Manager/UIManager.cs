/*
 * Central static access point for the app's shared UI: login bonus, tips and text ads, message
 * boxes, pickup highlighting, dialogs, tutorial illustrations, web views and scene transitions.
 * Every public static method goes through the singleton `instance`, so the component must exist in
 * a loaded scene before any of them is called. Dialogs and web views are kept in lists used as
 * stacks, and `Last...` returns the newest entry. Scene loads and unloads run as coroutines on
 * this object. They disable the EventSystem, fade out, do the scene work, fade back in and then
 * re-enable input before calling the callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JALRERA.UI;
using JALRERA.Utility;

namespace JALRERA.Manager
{
	public class UIManager : SingletonMonoBehaviour<UIManager>
	{
	#region ---- LoginBonus
		public static void ShowLoginBonus(int currentLoginDay, System.Action<LoginBonusType> onProvide, System.Action onCompletion)
		{
			// The panel is a new instance on each call; it is destroyed only after the caller's
			// onCompletion has run.
			var obj = Instantiate(instance._loginBonusPanelPrefab);
			var bonusPanel = obj.GetComponent<LoginBonusPanel>();
			bonusPanel.Show(instance._defaultCanvas.transform, currentLoginDay, onProvide: onProvide, onCompletion: () =>
			{
				if (onCompletion != null) onCompletion();
				DestroyObject(bonusPanel.gameObject);
			});
		}
		public static void ShowTipsOrTextAD(System.Action onComplete) {
			// Random.Range with int bounds excludes the upper bound, so it yields 0 to 4, and a
			// text ad is tried on one call in five.
			if (Random.Range(0, 5) == 1) ShowTextAD(onComplete);
			else ShowTips(onComplete);
		}
		/// <summary>
		/// When tips can't be shown, the callback still fires at once, so callers always get a
		/// completion.
		/// </summary>
		static void ShowTips(System.Action onComplete) {
			if (Tip.CanShow) { 
				var obj = Instantiate(instance._tipsPanelPrefab);
				var tipsPanel = obj.GetComponent<TipsPanel>();
				tipsPanel.Show(instance._defaultCanvas.transform, onComplete: onComplete);
			}
			else {
				if (onComplete != null) onComplete();
			}
		}
		public static void ShowTextAD(System.Action onComplete) {
			if (TextAD.CanShow) {
				var obj = Instantiate(instance._textADPanelPrefab);
				var textAd = obj.GetComponent<TextADPanel>();
				textAd.Show(instance._defaultCanvas.transform, onCloseComplete: onComplete);
			}
			else {
				if (onComplete != null) onComplete();
			}
		}

		#region MessageBox
		/// <summary>
		/// The shared message panel stays active only while the box is open, and it is hidden again
		/// before onComplete runs.
		/// </summary>
		public static void ShowMessageText(string message, System.Action onComplete)
		{
			instance._messagePanel.gameObject.SetActive(true);
			instance._messageBox.Show(message, () =>
			{
				instance._messagePanel.gameObject.SetActive(false);
				if (onComplete != null) onComplete();
			}, null, null, true);
		}
		public static void ShowTutorial(System.Action onComplete = null)
		{
			instance._messagePanel.gameObject.SetActive(true);
			instance._messageBox.Show(TutorialManager.TurotialsRow(), messageFinished: () =>
			{
				instance._messagePanel.gameObject.SetActive(false);
				if (onComplete != null) onComplete();
			});
		}
		#endregion
		#region Pickup UI
		/// <summary>
		/// With only set, target is cloned onto the pickup panel on the "Pickup" layer, and the
		/// clone is destroyed later by ResetPickupUI. Otherwise target itself is used, and every
		/// other enabled Button in the scene is disabled until reset. Returns the object the hand
		/// arrow points at.
		/// </summary>
		public static GameObject PickupUI(GameObject target, bool only = false, bool enable = true, Position position = Position.Top)
		{
			instance._pickupPanel.gameObject.SetActive(true);

			var obj = only ? Instantiate(target) : target;
			var btnPickup = obj.GetComponent<Button>();
			var rectFrom = obj.GetComponent<RectTransform>();
			if (only)
			{
				var rectTarget = target.GetComponent<RectTransform>();
				rectFrom.SetParent(instance._pickupPanel);
				rectFrom.localScale = Vector3.one;
				rectFrom.pivot = Vector2.one * 0.5f;
				// The clone copies the source's size and sits at its world position, with z taken
				// from the hand arrow so both share one depth.
				rectFrom.sizeDelta = rectTarget.sizeDelta;
				var newPos = target.transform.position;
				newPos.z = instance._imgHandArrow.transform.position.z;
				obj.transform.position = newPos;
				obj.ChangeLayer("Pickup");

				targets.Add(obj);

				if (!enable && btnPickup != null) btnPickup.enabled = false;
			}
			else
			{
				// Only buttons that were enabled are recorded, so ResetPickupUI restores exactly
				// these and leaves already-disabled ones alone.
				enabledButtons = FindObjectsOfType<Button>().ToList().FindAll(button => button.enabled);
				enabledButtons.ForEach(button =>
				{
					if (btnPickup != null)
						button.enabled = button == btnPickup;
					else
						button.enabled = false;
				});
			}

			instance._imgHandArrow.gameObject.SetActive(true);
			// The arrow is first moved onto the object in world space, and its localPosition is
			// then read and offset.
			instance._imgHandArrow.transform.position = obj.transform.position;
			var top = position == Position.Top;
			var right = position == Position.Right;
			var localPos = instance._imgHandArrow.transform.localPosition;
			// Negative scale mirrors the arrow: Top flips it vertically and Right flips it
			// horizontally.
			instance._imgHandArrow.transform.localScale = new Vector3(right?-1:1, top?-1:1, 1);
			// This offset plus the next one clears both half-heights. For example, a 100-high
			// target and a 60-high arrow give y += 80 for Top and y -= 80 for any other position.
			localPos.y += rectFrom.rect.height / 2 * (top? 1 : -1);
			localPos.y += instance._imgHandArrow.rect.height / 2 * (top? 1 : -1);
			localPos.z = 0;
			instance._imgHandArrow.transform.localPosition = localPos;

			return obj;
		}
		/// <summary>
		/// Undoes every PickupUI call since the last reset. It restores the buttons that still
		/// exist, destroys all clones and hides the arrow and the panel.
		/// </summary>
		public static void ResetPickupUI()
		{
			instance._imgHandArrow.gameObject.SetActive(false);
			if (enabledButtons.Count > 0) enabledButtons.ForEach(button => { if (button != null) button.enabled = true; });
			enabledButtons.Clear();
			// The loop iterates over a copy, so removing from targets inside it is allowed.
			targets.ToList().ForEach(obje =>
			{
				targets.Remove(obje);
				DestroyObject(obje);
				instance._pickupPanel.gameObject.SetActive(targets.Count > 0);
			});
			instance._pickupPanel.gameObject.SetActive(false);
		}
		#endregion
	#endregion

		#region ---- Dialog
		[Header("Dialog --------------------")]

		[SerializeField] Canvas _dialogCanvas;
		[SerializeField] GameObject _dialogPrefab;
		[SerializeField] GameObject _dialogKeyValueTextPrefab;
		[SerializeField] GameObject _dialogStarKeyValueTextPrefab;

		[SerializeField] List<DefaultDialog> _dialogContainer;

		public static bool IsDialogShown { get { return instance._dialogContainer.Count > 0; } }
		public static GameObject DialogPrefab { get { return instance._dialogPrefab; } }
		public static GameObject DialogKeyValueTextPrefab { get { return instance._dialogKeyValueTextPrefab; } }
		public static GameObject DialogStarKeyValueTextPrefab { get { return instance._dialogStarKeyValueTextPrefab; } }

		/// <summary>
		/// The dialog is pushed onto _dialogContainer and stays there until DismissDialog removes
		/// and destroys it.
		/// </summary>
		public static void ShowDialog(DefaultDialog dialog = null)
		{
			dialog.SetParent(instance._dialogCanvas.transform);
			// A zero sizeDelta makes the rect exactly the area spanned by its anchors within the
			// dialog canvas.
			dialog.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
			instance._dialogContainer.Add(dialog);
		}

		public static void DismissDialog(DefaultDialog dialog)
		{
			instance._dialogContainer.Remove(dialog);
			DestroyObject(dialog.gameObject);
		}

		/// <summary>
		/// Returns the most recently shown dialog that has not been dismissed, or null when none is
		/// open.
		/// </summary>
		public static DefaultDialog LastDialog()
		{
			if (UIManager.IsDialogShown)
				return instance._dialogContainer[instance._dialogContainer.Count-1];
			return null;
		}
		#endregion

		#region ---- Tutorial Illust
		[SerializeField] GameObject _panelTutorial;
		[SerializeField] Image _imageTutorial;

		public enum TutorialIllust
		{
			Home_1, Home_2,
			Quiz_1, Quiz_2,
			Work_1, Maris_1,
			Shop_1, Ticket_1
		}

		public static bool IsShowTutorialIllust { get { return instance._panelTutorial.activeSelf; } }

		static System.Action TutorialIlluesComplete = null;
		/// <summary>
		/// Hides both header and footer ads and stores onComplete for OnClickCloseTutorialIllust. A
		/// second call before closing replaces the stored callback.
		/// </summary>
		public static void ShowTutorialIllust(TutorialIllust illustType, System.Action onComplete)
		{
			SystemManager.ShowHeaderAD(false);
			SystemManager.ShowFooterAD(false);
			TutorialIlluesComplete = onComplete;
			if (!instance._panelTutorial.activeSelf)
				instance._panelTutorial.SetActive(true);
			// The close button stays disabled for 0.75 s, so a tap carried over from earlier input
			// can't dismiss the illustration at once.
			instance._imageTutorial.GetComponent<Button>().enabled = false;
			SystemManager.CallWaitForSeconds(.75f, () =>
			{
				instance._imageTutorial.GetComponent<Button>().enabled = true;
			});
			// The "G" format yields the enum member's name, so each TutorialIllust value must
			// match a sprite of that name under sprites/tutorial.
			instance._imageTutorial.sprite = AssetsManager.LoadingAsset<Sprite>("sprites/tutorial", illustType.ToString("G"));
		}

		/// <summary>
		/// Closing re-shows only the footer ad; the header ad stays hidden.
		/// </summary>
		public void OnClickCloseTutorialIllust()
		{
			SoundManager.PlaySE("system_ok");
			instance._imageTutorial.GetComponent<Button>().enabled = false;
			instance._panelTutorial.SetActive(false);
			instance._imageTutorial.sprite = null;
			SystemManager.ShowFooterAD(true);
			if (TutorialIlluesComplete != null) TutorialIlluesComplete();
		}
		#endregion

		#region ---- WebView
		[Header("WebView -------------------")]

		[SerializeField] RectTransform _webViewCanvas;
		[SerializeField] GameObject _webViewPanelPrefab;

		[SerializeField] List<WebViewPanel> _panelContainer;

		public static GameObject WebViewPanelPrefab { get { return instance._webViewPanelPrefab; } }
		public static bool IsWebViewShown { get { return instance._panelContainer.Count > 0; } }

		public static void ShowWebView(WebViewPanel panel = null)
		{
			panel.SetParent(instance._webViewCanvas);
			// Each shown panel's WebView gets OnLoadBegine, which intercepts matching URLs before
			// they load inside the view.
			panel.WebView.OnLoadBegin += instance.OnLoadBegine;
			panel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
			instance._panelContainer.Add(panel);
		}

		public static void DismissWebView(WebViewPanel panel)
		{
			instance._panelContainer.Remove(panel);
			DestroyObject(panel.gameObject);
		}

		public static WebViewPanel LastWebView()
		{
			if (UIManager.IsWebViewShown)
				return instance._panelContainer.Last<WebViewPanel>();
			return null;
		}

		/// <summary>
		/// A URL containing the matched host text after its first character is opened in the
		/// external browser, and the in-view load is stopped.
		/// </summary>
		void OnLoadBegine(UniWebView webView, string loadingUrl)
		{
			if (0 < loadingUrl.IndexOf("d.amoad.com"))
			{
				Application.OpenURL(loadingUrl);
				webView.Stop();
			}
		}
		#endregion

		#region ---- Scene
		[Header("Transitions ---------------")]
		[SerializeField] RectTransform _transitionParent;
		[SerializeField] List<EMTransition> _emTransitions;
		[SerializeField] Image _blackFadePanel;

		/// <summary>
		/// Polled by _FadeInOutAnimation; OnTransitionComplete flips it each time an EMTransition
		/// run finishes.
		/// </summary>
		bool _isCloseScene = true;
		/// <summary>
		/// Scenes queued by AddUnloadSceneStock; they are unloaded in the next _LoadScene after the
		/// fade-out and before the new scene loads.
		/// </summary>
		List<string> _unloadScenes = new List<string>();
		float FadeDuration = .8f;

		public static void LoadScene(string sceneName, bool isAdding = false, float delay = 0f, bool animation = true, System.Action onComplete = null)
		{
			instance.StartCoroutine(instance._LoadScene(sceneName, isAdding, delay, animation, onComplete));
		}
		public static void UnloadScene(string sceneName, float delay = 0f, bool animation = true, System.Action onComplete = null)
		{
			instance.StartCoroutine(instance._UnloadScene(sceneName, delay, animation, onComplete));
		}
		public static void UnloadNowScene(float delay = 0f, bool animation = true, System.Action onComplete = null)
		{
			UnloadScene(SceneManager.GetActiveScene().name, delay, animation, onComplete);
		}

		/// <summary>
		/// Duplicate names are ignored, so each queued scene is unloaded once.
		/// </summary>
		public static void AddUnloadSceneStock(string sceneName)
		{
			if (!instance._unloadScenes.Contains(sceneName))
				instance._unloadScenes.Add(sceneName);
		}

		public void OnTransitionStart()
		{
		}
		/// <summary>
		/// Flips the flag: starting from true, a fade-out completion sets it false and the next
		/// fade-in completion sets it back to true.
		/// </summary>
		public void OnTransitionComplete()
		{
			if (_isCloseScene)
				_isCloseScene = false;
			else _isCloseScene = true;
		}

		/// <summary>
		/// Uses the EMTransitions when the black fade panel is inactive, and a manual alpha fade on
		/// the panel otherwise.
		/// </summary>
		IEnumerator _FadeInOutAnimation(bool isFadeOut)
		{
			if (!_blackFadePanel.gameObject.activeSelf)
			{
				_emTransitions.ForEach(transiton =>
				{
					transiton.Play();
				});
				// For a fade-out the loop runs while the flag is still true, until
				// OnTransitionComplete sets it false; a fade-in waits for the opposite flip.
				while (_isCloseScene == isFadeOut)
					yield return null;
			}
			else
			{
				var duration = FadeDuration;
				var fadeColor = _blackFadePanel.color;

				fadeColor.a = isFadeOut ? 0 : 1;
				_blackFadePanel.color = fadeColor;
				while (duration > 0)
				{
					duration -= Time.deltaTime;
					// With a 0.8 s duration and a first frame of 0.2 s, duration is 0.6 and
					// fade-out alpha is 1 - 0.75 = 0.25. Fade-in runs the same ratio downward.
					fadeColor.a = isFadeOut ? 1 - (duration/FadeDuration) : (duration/FadeDuration);
					_blackFadePanel.color = fadeColor;
					yield return null;
				}
				// The final alpha is set exactly, because the loop can stop with duration below
				// zero.
				fadeColor.a = isFadeOut ? 1 : 0;
				_blackFadePanel.color = fadeColor;

				// Leaves the flag as the transition path would (false once faded out), so a later
				// EMTransition run waits on the right state.
				_isCloseScene = !isFadeOut;
			}
		}

		IEnumerator _LoadScene(string sceneName, bool isAdding, float delay, bool animation, System.Action onComplete)
		{
			// The do/while(false) body runs exactly once.
			do
			{
				// Input is blocked for the whole transition and re-enabled only after the fade-in
				// and the scene switch.
				_eventSystem.enabled = false;
				if (animation)
				{
					_transitionParent.gameObject.SetActive(true);
					yield return new WaitForSeconds(delay);
					yield return _FadeInOutAnimation(true);
				}
				if (_unloadScenes.Count > 0)
				{
					foreach (var scene in _unloadScenes)
						SceneManager.UnloadScene(scene);
					_unloadScenes.Clear();
				}

				var operation = SceneManager.LoadSceneAsync(sceneName, isAdding ? LoadSceneMode.Additive : LoadSceneMode.Single);
				while (!operation.isDone)
					yield return null;

				if (animation)
				{
					yield return _FadeInOutAnimation(false);
					_transitionParent.gameObject.SetActive(false);
				}
				if (isAdding)
				{
					// Additive loads would otherwise leave the previous scene active, so the new
					// scene is made active explicitly.
					var scene = SceneManager.GetSceneByName(sceneName);
					SceneManager.SetActiveScene(scene);
				}
			}
			while (false);
			_eventSystem.enabled = true;
			if (onComplete != null) onComplete();
		}

		IEnumerator _UnloadScene(string sceneName, float delay, bool animation, System.Action onComplete)
		{
			do {
				_eventSystem.enabled = false;
				if (animation)
				{
					_transitionParent.gameObject.SetActive(true); 
					yield return new WaitForSeconds(delay);
					yield return _FadeInOutAnimation(true);
				}

				var operation = SceneManager.UnloadSceneAsync(sceneName);
				while (!operation.isDone)
					yield return null;
				if (animation)
				{
					yield return _FadeInOutAnimation(false);
					_transitionParent.gameObject.SetActive(false);
				}
			} while (false);
			_eventSystem.enabled = true;
			if (onComplete != null) onComplete();
		}
		#endregion

		#region ---- Other
		[Header("Default : MessageBox")]
		[SerializeField] GameObject _messagePanel;
		[SerializeField] MessageBox _messageBox;

		[Header("Default -------------------")]

		[SerializeField] EventSystem _eventSystem;
		[SerializeField] Canvas _defaultCanvas;
		[SerializeField] GameObject _loginBonusPanelPrefab;
		[SerializeField] GameObject _tipsPanelPrefab;
		[SerializeField] GameObject _textADPanelPrefab;

		[SerializeField] RectTransform _pickupPanel;
		[SerializeField] RectTransform _imgHandArrow;
		static List<GameObject> targets = new List<GameObject>();
		static List<Button> enabledButtons = new List<Button>();

		public static Canvas DefaultCanvas { get { return instance._defaultCanvas; } }
		public static RectTransform DefaultRectTransform { get { return instance._defaultCanvas.GetComponent<RectTransform>(); } }

		public static bool EventSystemEnable
		{
			get { return instance._eventSystem.enabled; }
			set { instance._eventSystem.enabled = value; }
		}

		/// <summary>
		/// The transition overlay stays hidden until an animated load or unload turns it on.
		/// </summary>
		void Start()
		{
			_transitionParent.gameObject.SetActive(false);
		}
		#endregion
	}
}
