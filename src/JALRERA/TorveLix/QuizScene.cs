/*
 * Runs a Unity quiz screen with three parts: a list of released quiz sections, a run through the
 * quizzes of one chosen level, and the hint-item and stamina-recovery popups. ShowQuizSections
 * rebuilds the list and raises the saved level once enough quizzes are cleared. Picking a level
 * spends one stamina in QuizBeginning. QuizStart then shows each question in order, and the answer
 * callback records the result in _quizResults before QuizResultCloseComplete either moves on or
 * ends the run through QuizClose. _selectedQuizLevels, _selectedQuiz and _quizResults hold the
 * state of a run, and QuizBeginning must set them before QuizStart, UpdateQuizResults or QuizClose
 * run. The close handler registered in OnEnable closes the topmost open panel first and offers
 * giving up only when nothing else is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using JALRERA.UI;
using JALRERA.Utility;
using JALRERA.Manager;
using Google2u;


namespace JALRERA.TorveLix
{
    public class QuizScene : BaseScene
    {
        // ========================ヘッダー䜿甚アむテム ==============================
        [Header("ヘッダー: スタミナ")]
        [SerializeField]
        private Text _txtStamina;
        [SerializeField]
        private Text _txtStaminaRecoveryTime;
        // ========================ヘッダヌ Normal Data==============================
        [Header("ヘッダー: メイド+星")]
        [SerializeField]
        private GameObject _frameNormalData;
        [SerializeField]
        private Text _txtMaidLevel;
        [SerializeField]
        private Text _txtStarCount;
        // ========================ヘッダヌ Quiz Data==============================
        [Header("ヘッダー: クイズ")]
        [SerializeField]
        private GameObject _frameQuizData;
        [SerializeField]
        private Text _txtQuizCount;
#pragma warning disable 649
        // ========================クむズ解答マリス==============================
        [SerializeField]
        private Animator _marisAnimator;
        /// <summary>
        /// One animator per quiz slot, matched by index to _selectedQuizLevels._QuizIDs.
        /// QuizBeginning reads a quiz ID for every animator, and UpdateQuizResults reads an
        /// animator for every answered quiz, so the two counts must be equal.
        /// </summary>
        [SerializeField]
        private List<Animator> _resultAnimators;
#pragma warning restore 649
        // ========================クむズリスト==============================
        [Header("クイズリスト")]
        [SerializeField]
        private GameObject _panelQuizList;
        [SerializeField]
        private Transform _quizSections;
        [SerializeField]
        private Text _txtNextQuizConditions;
        // ========================クむズ内容==============================
        [Header("クイズ内容")]
        [SerializeField]
        private GameObject _panelQuizQuestion;
        /// <summary>
        /// Side panel of hint items. QuizStart and the answer callback close it, OnClickHints
        /// toggles it, and SelectedHint closes it before acting on the choice.
        /// </summary>
        [SerializeField]
        private TweenAnimeObject _panelQuizHintItems;
        /// <summary>
        /// Start gives each entry SelectedHint as its callback, and OnClickHints refreshes each
        /// entry's count before the panel is toggled.
        /// </summary>
        [SerializeField]
        private List<QuizHintItem> _quizHintItems;
        /// <summary>
        /// Parent of the four answer items. It is emptied for every question and after a run, and
        /// the fifty-fifty hint searches it for the wrong answers.
        /// </summary>
        [SerializeField]
        private Transform _quizSelections;
        [SerializeField]
        private MessageBox _messageBoxQuiz;
        [SerializeField]
        private Button _btnSurrender;     // あきらめるボタン
        // ========================クむズ正解==============================
        [Header("クイズ正解")]
        [SerializeField]
        private TweenAnimeObject _panelQuizResult;
        [SerializeField]
        private Text _txtAnswerResult;
        [SerializeField]
        private Text _txtAnswerDescription;
        // ========================クむズヒント==============================
        [Header("クイズヒント")]
        [SerializeField]
        private Button _btnTelephoneItem;
        [SerializeField]
        private Button _btnHintItem;
        [SerializeField]
        private TweenAnimeObject _panelQuizHint;
        [SerializeField]
        private Text _txtHintTitle;
        [SerializeField]
        private Text _txtHintValue;
        /// <summary>
        /// SelectedHint hides this share panel before every hint, and only AudienceSharing shows it
        /// again, because all hints reuse _panelQuizHint.
        /// </summary>
        [SerializeField]
        private ShareItems _shareAudience;
        [SerializeField]
        private TweenAnimeObject _panelQuizHintEmpty;
        [SerializeField]
        private Text _txtQuizHintItemTitle;
        [SerializeField]
        private Text _txtQuizHintItemTitle2;
        [SerializeField]
        private Text _txtQuizHintItemAbout;
        [SerializeField]
        private Image _imgQuizHintItem;
        // ========================ヒント==============================
        [Header("ヒント")]
        [SerializeField]
        private TweenAnimeObject _panelQuizHelp;
        [SerializeField]
        private ScrollRect _helpScrollRect;
        /// <summary>
        /// Help pages shown one at a time, paired by index with _helpTabToggles in OnClickToggles.
        /// </summary>
        [SerializeField]
        private List<GameObject> _helpContents;
        [SerializeField]
        private List<Toggle> _helpTabToggles;
        // ========================スタミナ回埩==============================
        [Header("スタミナ回復")]
        [SerializeField]
        private TweenAnimeObject _staminaRecoverContents;
        [SerializeField]
        private Text _txtStaminaRecoverTitle;
        [SerializeField]
        private Text _txtStaminaRecoverAbout;
        [SerializeField]
        private Text _txtStaminaRecoverCount;
        // スタミナ回埩アむテム
        [SerializeField]
        private Button _btnStaminaRecoverItemUse;
        // ショップではスタミナ回埩させる
        [SerializeField]
        private Button _btnStaminaRecoverItemToShop;
#pragma warning disable 649
        // ========================レベルアップ Animatiion ==============================
        [Header("レベルアップ")]
        [SerializeField]
        private GameObject _animationParent;
        [SerializeField]
        private Text _txtLevelUpMessage;
        [SerializeField]
        private SkeletonAnimation _animationLevelUp;
#pragma warning restore 649
        // ========================チュヌトリアルUI==============================
        [Header("チュートリアル")]
        [SerializeField]
        private TweenAnimeObject _panelTutorialHint;

        // 遞択したクむズのレベル情報
        private QuizLevelsRow _selectedQuizLevels;
        /// <summary>
        /// Answers of the current run, keyed by quiz ID and true when correct. QuizBeginning
        /// creates a new dictionary for each run, and its count plus one is the question number
        /// shown in the header.
        /// </summary>
        private Dictionary<int, bool> _quizResults;
        // 遞択したクむズ
        private QuizRow _selectedQuiz;

        /// <summary>
        /// Starts at 1 so that the first Update already passes the threshold and refreshes the
        /// stamina text. After that the counter resets to 0, and the text refreshes about once per
        /// second.
        /// </summary>
        private float _staminaTimeStamp = 1f;

        /// <summary>
        /// Set once the telephone item has been spent on the current question, so reopening that
        /// hint costs nothing more. QuizStart clears it through TelephoneItemUpdate(false), so
        /// every new question needs another item.
        /// </summary>
        private bool _isUseTelephoneItem = false;

        // ゲヌムシヌン開始
        void Start()
        {
            // Every visit opens on the section list, which also applies any level-up earned since
            // the last check.
            ShowQuizSections();

            // In the quiz tutorial two illustrations are chained. After the second one closes, the
            // level item for row ID_1 is highlighted, so that item must exist by then or Find
            // returns null.
            if (TutorialManager.CurrentScene == TutorialScene.Quiz)
            {
                UIManager.ResetPickupUI();
                UIManager.ShowTutorialIllust(UIManager.TutorialIllust.Quiz_1, () =>
                {
                    UIManager.ShowTutorialIllust(UIManager.TutorialIllust.Quiz_2, () =>
                    {
                        var quiz = UnityEngine.Object.FindObjectsOfType<QuizLevelItem>().ToList().Find((QuizLevelItem item) => { return item.QuizLevel == QuizLevels.Instance.GetRow(QuizLevels.rowIds.ID_1); });
                        UIManager.PickupUI(quiz.gameObject, false, true, Position.Bottom);
                    });
                });
            }

            // The surrender button appears only after the game is completed, while the close
            // handler offers giving up at any time during a run.
            _btnSurrender.gameObject.SetActive(TutorialManager.IsGameCompleted);

            _quizHintItems.ForEach((item) => { item.SelectedHint = SelectedHint; });

            // Filled once here so the header is right before the first Update refresh.
            _txtStamina.text = GameManager.SaveData.StaminaState();
            _txtStaminaRecoveryTime.text = GameManager.SaveData.StaminaRecoverTime();
        }

        void OnEnable()
        {
            // Paired with the removal in OnDisable so that a disabled or destroyed scene stops
            // answering close requests.
            SystemManager.CloseDetailDalogHandler += CheckQuizStarted;
        }

        void OnDisable()
        {
            SystemManager.CloseDetailDalogHandler -= CheckQuizStarted;
        }

        void Update()
        {
            // Time.deltaTime accumulates across frames, so this refresh follows real time and not
            // the frame rate.
            _staminaTimeStamp += Time.deltaTime;
            if (_staminaTimeStamp > 1.0f)
            {
                _staminaTimeStamp = 0f;
                _txtStamina.text = GameManager.SaveData.StaminaState();
                _txtStaminaRecoveryTime.text = GameManager.SaveData.StaminaRecoverTime();
            }
        }

        // GameScene戻りボタンクリック
        bool CheckQuizStarted()
        {
            // Returns true when it handled the close request and false when it did nothing. It
            // acts only while the quiz scene is the active one, and an open help panel is closed
            // before anything else.
            if (SceneName.ActiveNow == SceneName.Quiz)
            {
                // ヒントを開けるこずができたら閉じる
                if (_panelQuizHelp.IsShown)
                {
                    _panelQuizHelp.Close();
                    return true;
                }
                // クむズが始っおいる
                if (_panelQuizQuestion.activeSelf)
                {
                    // ヒントを開けるこずができたら閉じる
                    if (_panelQuizHint.IsShown)
                    {
                        _panelQuizHint.Close();
                    }
                    else if (_panelQuizHintEmpty.IsShown)
                    {
                        _panelQuizHintEmpty.Close();
                    }
                    else if (_panelQuizResult.IsShown)
                    {
                        _panelQuizResult.Close(QuizResultCloseComplete);
                    }
                    else
                    {
                        // Confirming goes straight back to the list. The stamina spent on this run
                        // is not restored.
                        DefaultDialog dialog = DefaultDialog.Create(DialogStyle.YesNo, "クイズをあきらめますか？");
                        dialog.SetButtonYes(string.Empty, () =>
                        {
                            ShowQuizSections();
                        });
                        dialog.Show();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Complete handler for the Spine level-up animation, added in ShowQuizSections. Track 0
        /// plays "start" once and then hands over to the looping "kira" on track 1.
        /// </summary>
        private void LevelUpAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            switch (trackIndex)
            {
                // start
                case 0:
                    SoundManager.PlaySE("charm_up", 0f);
                    state.SetAnimation(1, "kira", true);
                    _txtLevelUpMessage.gameObject.SetActive(true);
                    _txtLevelUpMessage.transform.localScale = Vector3.zero;
                    // The message scales from zero to full size after a 1 s delay over 2 s with an
                    // elastic ease, while "kira" keeps looping.
                    iTween.ScaleTo(_txtLevelUpMessage.gameObject, iTween.Hash("scale", Vector3.one, "delay", 1f, "time", 2f, "easetype", iTween.EaseType.easeOutElastic));
                    break;
                // kira
                case 1:
                    // The looping track reports completion at the end of each loop. Once loopCount
                    // is above 3 everything is hidden and the handler removes itself, so the next
                    // level-up subscribes it fresh without doubling calls.
                    if (loopCount > 3)
                    {
                        state.ClearTracks();
                        _animationParent.SetActive(false);
                        _txtLevelUpMessage.gameObject.SetActive(false);
                        _animationLevelUp.gameObject.SetActive(false);
                        state.Complete -= LevelUpAnimationComplete;
                    }
                    break;
            }
        }

        // マむドク始凊理
        private void ShowQuizSections()
        {
            // Returns the screen to the section list. It is called at start, after giving up and
            // after each run.
            SoundManager.PlayBGM("home", 0.9f);

            // クむズ䞀芧パネルを開く
            _panelQuizList.gameObject.SetActive(true);
            // クむズ内容パネルを閉じる
            _panelQuizQuestion.gameObject.SetActive(false);

            // ヘッダヌ情報を切り替えるNormal or Quiz
            _frameNormalData.SetActive(true);
            _frameQuizData.SetActive(false);

            // quiz list item  ?    starの数で解法するようになっおるので
            //問題数ではない
            _quizSections.RemoveChildrens();
            // Sections unlock by the total of cleared quizzes, not by level. For example, with 25
            // cleared and sections needing 0, 20 and 40, the first two are listed and the footer
            // shows the next section's ID with "25 / 40".
            int releaseStars = Quiz.Instance.CountCleared();
            List<QuizSectionsRow> ready = QuizSections.Instance.Rows.FindAll((row) => { return row._ReleaseStars <= releaseStars; });
            GameObject quizSectionItemPrefab = AssetsManager.LoadingAsset<GameObject>("prefabs", "QuizSectionItem");
            ready.ForEach((section) =>
            {
                QuizSectionItem quizSectionItem = UnityEngine.Object.Instantiate(quizSectionItemPrefab).GetComponent<QuizSectionItem>();
                quizSectionItem.QuizSection = section;
                quizSectionItem.SelectedQuizLevelItem = SelectedQuizLevelItem;
                quizSectionItem.SetParent(_quizSections);
            });


            // Last throws when nothing is released, so at least one section must need no more than
            // the current cleared count. The last released row counts as the current section.
            var currentSectionsRow = ready.Last();
            if (ready.Last().Next() != null)
            {
                QuizSectionsRow nextRow = currentSectionsRow.Next();
                Debug.Log(nextRow.ToString());
                _txtNextQuizConditions.text = string.Format("レベル{0} トータル {1} / {2} 個", nextRow._QuizSectionID, releaseStars, nextRow._ReleaseStars);
            }
            else
            {
                // Without a following section the whole conditions block is hidden, and nothing in
                // this class shows it again.
                _txtNextQuizConditions.transform.parent.gameObject.SetActive(false);
            }

            // The saved level follows the current section's ID. When it is behind, LevelUp
            // receives that ID directly, so several levels can pass at once. The level-up
            // animation starts, and when GetReward returns true a reward dialog opens 5 s later.
            if (GameManager.SaveData.Level < currentSectionsRow._QuizSectionID)
            {
                IGAWorksManager.FirstTimeExp("maid-level-up");      // 初メむドレベルアップ
                GameManager.SaveData.LevelUp(currentSectionsRow._QuizSectionID);
                IGAWorksManager.Retention("maid-levelup-" + GameManager.SaveData.Level);

                _animationParent.SetActive(true);
                _animationLevelUp.gameObject.SetActive(true);
                _animationLevelUp.state.SetAnimation(0, "start", false);
                // Removed again inside LevelUpAnimationComplete once the "kira" loops are done.
                _animationLevelUp.state.Complete += LevelUpAnimationComplete;
                if (currentSectionsRow.GetReward())
                {
                    HomeScene.HomeStatusUpdate();
                    SystemManager.CallWaitForSeconds(5f, () =>
                    {
                        string message = string.Format("おめでとうございます！\n<size=50>「{0} <size=40>{1}個</size>」</size>を\nプレゼントしました！", Items.Instance.GetRow(currentSectionsRow._Reward_ID)._Name, currentSectionsRow._Reward_Count);
                        DefaultDialog.Create(DialogStyle.OK, message).Show();
                    });
                }
            }
            // UI Data
            _txtStarCount.text = releaseStars.Numbers();
            _txtMaidLevel.text = GameManager.SaveData.Level.Numbers();
        }

        /// <summary>
        /// Callback handed to every section item. With zero stamina it opens the recovery popup
        /// instead; otherwise it asks for confirmation before spending stamina.
        /// </summary>
        private void SelectedQuizLevelItem(QuizLevelsRow quizLevelsRow)
        {
            if (TutorialManager.CurrentScene == TutorialScene.Quiz)
            {
                UIManager.ResetPickupUI();
            }
            if (GameManager.SaveData.Stamina == 0)
            {
                ShowStaminaRecoveryPopup(false);
            }
            else
            {
                string message = string.Format("マリスとお勉強を始めますか？\nお勉強ではスタミナを 1 消費します。\n\n現在のスタミナ {0}", GameManager.SaveData.StaminaState());
                DefaultDialog dialog = DefaultDialog.Create(DialogStyle.YesNo, message);
                // In the tutorial the dialog has only the OK button, so the player cannot decline
                // the first run.
                if (TutorialManager.CurrentScene == TutorialScene.Quiz)
                {
                    dialog.SetStyle(DialogStyle.OK);
                }
                dialog.SetButtonYes(string.Empty, () =>
                {
                    QuizBeginning(quizLevelsRow);
                });
                dialog.Show();
            }
        }

        private void QuizBeginning(QuizLevelsRow quizLevelsRow)
        {
            // UseStamina must succeed before any run state is reset. If it returns false nothing
            // changes and the list stays open.
            if (GameManager.SaveData.UseStamina() == true)
            {
                // Effects: Sounds:
                SoundManager.PlayBGM("quiz", 0.9f);
                // 遞択したレベルを芚える
                _selectedQuizLevels = quizLevelsRow;
                // 解答結果を初期化する
                _quizResults = new Dictionary<int, bool>();
                // 遞択したクむズも初期化する
                _selectedQuiz = null;
                // クむズ䞀芧パネルを閉じる
                _panelQuizList.gameObject.SetActive(false);
                // クむズ内容パネルを開く
                _panelQuizQuestion.gameObject.SetActive(true);
                // ヘッダー情報を切り替えるquiz
                _frameNormalData.SetActive(false);
                _frameQuizData.SetActive(true);
                // クむズの結果を衚瀺する解答前なのでほずんど☆が出るだけ
                UpdateQuizResults();

                // Every slot starts waiting and is marked OKResulted when its quiz is already
                // cleared from an earlier run. Animator i maps to quiz ID i of the level.
                _resultAnimators.ForEach((animator) =>
                {
                    int index = _resultAnimators.IndexOf(animator);
                    QuizRow row = Quiz.Instance.GetRow(_selectedQuizLevels._QuizIDs[index].ID());
                    animator.SetBool("OKResulted", row.IsCleared());
                    animator.SetBool("Wait", true);
                    animator.ResetTrigger("Answer");
                });

                // Clears any answers and item buttons left from the previous run. The hint button
                // reappears only once the first question has been shown.
                _quizSelections.RemoveChildrens();
                _btnHintItem.gameObject.SetActive(false);
                _btnTelephoneItem.gameObject.SetActive(false);
                // Before any answer this reads "1 / n" for a level with n quizzes.
                _txtQuizCount.text = string.Format("{0} / {1}", _quizResults.Count + 1, _selectedQuizLevels._QuizIDs.Count);
                // The first question follows only through this message's callback.
                _messageBoxQuiz.Show("これからクイズを始める。\n準備はいいか？", () => { QuizStart(); }, null, null, true);
            }
        }

        /// <summary>
        /// Only answered quizzes change: each gets the Answer trigger, Trues set to its correctness
        /// and OKResulted cleared. Slots not yet answered keep what QuizBeginning set.
        /// </summary>
        private void UpdateQuizResults()
        {
            foreach (int quizID in _selectedQuizLevels._QuizIDs)
            {
                int index = _selectedQuizLevels._QuizIDs.IndexOf(quizID);
                if (_quizResults.ContainsKey(quizID))
                {
                    _resultAnimators[index].SetBool("OKResulted", false);
                    _resultAnimators[index].SetTrigger("Answer");
                    _resultAnimators[index].SetBool("Trues", _quizResults[quizID]);
                }
            }
        }

        /// <summary>
        /// Shows the next question of the level in order and builds its answer items.
        /// </summary>
        private void QuizStart()
        {
            // Hintを初期化
            if (_panelQuizHintItems.IsShown)
            {
                _panelQuizHintItems.Close();
            }
            // The telephone hint resets for every question: the flag is cleared and the telephone
            // button is hidden.
            TelephoneItemUpdate(false);

            // 前のマリスを戻す
            _marisAnimator.ResetTrigger("Answer");
            _marisAnimator.SetTrigger("Return");

            // クむズのカりント曎新
            _txtQuizCount.text = string.Format("{0} / {1}", _quizResults.Count + 1, _selectedQuizLevels._QuizIDs.Count);
            // クむズ解答項目を初期化する
            _quizSelections.RemoveChildrens();
            // クむズ内容項目を初期化する
            int quizIndex = _selectedQuiz == null ? 0 : _selectedQuizLevels._QuizIDs.IndexOf(_selectedQuiz._QuizID) + 1;
            // quizIndex is 0 for the first question and otherwise the index after the current
            // quiz. With IDs [10, 11, 12] and the current quiz 11 it is 2, so 12 loads.
            // QuizResultCloseComplete calls this only when the current quiz is not the last, which
            // keeps the index in range.
            _selectedQuiz = Quiz.Instance.GetRow(_selectedQuizLevels._QuizIDs[quizIndex].ID());
            GameObject quizSelectionItemPrefab = AssetsManager.LoadingAsset<GameObject>("prefabs", "QuizSelectionItem");

            // animationしながらなので䞊に打たないずダメ
            _messageBoxQuiz.Show(_selectedQuiz._Question, null, null, () =>
            {
                // Built inside the message box callback, so the hint button and answers appear
                // only when it fires, not when the question text is set.
                _btnHintItem.gameObject.SetActive(true);
                if (TutorialManager.CurrentScene == TutorialScene.Quiz)
                {
                    _panelTutorialHint.Show(() =>
                    {
                        UIManager.PickupUI(_btnHintItem.gameObject, true, false, Position.Top);
                    }, null);
                }
                // 解答項目をアニメションを付けお芚醒させる
                for (int i = 1; i <= 4; i++)
                {
                    // Selection IDs run from 1 to 4, and the item whose ID equals _Result is
                    // flagged correct. Each item starts 0.1 s after the previous one: 0.1, 0.2,
                    // 0.3, 0.4 s.
                    QuizSelectionItem quizSelectionItem = UnityEngine.Object.Instantiate(quizSelectionItemPrefab).GetComponent<QuizSelectionItem>();
                    quizSelectionItem.SetSelection(_selectedQuiz.SelectionText(i), i, _selectedQuiz._Result == i);
                    quizSelectionItem.SetParent(_quizSelections);
                    quizSelectionItem.PlayAnimation(0.1f * i);
                    // After one pick every answer button is disabled, so a second answer cannot be
                    // sent for this question.
                    quizSelectionItem.SelectedQuizSelection = () =>
                    {
                        _quizSelections.GetComponentsInChildren<Button>().ToList().ForEach((button) => { button.enabled = false; });
                    };

                    quizSelectionItem.SelectedQuizSelectionItem = (selectedSelectionID) =>
                    {
                        // The result is stored under the quiz ID and all answered slots are
                        // redrawn. quizIndex, captured from the enclosing call, picks this
                        // question's slot.
                        bool result = _selectedQuiz.Answer(selectedSelectionID);
                        _quizResults[_selectedQuiz._QuizID] = result;
                        UpdateQuizResults();
                        _resultAnimators[quizIndex].SetBool("OKResulted", false);
                        _marisAnimator.ResetTrigger("Return");
                        _marisAnimator.SetTrigger("Answer");
                        _marisAnimator.SetBool("Trues", result);
                        if (_panelQuizHintItems.IsShown)
                        {
                            _panelQuizHintItems.Close();
                        }

                        // After 0.5 s a correct answer opens the explanation panel, whose close
                        // leads to QuizResultCloseComplete. A wrong answer goes there directly,
                        // with no explanation.
                        SystemManager.CallWaitForSeconds(0.5f, () =>
                        {
                            if (result)
                            {
                                ShowResult();
                            }
                            else
                            {
                                QuizResultCloseComplete();
                            }
                        });

                    };
                }
            }, true);
        }
        // 解答結果衚瀺
        private void ShowResult()
        {
            // Shows the text of the correct selection and the quiz's description, whichever answer
            // was picked.
            _panelQuizResult.Show(null, null);
            _txtAnswerResult.text = _selectedQuiz.SelectionText(_selectedQuiz._Result);
            _txtAnswerDescription.text = _selectedQuiz._Description;
        }

        /// <summary>
        /// Runs through OnShowFinishComplete of the summary dialog. With no stamina left, a message
        /// comes first. The recovery popup opens only if the level-up animation is not showing, so
        /// the two do not overlap.
        /// </summary>
        private void QuizClosed()
        {
            _marisAnimator.ResetTrigger("Answer");
            _marisAnimator.SetTrigger("Return");
            _quizSelections.RemoveChildrens();
            // スタミナチェック
            if (GameManager.SaveData.Stamina == 0)
            {
                _messageBoxQuiz.Show("どうやらスタミナがないようだな。\n短い動画を見たら回復するみたいだぞ？", () =>
                {
                    ShowQuizSections();
                    if (_animationParent.activeSelf == false)
                    {
                        ShowStaminaRecoveryPopup(true);
                    }
                }, null, null, true);
            }
            else
            {
                ShowQuizSections();
            }
        }
        // クむズが終わった
        private void QuizClose()
        {
            // Every quiz is answered by now, so _quizResults.Count equals the level's quiz count.
            // For example, 7 correct of 10 gives the retry message with "7 / 10"; 10 of 10 gives
            // the full-marks message.
            _btnHintItem.gameObject.SetActive(false);
            int correct = _quizResults.Count(item => item.Value == true);
            string message = string.Empty;
            if (correct >= _quizResults.Count)
            {
                message = string.Format("クイズ{0}の問題に全問正解しました！", _selectedQuizLevels._QuizLevelID);
            }
            else
            {
                message = string.Format("クイズ{0}の問題が終わりました！\n正解数は {1} / {2} 問です。\n全問正解するまで\n何度も挑戦することができます。", _selectedQuizLevels._QuizLevelID, correct, _quizResults.Count);
            }
            DefaultDialog dialog = DefaultDialog.Create(DialogStyle.OK, message);
            dialog.SetButtonYes("閉じる", null);
            dialog.OnShowFinishComplete = QuizClosed;

            // Recomputed after this run's answers. cleared checks IsCleared for every quiz of this
            // level, not this run's results.
            int releaseStars = Quiz.Instance.CountCleared();
            // この10問解いた数
            int cleared = _selectedQuizLevels._QuizIDs.Count((row) => { return Quiz.Instance.GetRow(row.ID()).IsCleared(); });
            // 解いた詳しい数
            List<QuizSectionsRow> ready = QuizSections.Instance.Rows.FindAll((row) => { return row._ReleaseStars <= releaseStars; });
            // 次の以降する数
            QuizSectionsRow currentSectionsRow = ready.Last();
            // The first group shows the level's cleared count and the progress toward the next
            // section; that second line is left out at the last section. The second group shows
            // the remaining stamina.
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add(string.Format("クイズ{0} 獲得数", _selectedQuizLevels._QuizLevelID), string.Format("{0} / {1}", cleared, _selectedQuizLevels._QuizIDs.Count));
            QuizSectionsRow nextRow = currentSectionsRow.Next();
            if (nextRow != null)
            {
                values.Add(string.Format("レベル{0} まで", nextRow._QuizSectionID), string.Format("{0} / {1}", releaseStars, nextRow._ReleaseStars));
            }
            dialog.SetKeyValues(values, 720, true);

            dialog.SetKeyValues(new Dictionary<string, string>(){
                {
                    "スタミナ", string.Format("あと{0}",GameManager.SaveData.StaminaState())
                },
            }, 720, false);
            dialog.Show();
        }
        // クむズが終了しお、閉じるだけず次の質問
        private void QuizResultCloseComplete()
        {
            // Moves to the next question unless the current quiz is the level's last ID, in which
            // case the run ends with the summary.
            if (_selectedQuizLevels._QuizIDs.Last() != _selectedQuiz._QuizID)
            {
                QuizStart();
            }
            else
            {
                QuizClose();
            }
        }

        /// <summary>
        /// クむズの正解画面を出したら閉じる
        /// </summary>
        public void OnClickCloseResult()
        {
            // Same path as the close request handled in CheckQuizStarted.
            _panelQuizResult.Close(QuizResultCloseComplete);
        }

        /// <summary>
        /// 右の方に出おくるアむテム達を出すための
        /// </summary>
        public void OnClickHints()
        {
            // Counts are refreshed on every press. When closing, the object is deactivated only
            // after the close animation; when opening, it is activated before Show so the
            // animation can run.
            SoundManager.PlaySE("system_ok", 0f);
            _quizHintItems.ForEach((item) => { item.CountUpdate(); });
            // 閉じるよ
            if (_panelQuizHintItems.IsShown)
            {
                _panelQuizHintItems.Close(() =>
                {
                    _panelQuizHintItems.gameObject.SetActive(false);
                });
            }
            // 開くよ
            else
            {
                _panelQuizHintItems.gameObject.SetActive(true);
                _panelQuizHintItems.Show(null, null);
            }
        }

        /// <summary>
        /// 右の方に出おくるアむテム達から遞んだら最終ヒント・ヒント解説を出す・答えを隠す
        /// </summary>
        private void SelectedHint(QuizHintType type)
        {
            // 閉じた埌にイベント発生させないず挙動がおかしくなるよ
            _panelQuizHintItems.Close(() =>
            {
                // ショップを衚瀺する
                if (type == QuizHintType.Shop)
                {
                    // The shop choice leaves for the shop scene and sets no hint text.
                    GameManager.LoadSubScene(SceneName.Shop, null);
                    return;
                }
                _shareAudience.gameObject.SetActive(false);
                // The row key is the enum name ("G" format), so QuizHints needs a row for every
                // type that reaches here. The telephone path later replaces the text in
                // ShowTelephoneItem.
                var row = QuizHints.Instance.GetRow(type.ToString("G"));
                _txtHintTitle.text = row._Name;
                _txtHintValue.text = row._UseDescription;

                switch (type)
                {
                    case QuizHintType.Audience:
                        AudienceSharing();
                        break;

                    case QuizHintType.Telephone:
                        // The item is spent only the first time per question; after that the hint
                        // opens again for free. With none held, the empty panel shows the item's
                        // name, description and sprite.
                        if (_isUseTelephoneItem == false)
                        {
                            // 電話を持っおおら
                            if (Items.Instance.GetRow(Items.rowIds.Telephone).HoldCount() > 0)
                            {
                                // Useアむテムを消費する
                                Items.Instance.GetRow(Items.rowIds.Telephone).Use();
                                TelephoneItemUpdate();
                                ShowTelephoneItem();
                            }
                            // 持っおない
                            else
                            {
                                _panelQuizHintEmpty.Show(null, null);
                                _txtQuizHintItemTitle.text = _txtQuizHintItemTitle2.text = Items.Instance.GetRow(Items.rowIds.Telephone)._Name;
                                _txtQuizHintItemAbout.text = string.Format("{0}\nアイテムがありません！", Items.Instance.GetRow(Items.rowIds.Telephone)._Description);
                                Items.Instance.GetRow(Items.rowIds.Telephone).LoadSprite((sprite) =>
                                {
                                    // The sprite is applied in the load callback, and only while
                                    // the image field is set.
                                    if (_imgQuizHintItem != null)
                                        _imgQuizHintItem.sprite = sprite;
                                });
                            }
                        }
                        else
                        {
                            ShowTelephoneItem();
                        }
                        break;

                    case QuizHintType.FiftyFifty:
                        // 50-50を持っおるか
                        if (Items.Instance.GetRow(Items.rowIds.FiftyFifty).HoldCount() > 0)
                        {
                            // Useアむテムを消費する
                            Items.Instance.GetRow(Items.rowIds.FiftyFifty).Use();
                            _panelQuizHint.Show(null, null);
                            //たず不正解を入手する５０遞択肢があるずして
                            List<QuizSelectionItem> selectionItems = _quizSelections.GetComponentsInChildren<QuizSelectionItem>().ToList().FindAll((item) => { return item.SelectionID != _selectedQuiz._Result; });

                            //䞍正解を正解たで絞り蟌む
                            QuizSelectionItem escapeTarget = selectionItems.RandomGet();
                            selectionItems.ForEach((item) =>
                            {
                                if (item != escapeTarget)
                                    item.PlayReverseAnimation(0.2f);
                            });
                        }
                        else
                        {
                            _panelQuizHintEmpty.Show(null, null);
                            _txtQuizHintItemTitle.text = _txtQuizHintItemTitle2.text = Items.Instance.GetRow(Items.rowIds.FiftyFifty)._Name;
                            _txtQuizHintItemAbout.text = string.Format("{0}\nアイテムがありません！", Items.Instance.GetRow(Items.rowIds.FiftyFifty)._Description);
                            Items.Instance.GetRow(Items.rowIds.FiftyFifty).LoadSprite((sprite) =>
                            {
                                if (_imgQuizHintItem != null)
                                    _imgQuizHintItem.sprite = sprite;
                            });
                        }

                        break;
                }
            });
        }

        /// <summary>
        /// Keeps the flag and the telephone button in step. The default of true marks the item as
        /// bought for this question.
        /// </summary>
        private void TelephoneItemUpdate(bool isUse = true)
        {
            _isUseTelephoneItem = isUse;
            _btnTelephoneItem.gameObject.SetActive(isUse);
        }

        // 公開匏twitter
        private void AudienceSharing()
        {
            // The screen is captured to "quiz.png" first. Only in the capture callback are the
            // share panel and hint panel shown, with the question and all four answers as text.
            SystemManager.TakeCapture("quiz.png", (texture) =>
            {
                _shareAudience.gameObject.SetActive(true);
                _panelQuizHint.Show(null, null);
                _shareAudience.ShareTexture = texture;
                _shareAudience.ShareURL = AppData.URL_APP_PAGE;
                _shareAudience.ShareText = "#マリスとクイズ\n問題：" + _selectedQuiz._Question;
                _shareAudience.AppendTextLINE = string.Format("・{0}\n・{1}\n・{2}\n・{3}", _selectedQuiz._Answer1, _selectedQuiz._Answer2, _selectedQuiz._Answer3, _selectedQuiz._Answer4);
                _shareAudience.ShareCompletion = ShareCompletion;
            });
        }

        /// <summary>
        /// The hint panel closes whatever the share result; the retention call runs only on
        /// success.
        /// </summary>
        private void ShareCompletion(bool result, ShareType type)
        {
            if (result)
            {
                IGAWorksManager.Retention("share", "quiz");
            }
            _panelQuizHint.Close();
        }

        // あわらめボタンクリック
        public void OnClickSurrender()
        {
            // Same confirmation as the close handler: confirming drops the run and returns to the
            // list.
            SoundManager.PlaySE("system_ok", 0f);
            DefaultDialog dialog = DefaultDialog.Create(DialogStyle.YesNo, "クイズをあきらめますか？");
            dialog.SetButtonYes(string.Empty, () =>
            {
                ShowQuizSections();
            });
            dialog.Show();
        }

        /// <summary>
        /// 電話アむテムを䜿ったのであれば衚瀺する
        /// </summary>
        public void ShowTelephoneItem()
        {
            // Replaces the text taken from QuizHints with the quiz's own hint, plus a note that it
            // can be viewed again without spending an item.
            _panelQuizHint.Show(null, null);
            _txtHintValue.text = string.Format("{0}\n\n<size=40>（※アイテムの消費無しで再度確認できます。）</size>", _selectedQuiz._Hint);
            _shareAudience.gameObject.SetActive(false);
        }

        /// <summary>
        /// 電話・カンバ君のヒントを閉じるよ
        /// </summary>
        public void OnClickHintClose()
        {
            _panelQuizHint.Close();
        }

        // ヒント開くButtonクリック
        public void OnClickHelpShow()
        {
            // Scrolling is off while the panel animates in. In the callback it is turned back on
            // and set to 1, the top in Unity's normalized position.
            _helpScrollRect.enabled = false;
            _panelQuizHelp.Show(() =>
            {
                _helpScrollRect.enabled = true;
                _helpScrollRect.verticalNormalizedPosition = 1f;
            }, null);
        }
        // ヒント閉じるButtonクリック
        public void OnClickHelpClose()
        {
            _panelQuizHelp.Close();
        }

        // 各Tabクリック
        public void OnClickToggles(Toggle toggle)
        {
            SoundManager.PlaySE("system_ok", 0f);
            // The pressed toggle becomes non-interactable and the others interactable. The page
            // with the same index as the toggle is shown; a toggle not in the list gives index -1
            // and hides every page.
            _helpTabToggles.ForEach((t) =>
            {
                t.interactable = t != toggle;
            });
            int tabIndex = _helpTabToggles.IndexOf(toggle);
            _helpContents.ForEach((content) =>
            {
                _helpScrollRect.verticalNormalizedPosition = 1f;
                content.SetActive(_helpContents.IndexOf(content) == tabIndex);
            });
        }

        public void OnClickStaminaRecovery()
        {
            SoundManager.PlaySE("system_ok", 0f);
            // The popup is offered only below maximum stamina; at full stamina a notice is shown
            // instead.
            if (GameManager.SaveData.Stamina < GameManager.MaxStamina)
            {
                ShowStaminaRecoveryPopup(false);
            }
            else
            {
                DefaultDialog.Create(DialogStyle.OK, "スタミナは満タンです！").Show();
            }
        }

        /// <summary>
        /// スタミナ回埩画面を開くよ
        /// </summary>
        private void ShowStaminaRecoveryPopup(bool quziFinish)
        {
            // Does nothing at full stamina. quziFinish only chooses between the out-of-stamina
            // title and the full-recovery title.
            if (GameManager.SaveData.Stamina < GameManager.MaxStamina)
            {
                var stamina = Items.Instance.GetRow(Items.rowIds.StaminaRecovery);
                int holdCount = stamina.HoldCount();
                _txtStaminaRecoverTitle.text = quziFinish ? "スタミナがありません！" : "スタミナの全回復";
                // The wording depends on whether stamina is zero or only reduced, and on whether
                // any recovery item is held.
                _txtStaminaRecoverAbout.text = string.Format("ユイのスタミナが{0}。\n{1}か、\n動画を見て回復できます。", GameManager.SaveData.Stamina == 0 ? "ありません" : "減っています", holdCount == 0 ? "ショップで購入する" : "アイテムを使用する");
                _txtStaminaRecoverCount.text = string.Format("スタミナの全回復\t残り\t{0}個", holdCount.Numbers());
                _txtStaminaRecoverCount.color = holdCount > 0 ? Color.black : Color.red;
                // Exactly one of the use and shop buttons is shown, decided by whether any item is
                // held.
                _btnStaminaRecoverItemUse.gameObject.SetActive(holdCount > 0);
                _btnStaminaRecoverItemToShop.gameObject.SetActive(holdCount == 0);
                _staminaRecoverContents.Show(null, null);
            }
        }

        /// <summary>
        /// 䜕か䜿っおが終わったら画面を閉じる
        /// </summary>
        public void OnClickRecoveryClose()
        {
            _staminaRecoverContents.Close();
        }

        /// <summary>
        /// 動画を見る
        /// </summary>
        public void OnClickRecoveryMovieAd()
        {
            SoundManager.PlaySE("system_ok", 0f);
            _staminaRecoverContents.Close();
            // Stamina is restored only when the status is FinishedPlaying; any other status
            // changes nothing here.
            SystemManager.AdfurikunMovieAdStart((state) =>
            {
                if (state == AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying)
                {
                    IGAWorksManager.Retention("movie_ad", "quiz");
                    GameManager.SaveData.MaxRecoveryStamina();
                    DefaultDialog.Create(DialogStyle.OK, "スタミナを全回復しました！").Show();
                }
            });
        }

        /// <summary>
        /// スタミナ回埩アむテムを䜿う
        /// アむテムが足りなければショップに飛ばす
        /// </summary>
        public void OnClickRecoveryItemUse()
        {
            SoundManager.PlaySE("system_ok", 0f);
            _staminaRecoverContents.Close();
            // The held count is read again at the click. With none left the shop opens instead.
            var stamina = Items.Instance.GetRow(Items.rowIds.StaminaRecovery);
            if (stamina.HoldCount() > 0)
            {
                stamina.Use();
                GameManager.SaveData.MaxRecoveryStamina();
                DefaultDialog.Create(DialogStyle.OK, "スタミナを全回復しました！").Show();
            }
            else
            {
                GameManager.LoadSubScene(SceneName.Shop, null);
            }
        }

        public void OnClickHintItemEmptyClose()
        {
            _panelQuizHintEmpty.Close();
        }

        public void OnClickHintItemEmptyToShop()
        {
            // Closes the empty-item panel before leaving for the shop scene.
            _panelQuizHintEmpty.Close();
            GameManager.LoadSubScene(SceneName.Shop, null);
        }

        public void OnClickCloseTutorialPresent()
        {
            // The tutorial step advances only after the hint panel has finished closing.
            _panelTutorialHint.Close(() =>
            {
                UIManager.ResetPickupUI();
                TutorialManager.Next();
            });
        }
    }
}
