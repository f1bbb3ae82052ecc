/*
 * Lists each Works row as a WorkItemCell. Selecting one fills a popup with the work's name, tap
 * count, scenario points and image, then shows the popup. During the Work tutorial step, Start
 * shows the first illustration and advances the tutorial when it closes.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.UI;
	using JALRERA.Manager;
	using JALRERA.Utility;

	public class WorkScene : BaseListPopupContentsScene {

		// Serialize.
		[Header("PopupContens")]
		[SerializeField] Text _txtWorksName = null;
		[SerializeField] Text _txtWorksTapCount = null;
		[SerializeField] Text _txtWorksPoints = null;
		[SerializeField] Image _imgWork = null;

		#region MonoBehaviour function
		protected override void Start() {
			this._prefabName = typeof(WorkItemCell).Name;
			base.Start();

			// The tutorial check runs after base.Start.
			if (TutorialManager.CurrentScene == TutorialScene.Work) {
				UIManager.ResetPickupUI();

				// 導入前_01
				UIManager.ShowTutorialIllust(UIManager.TutorialIllust.Work_1, () => {
					TutorialManager.Next();
				});
			}
		}
		#endregion

		/// <summary>
		/// コンテンツ 更新.
		/// </summary>
		protected override void ContentsUpdate() {
			base.ContentsUpdate();

			Google2u.Works.Instance.Rows.ForEach((Google2u.WorksRow row) => {
				var itemCell = GameObject.Instantiate(this._prefabObject).GetComponent<WorkItemCell>();
				itemCell.Item = row;
				itemCell.SelectedWorkItemCell = this.SelectedWorkItemCell;
				itemCell.SetParent(this._rectContentsParent);
			});
		}

		/// <summary>
		/// イベント 選択された WorkItemCell.
		/// </summary>
		/// <param name="worksRow">Works row.</param>
		void SelectedWorkItemCell(Google2u.WorksRow worksRow) {
			// Only a new work needs the list rebuilt on close, to clear its NEW mark. Otherwise
			// any rebuild queued by an earlier selection is cancelled.
			if (worksRow.IsNew() == true) {
				// New 更新の為、開く事により処理を抜けた後に更新を行う.
				this._onCloseContents = this.ContentsUpdate;
			} else {
				// 前回開いて居るページで閉じる場合、コンテンツ更新の必要がないなら解除する.
				this._onCloseContents = null;
			}

			worksRow.Show();

			// table値を反映.
			this._txtWorksName.text = worksRow._Name;
			this._txtWorksTapCount.text = string.Format("{0}回", worksRow.TapCount().Numbers());
			this._txtWorksPoints.text = string.Format("{0}", worksRow.ScenarioPoint().Numbers());

			// Resources読み込み.
			worksRow.LoadSprite((Sprite sprite) => {
				// The image is assigned whenever the sprite arrives, which can be after the popup
				// is already showing.
				this._imgWork.sprite = sprite;
			});

			this.ShowContents();


			// ホームシーンのバッジ表示も更新する.
			HomeScene.HomeBadgeStateUpdate();
		}
	}
}
