/*
 * A list cell for one scenario level. Assigning Item fills the number and title for enabled rows
 * and sets whether the button is usable from the saved scenario level. Clicking plays a sound and
 * opens a yes/no dialog, and a yes loads that scenario's scene.
 */
namespace JALRERA.TorveLix
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using JALRERA.UI;
    using JALRERA.Manager;

    /// <summary>
    /// シナリオアイテムセル
    /// </summary>
    public class StoryItemCell : JALRERA.UI.ContentChildren
    {
        #region Inspecter Field

        [SerializeField]
        private Text _txtNo;

        [SerializeField]
        private Text _txtTitle;

        [SerializeField]
        private Button _btnStory;

        #endregion Inspecter Field

        private Google2u.ScenarioLevelsRow _item = null;

        public Google2u.ScenarioLevelsRow Item
        {
            get
            {
                return this._item;
            }
            set
            {
                this._item = value;

                // Enable が OFF のは初期か実装前なので非表示
                if (this._item._Enable)
                {
                    // The shown number is the scenario ID minus one, so ID 22 displays as 21. For
                    // disabled rows both texts keep whatever they held before.
                    this._txtNo.text    = string.Format("{0}", this._item._ScenariolID - 1);
                    this._txtTitle.text = string.Format("{0}", this._item._Label);
                }

                // A row is selectable only when its ID is at or below the saved ScenarioLevel; for
                // example, saved level 21 allows IDs up to 21.
                this._btnStory.interactable =
                    this._item._ScenariolID <= GameManager.SaveData.ScenarioLevel;

                // シナリオ３は２をクリアしていればシナリオ直後でも選択可能
                if (this._item._ScenariolID == 22
                    && GameManager.SaveData.ScenarioLevel == 21)
                {
                    // The one exception is ID 22, which also becomes selectable at saved level 21,
                    // one step past the usual rule.
                    this._btnStory.interactable = true;
                }
            }
        }

        /// <summary>
        /// 選択
        /// </summary>
        public void OnClick()
        {
            SoundManager.PlaySE("system_ok");

            // The yes handler captures this cell, so it loads whatever _item holds when yes is
            // pressed.
            var dlg = JALRERA.UI.DefaultDialog.Create(DialogStyle.YesNo,
                                                 string.Format("{0}を再生しますか？",
                                                               this._item.Label()));
            dlg.SetButtonYes(string.Empty,
                             () =>
                             {
                                 GameManager.LoadScenarioScene(this._item);
                             });
            dlg.Show();
        }
    }
}
