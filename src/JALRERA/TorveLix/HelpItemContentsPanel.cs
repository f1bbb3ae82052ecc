/*
 * A dialog panel describes one row of the Items table and its held count. It offers a use button
 * when any items are held and a shop link when none are. Show stores the callback for the base
 * show animation and then fills the fields through SetHelpItem. When the panel finishes closing,
 * the callback set by SetUseComplete receives _itemRow. The close and shop paths clear that row
 * first, so the callback gets null there, while the use path keeps it and passes the row.
 */
namespace JALRERA.TorveLix
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using JALRERA.UI;
    using JALRERA.Utility;
    using JALRERA.Manager;

    /// <summary>
    /// ヘルプアイテム
    /// </summary>
    public class HelpItemContentsPanel : TweenAnimeObject
    {
        #region Inspecter Field

        [Header("HelpItem")]

        [SerializeField]
        private Text _txtTitle;

        [SerializeField]
        private Text _txtAbout;

        [SerializeField]
        private Text _txtCount;

        [SerializeField]
        private Button _btnUse;

        [SerializeField]
        private Button _btnToShop;

        [SerializeField]
        private Image _imgItem;

        [SerializeField]
        private Text _txtItem;

        #endregion Inspecter Field

        /// <summary>
        /// The row currently shown. OnClickClose and OnClickToShop set it to null before closing,
        /// so the close callback receives null on those paths.
        /// </summary>
        private Google2u.ItemsRow _itemRow = null;

        /// <summary>
        /// 開始
        /// </summary>
        /// <param name="rowId"></param>
        /// <param name="onComplete"></param>
        public void Show(Google2u.Items.rowIds rowId, System.Action onComplete = null)
        {
            // Assigned before base.Show so the show animation's completion uses it; passing null
            // replaces any earlier callback.
            this._onShowComplete = onComplete;
            base.Show();

            this.SetHelpItem(rowId);
        }

        /// <summary>
        /// ヘルプアイテムの設定
        /// </summary>
        /// <param name="rowId"></param>
        public void SetHelpItem(Google2u.Items.rowIds rowId)
        {
            this._itemRow = Google2u.Items.Instance.GetRow(rowId);

            // holdCount decides the layout. Above zero, the panel shows the usage text, a black
            // count and the use button. At exactly zero, it shows the description plus a no-items
            // note, a red count and the shop button. A negative count takes the zero-style text
            // and colour but hides both buttons.
            int holdCount = this._itemRow.HoldCount();

            this._txtTitle.text = this._itemRow._Name;
            this._txtAbout.text = holdCount > 0 ? this._itemRow._UseAbout
                                                : string.Format("{0}\nアイテムがありません！",
                                                                this._itemRow._Description);
            this._txtCount.text       = string.Format("残り\t\t{0}個", holdCount.Numbers());
            this._txtCount.color      = holdCount > 0 ? UnityEngine.Color.black : UnityEngine.Color.red;
            this._imgItem.sprite      = this._itemRow.LoadSprite();
            this._txtItem.text        = this._itemRow._Name;
            this._btnUse.gameObject.SetActive(holdCount > 0);
            this._btnToShop.gameObject.SetActive(holdCount == 0);
        }

        /// <summary>
        /// 使用完了時の処理を設定
        /// </summary>
        /// <param name="onComplete"></param>
        public void SetUseComplete(System.Action<Google2u.ItemsRow> onComplete)
        {
            // Overwrites any previous close callback. The row is read when closing finishes, not
            // when this is set, so it reflects any clearing done by the click handlers.
            base._onCloseComplete = () =>
            {
                onComplete(this._itemRow);
            };
        }

        public void OnClickClose()
        {
            this._itemRow = null;
            this.Close();
        }

        public void OnClickUse()
        {
            SoundManager.PlaySE("system_ok");
            this.Close();
        }

        public void OnClickToShop()
        {
            SoundManager.PlaySE("system_ok");

            this._itemRow = null;

            this.Close();

            // The panel starts closing, with _itemRow already null, before the shop scene is
            // loaded.
            GameManager.LoadSubScene(SceneName.Shop);
        }
    }
}
