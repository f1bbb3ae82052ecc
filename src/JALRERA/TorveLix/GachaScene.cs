/*
 * Lets the player spend a friend ticket to draw a random friend, shown through a chain of Spine
 * animations. OnClickGacha takes a ticket, draws and completes a row, and starts "Cutin" on track
 * 0. Each Complete event in GachaEffectComplete starts the next stage: "Box_open" on track 1, then
 * the result pop-in and a looping "Box_wait" on track 2. After the result tween ends the close
 * button is enabled. Closing plays "End" on track 3, and its completion hides the panel and
 * refreshes the ticket display. Tutorial state is checked on start and on close.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using Google2u;

namespace JALRERA.TorveLix
{
    /// <summary>
    /// ガシャシーン.
    /// </summary>
    public class GachaScene : BasePopupContentsScene
    {
        // ========================================
        #region Fields
        /// <summary> チケット数 </summary>
        [SerializeField] Text _txtTicketCount;
        /// <summary> 説明文 </summary>
        [SerializeField] Text _txtDescription;
        /// <summary> 矢印をTapして </summary>
        [SerializeField] GameObject _arrowTap;
        /// <summary> マリス </summary>
        [SerializeField] GameObject _objectMaris;

        [Header("Gacha")]
        /// <summary> ガシャパネル </summary>
        [SerializeField] GameObject _gachaPanel;
        /// <summary> ガシャエフェクト </summary>
        [SerializeField] SkeletonAnimation _gachaEffect;
        /// <summary> ガシャ結果 </summary>
        [SerializeField] SpriteRenderer _gachaResult;

        /// <summary> ガシャ閉じるボタン </summary>
        Button _btnGachaClose;
        /// <summary> フレンズ </summary>
        FriendsRow _lotteryFriendsRow;
        #endregion // Fields
        // ========================================
        #region MonoBehaviour functions
        protected override void Awake()
        {
            base.Awake();

            // The panel itself acts as the close button; it stays disabled until
            // GachaResultComplete runs at the end of the result tween.
            _btnGachaClose = _gachaPanel.GetComponent<Button>();
            _btnGachaClose.enabled = false;

            // チュートリアルからの遷移か?
            _onCloseContents = () => 
            {
				if (TutorialManager.CurrentScene == TutorialScene.GameCompleted)
				{
					HomeScene.HomeTutorialUpdate();
				}
                GameManager.EscapeNowScene();
            };
            UpdateTicketCount();
        }
        void Start()
        {
            // At the Ticket tutorial stage, Maris is highlighted and an illustration is shown;
            // dismissing it moves the tutorial to GameCompleted, which the close callback set in
            // Awake then checks.
            if (TutorialManager.CurrentScene == TutorialScene.Ticket)
            {
                UIManager.ResetPickupUI();
                UIManager.PickupUI(_objectMaris, false, true, Position.Top);
                UIManager.ShowTutorialIllust(Manager.UIManager.TutorialIllust.Ticket_1, () => 
                {
                    TutorialManager.CurrentScene = TutorialScene.GameCompleted;
                    UIManager.ResetPickupUI();
                });
            }
        }
        #endregion // MonoBehaviour functions
        // ========================================
        #region Private Functions
        /// <summary>
        /// チケットカウントの更新.
        /// </summary>
		public void UpdateTicketCount()
        {
			int ticketCount = GameManager.SaveData.FriendTickets;
			_txtTicketCount.text = string.Format("× {0}枚", ticketCount.Numbers());
			// Example: 0 tickets gives red text, an empty description, a hidden arrow and a
			// ShowContents call; 1 or more gives white text and the tap prompt.
			_txtTicketCount.color = ticketCount > 0 ? Color.white : Color.red;
			_txtDescription.text = ticketCount > 0 ? "マリスをタップすると\nお散歩へ出かけるよ！！" : string.Empty;
			_arrowTap.SetActive(ticketCount > 0);
			if (ticketCount == 0)
            {
                ShowContents();
            }
        }

        /// <summary>
        /// ガシャ演出の完了.
        /// </summary>
        /// <param name="state">State.</param>
        /// <param name="trackIndex">Track index.</param>
        /// <param name="loopCount">Loop count.</param>
        void GachaEffectComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            // Each stage uses its own track, so clearing before the switch leaves only the next
            // stage playing; the looping Box_wait on track 2 completes each loop and is left to
            // play until the close button.
            if (trackIndex != 2) state.ClearTracks();

            switch (trackIndex)
            {
            // "Cutin" on track 0 has finished.
            case 0: // 光
                {
                    // 閉じた箱開ける
                    state.SetAnimation(1, "Box_open", false);
                }
                break;
            case 1: // 箱を開けた
                {
                    // ガシャ結果の表示
					JALRERA.Manager.SoundManager.PlaySE("gacha");
				    _gachaResult.transform.localScale = Vector3.zero;
				    // The result grows from zero to twice its size over 0.5 s. iTween calls
				    // GachaResultComplete on this object by name when it ends, so that method name
				    // must not change.
				    iTween.ScaleTo(_gachaResult.gameObject, iTween.Hash(
				        "scale", Vector3.one * 2.0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, 
				        "oncomplete", "GachaResultComplete", "oncompletetarget", gameObject));
                    // 待機に切り替える
                    state.SetAnimation(2, "Box_wait", true);
                }
                break;
            case 3: // 終了
                {
                    // Unsubscribing here stops the next OnClickGacha, which subscribes again, from
                    // adding a second handler.
                    state.Complete -= GachaEffectComplete;
                    _gachaPanel.gameObject.SetActive(false);
					HomeScene.HomeStatusUpdate();
                    // The ticket display is refreshed after the draw; with no tickets left this
                    // also calls ShowContents.
                    UpdateTicketCount();
                }
                break;
            } // switch
        } // func

        /// <summary>
        /// ガシャ結果 - コールバック
        /// </summary>
        void GachaResultComplete()
        {
            _btnGachaClose.enabled = true;
        }
        #endregion // Private Functions
        // ========================================
        #region UI EventListener
        /// <summary>
        /// クリックしたときのガシャ.
        /// </summary>
        public void OnClickGacha()
        {
            // All the following steps run only when UseFriendTickets returns true; otherwise the
            // click does nothing.
            if (GameManager.SaveData.UseFriendTickets() == true)
            {
                SoundManager.PlaySE("ticket_use");
                _lotteryFriendsRow = Friends.Instance.Lottery();
                _lotteryFriendsRow.Complete();
                _lotteryFriendsRow.LoadSprite(sprite => 
                    {
                        _gachaResult.sprite = sprite;
                    });
                _gachaPanel.gameObject.SetActive(true);
                // The handler is added before the first animation starts, so the Cutin completion
                // is caught.
                _gachaEffect.state.Complete += GachaEffectComplete;
                _gachaEffect.state.ClearTracks();
                _gachaEffect.state.SetAnimation(0, "Cutin", false);
                SoundManager.PlaySE("gacha_jingle");
            }   
        } // func

        /// <summary>
        /// クリックしたときのガシャ閉じる.
        /// </summary>
        public void OnClickGachaClose()
        {
            // Disabling the button at once stops a second close while the End stage plays.
            _btnGachaClose.enabled = false;
            // Clearing the tracks stops the looping Box_wait, so the Complete event of "End" on
            // track 3 is what reaches case 3.
            _gachaEffect.state.ClearTracks();
            _gachaEffect.state.SetAnimation(3, "End", false);
            _gachaResult.transform.localScale = Vector3.zero;
        } // func

        /// <summary>
        /// クリックしたときのショップ.
        /// </summary>
        public void OnClickToShop()
        {
            // The popup is closed before the Shop sub-scene is loaded.
            _popupContens.Close();
            GameManager.LoadSubScene(SceneName.Shop);
        } // func
        #endregion // UI EventListener
    } // class
} // namespace
