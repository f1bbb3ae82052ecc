/*
 * A story list screen. The first and last ScenarioLevels rows with _Enable false fill the fixed
 * prologue and epilogue cells. Each enabled row gets a StoryItemCell, instantiated from the prefab
 * into the list.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.UI;
	using JALRERA.Manager;

	public class StoryScene : BaseListScene {

		[SerializeField] StoryItemCell _prologueItemCell = null;
		[SerializeField] StoryItemCell _epilogueItemCell = null;

		#region MonoBehaviour function
		protected override void Start() {
			this._prefabName = typeof(StoryItemCell).Name;
			base.Start();
		}
		#endregion

		/// <summary>
		/// コンテンツ 更新.
		/// </summary>
		protected override void ContentsUpdate() {
			base.ContentsUpdate();

			// 序章の設定.
			this._prologueItemCell.Item = Google2u.ScenarioLevels.Instance.Rows.Find((Google2u.ScenarioLevelsRow row) => {
				// Find returns the first disabled row and FindLast below returns the last, so with
				// a single disabled row both cells show the same one.
				return !row._Enable;
			});

			// 終章の設定.
			this._epilogueItemCell.Item = Google2u.ScenarioLevels.Instance.Rows.FindLast((Google2u.ScenarioLevelsRow row) => {
				return !row._Enable;
			});

			// リストの設定.
			Google2u.ScenarioLevels.Instance.Rows
				.FindAll((Google2u.ScenarioLevelsRow scenario) => {
					// Enabled rows keep their table order in the list.
					return scenario._Enable == true;
				})
				.ForEach((Google2u.ScenarioLevelsRow scenario) => {
					var itemCell = GameObject.Instantiate(this._prefabObject).GetComponent<StoryItemCell>();
					itemCell.Item = scenario;
					itemCell.SetParent(this._rectContentsParent);
				});
		}
	}
}
