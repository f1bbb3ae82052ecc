/*
 * Holds game-wide static state and scene flow: tuning values, the loaded save data, the current
 * scenario row and the scenario playback flag. The instance reacts to Unity lifecycle calls. It
 * saves on quit and on pause, records the pause time, and on resume raises
 * AppForwardBackgroundEvent with the number of seconds spent in the background. It also registers
 * a quit check with SystemManager that backs out one layer per call and allows quitting only from
 * Home or TorveLixTalk. The static helpers wrap UIManager scene loads and set the header ad, BGM
 * and scenario state in their completion callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using JALRERA.TorveLix;
using JALRERA.Utility;
using JALRERA.UI;
using Google2u;

namespace JALRERA.Manager
{
    public class GameManager : SingletonMonoBehaviour<GameManager>
    {
        public static float WorkingBaloonTime = 10f;
        public static float WorkingBaloonBoostTime = 0.5f;
        public static float WorkingBoostLimit = 10f;

        public static int StaminaRecoverryMinutes = 15;
        public static int MaxStamina = 3;

        public static int SurplusScenarioPoint = 0;

        /// <summary>
        /// DateTime.MinValue means "never paused", so a resume before any pause does not raise the
        /// background event.
        /// </summary>
        public static DateTime PauseDateTime = DateTime.MinValue;

        /// <summary>
        /// Stays null until SaveDataLoading runs, yet the quit and pause handlers call Save on it
        /// without a null check, so loading must happen first.
        /// </summary>
        public static BCSaveData SaveData;
        public static ScenarioLevelsRow ScenarioLevelsRow = null;
        public static bool IsScenarioPlayBackMode = true;

        /// <summary>
        /// Creates and loads the save data only on the first call; later calls keep the existing
        /// object and do not reload from storage.
        /// </summary>
        public static void SaveDataLoading()
        {
            if (SaveData == null)
            {
                SaveData = new BCSaveData();
                SaveData.Load();
            }
        }

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check even when nothing
        /// has subscribed.
        /// </summary>
        public static event Action<double> AppForwardBackgroundEvent = (backgroundTotalSeconds) => { };

        /// <summary>
        /// Reads from the persisted store through Utility.SaveData, whereas IsSaveDataRegister
        /// queries the in-memory object and therefore needs SaveDataLoading to have run.
        /// </summary>
        public static bool IsSaveDataExist
        {
            get
            {
                return Utility.SaveData.IsExist; 
            }
        }

        public static bool IsSaveDataRegister
        {
            get
            {
                return GameManager.SaveData.IsRegister();
            }
        }

        public static bool IsHomeScene
        {
            get
            {
                return SceneName.ActiveNow == SceneName.Home;
            }
        }

        void Start()
        {
            // SystemManager calls CanQuitApplication when the app is asked to quit; a return of
            // true lets the quit go ahead.
            SystemManager.QuitCheckHandler += CanQuitApplication;
        }

        void OnApplicationQuit()
        {
            SaveData.Save();

			// チュートリアルスキップ=LoginBonusも飛ばしたくない為フラグで管理
			if (!TutorialManager.IsCompleted)
			{
				SaveData.LoginReset();
			}
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus == false)
            {
                // バックグラウンドからの復帰
                if (PauseDateTime != DateTime.MinValue)
                {
                    // Example: paused at 12:00:00 and resumed at 12:01:30 gives 90.0 seconds.
                    // PauseDateTime is not cleared here; the next pause overwrites it.
                    var backgroundTotalSeconds = DateTime.Now - PauseDateTime;
                    AppForwardBackgroundEvent(backgroundTotalSeconds.TotalSeconds);
                }
            }
            else
            {
                // バックグラウンドへ移行
                PauseDateTime = DateTime.Now;
                // Saves every time the app moves to the background, not only on quit.
                SaveData.Save();

				// チュートリアルスキップ=LoginBonusも飛ばしたくない為フラグで管理
				if (!TutorialManager.IsCompleted)
				{
					SaveData.LoginReset();
				}
            }
        }

        /// <summary>
        /// Handles one layer per call: it closes the topmost dialog, else the web view, else a
        /// detail dialog through SystemManager, else leaves the current sub scene. It returns true
        /// only when nothing is open and the active scene is Home or TorveLixTalk.
        /// </summary>
        private bool CanQuitApplication()
        {
            if (UIManager.IsDialogShown)
            {
                // 最前面のダイアログを閉じる
                UIManager.LastDialog().Dismiss();
            }
            else if (UIManager.IsWebViewShown)
            {
                UIManager.LastWebView().OnClickWebClose();
            }
            else if (SystemManager.CheckCloseDetailDialog())
            {
                // ダイアログを閉じた
            }
            else
            {
                if (IsHomeScene)
                {
                    return true;
                }

                if(SceneName.ActiveNow == SceneName.TorveLixTalk)
                {
                    return true;
                }

                // At these tutorial stages the Home tutorial display is refreshed before the
                // current scene is left.
                switch (TutorialManager.CurrentScene)
                {
                    case TutorialScene.Quiz:
                    case TutorialScene.Work:
                    case TutorialScene.Maris:
                    case TutorialScene.GameCompleted:
                        {
                            HomeScene.HomeTutorialUpdate(); 
                            break;
                        }
                }

                SoundManager.PlaySE(SoundCode.SE_System_Cancel);
                // Leaving the scene still returns false, so the back press never quits from a sub
                // scene.
                EscapeNowScene();
            }

            return false;
        }

        /// <summary>
        /// The playback flag is cleared before loading, but ScenarioLevelsRow stays set until the
        /// Home load completes.
        /// </summary>
        public static void LoadHomeScene(Action onComplete = null)
        {
            IsScenarioPlayBackMode = false;
            SystemManager.ShowHeaderAD(false);

            UIManager.LoadScene(SceneName.Home, false, 0, true,
                                () =>
                                {
                                    ScenarioLevelsRow = null;
                                    SystemManager.ShowHeaderAD(false);
                                    SoundManager.PlayBGM(SoundCode.BGM_Home, 0.9f);

                                    if (onComplete != null)
                                    {
                                        onComplete();
                                    }
                                });
        }

        public static void EscapeNowScene (Action onComplete = null)
		{
			// After the current scene is unloaded, the code chooses a new active scene from those
			// still loaded and updates BGM, ads and tickets to match.
			UIManager.UnloadNowScene(0, false, () =>
			{
				if (SceneManager.sceneCount > 1) {
					// Home以外のシーンをアクティブに
					for (int i = 0; i < SceneManager.sceneCount; i++) {
						if (SceneManager.GetSceneAt (i).name != SceneName.Home) {
							SceneManager.SetActiveScene (SceneManager.GetSceneAt (i));
						}
					}

					if (SceneName.ActiveNow == SceneName.Gacha) {
						FindObjectOfType<GachaScene> ().UpdateTicketCount ();
					} else if (SceneName.ActiveNow == SceneName.Quiz) {
						SystemManager.ShowHeaderAD (false);
					} else if (SceneName.ActiveNow == SceneName.Home) {
						SoundManager.PlayBGM (SoundCode.BGM_Home, 0.9f);
						SystemManager.ShowHeaderAD (false);
					}
				}
				else
				{
					// With a single scene left, the code plays the Home BGM and hides the header
					// ad.
					SoundManager.PlayBGM(SoundCode.BGM_Home, 0.9f);
					SystemManager.ShowHeaderAD(false);
				}
				if (onComplete != null) onComplete();
			});
        }

        public static void LoadSubScene(string sceneName, Action onComplete = null)
        {
            // The header ad is shown for every sub scene except Quiz, then a movie interstitial
            // starts. onComplete runs only after the ad finishes, fails or is closed; any other
            // status is ignored, so the caller waits for the ad.
            UIManager.LoadScene(sceneName, true, 0, false,
                () =>
                {
                    SystemManager.ShowHeaderAD(sceneName != SceneName.Quiz);
                    SystemManager.AdfurikunMovieInterstitialAdStart((status) =>
                                                                    {
                                                                        switch (status)
                                                                        {
                                                                            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying:
                                                                            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying:
                                                                            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:
                                                                                // The stored completion in SystemManager is cleared
                                                                                // before onComplete is invoked.
                                                                                SystemManager.ADFMovieInterstitalCompletion = null;
                                                                                if (onComplete != null)
                                                                                {
                                                                                    onComplete();
                                                                                }
                                                                                break;
                                                                            default:
                                                                                break;
                                                                        }
                                                                    });
                }
            );
        }

        public static void LoadScenarioScene (ScenarioLevelsRow scenario = null, bool isPlayBack = true)
        {
            // Saves only once the tutorial is complete. It then stores the scenario and playback
            // flag as static state before TorveLixTalk loads, and plays the transition SE only
            // when a scenario is given.
            SystemManager.ShowHeaderAD (false);

            // チュートリアルが完了している場合は、ここで一旦セーブする
            if (TutorialManager.IsCompleted)
            {
                SaveData.Save();
            }

            ScenarioLevelsRow = scenario;
            IsScenarioPlayBackMode = isPlayBack;

            SoundManager.StopBGM ();
            if (ScenarioLevelsRow != null) {
                SoundManager.PlaySE (SoundCode.SE_Transitions);
            }

            UIManager.LoadScene (SceneName.TorveLixTalk, false, 0, true, null);
        }
    }
}
