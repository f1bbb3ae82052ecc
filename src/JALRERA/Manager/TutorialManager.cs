/*
 * Tracks tutorial progress as a TutorialScene value that Awake loads from PlayerPrefs. Static
 * properties read that value through the singleton and compare it against fixed points in the enum
 * order. StartTutorial runs a coroutine that goes through each scene in turn. It shows the
 * tutorial UI, calls the start callback, waits for the UI to finish and then calls the complete
 * callback. It then waits until CurrentScene changes, for example through Next, before going on.
 */
using System;
using UnityEngine;
using System.Collections;
using Google2u;

namespace JALRERA.Manager
{
	/// <summary>
	/// Keeps the tutorial step, whose name is saved in player prefs on pause and on quit.
	/// </summary>
	public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
	{
		[SerializeField]
		TutorialScene _currentScene;

		static string KeyTutorialScene = "Key_TutorialScene";

		/// <summary>
		/// Every StartTutorial call replaces these callbacks, so a loop that is already running
		/// uses the newest pair.
		/// </summary>
		Action<TutorialScene> _onSceneStart;
		Action<TutorialScene> _onSceneComplete;

		#region Public properties

		public static TutorialScene CurrentScene
		{
			get { return TutorialManager.instance._currentScene; }
			set { TutorialManager.instance._currentScene = value; }
		}

		public static int CurrentSceneIndex
		{
			get { return (int)CurrentScene; }
		}

		/// <summary>
		/// Start resets this to false and StartTutorial sets it to true. Nothing resets it once the
		/// tutorial loop ends.
		/// </summary>
		public static bool IsStarted { get; private set; }

		public static bool IsGameCompleted
		{
			// Depends on the order of TutorialScene: GameCompleted ends the game part and Completed
			// ends the whole tutorial.
			get { return TutorialScene.GameCompleted <= CurrentScene; }
		}

		public static bool IsCompleted
		{
			get { return TutorialScene.Completed <= CurrentScene; }
		}
			
		public static bool IsInitialize
		{
			get { return TutorialScene.Initialize == CurrentScene; }
		}

		#endregion

		protected override void Awake ()
		{
			base.Awake ();
			// With nothing stored, the scene is Initialize. An unknown stored name makes
			// Enum.Parse throw an ArgumentException, which is caught here and also gives
			// Initialize.
			string sceneString = PlayerPrefs.GetString(KeyTutorialScene, TutorialScene.Initialize.ToString("G"));
			try{
				this._currentScene = (TutorialScene)System.Enum.Parse(typeof(TutorialScene), sceneString);
			}catch (System.SystemException e) {
				Debug.Log (e.ToString ());
				this._currentScene = TutorialScene.Initialize;
			}
		}

		void Start()
		{
			IsStarted = false;
		}

		void OnApplicationQuit()
		{
			PlayerPrefs.SetString(KeyTutorialScene, this._currentScene.ToString());
		}
		void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus) 
			{
				PlayerPrefs.SetString (KeyTutorialScene, this._currentScene.ToString ());
			}
		}

		public static void Next()
		{
			// This steps to the next integer value. Past the last declared member, the cast gives
			// a value with no name.
			CurrentScene = (TutorialScene)(CurrentSceneIndex + 1);
		}

		public static void Next(TutorialScene checkScene)
		{
			// The scene advances only when the caller's scene is the current one, so repeated
			// calls for the same step advance it once.
			if (checkScene == CurrentScene) {
				Next ();
			}
		}

		public static bool CanSpecalTutorial(TutorialScene checkScene){
			// This is one-shot per scene. The first call stores 1 and returns true, and later
			// calls return false.
			if(PlayerPrefs.GetInt("SpecialTutorial" + checkScene.ToString ("G"))==1){
				return false;
			}
			PlayerPrefs.SetInt("SpecialTutorial" + checkScene.ToString ("G"),1);
			return true;
		}

		public static TutorialsRow TurotialsRow(){
			// This returns the row whose _Scene matches the current index, or the default value
			// when no row matches.
			return Tutorials.Instance.Rows.Find (t=>t._Scene == TutorialManager.CurrentSceneIndex);
		}

		public static void StartTutorial(TutorialScene startScene, Action<TutorialScene> onSceneStart, Action<TutorialScene> onSceneComplete)
		{
			// If the tutorial is already completed, onSceneComplete is called at once with
			// Completed.
			if (false == IsCompleted)
			{
				TutorialManager.instance._onSceneStart = onSceneStart;
				TutorialManager.instance._onSceneComplete = onSceneComplete;
				
				if (false == IsStarted) 
				{
					IsStarted = true;
					TutorialManager.instance.StartCoroutine (TutorialManager.instance.PlayTutorial (startScene));
				} 
				else 
				{
					// If a loop is already running, only the scene changes. The loop sees the
					// change and moves on to startScene.
					CurrentScene = startScene;
				}
			}
			else
			{
				onSceneComplete(TutorialScene.Completed);
			}
		}

		IEnumerator PlayTutorial(TutorialScene startScene)
		{
			CurrentScene = startScene;
			while (false == IsCompleted)
			{
				TutorialScene currentScene = CurrentScene;
				bool waitMessage = true;
				UIManager.ResetPickupUI ();
				UIManager.ShowTutorial (() => 
				{
					waitMessage = false;
				});

				if (null != _onSceneStart)  
				{
					_onSceneStart(currentScene);
				}

				while (waitMessage) {
					yield return null;
				}

				if (null != _onSceneComplete)  
				{
					_onSceneComplete(currentScene);
				}

				// The loop waits here until other code changes CurrentScene.
				while (currentScene == CurrentScene) 
				{
					yield return null;
				}
			}

			// After the tutorial is completed, the complete callback runs once more with the final
			// scene.
			if (null != _onSceneComplete) 
			{
				_onSceneComplete (CurrentScene);
			}
			yield return null;
		}
	}
}
