/*
 * A hint button bound to one QuizHintType set in the inspector. OnClickHint reports that type
 * through SelectedHint, and CountUpdate writes the held count from the matching Items row.
 */
namespace JALRERA.TorveLix {
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.Manager;
	using JALRERA.UI;
	using Google2u;

	public class QuizHintItem : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] QuizHintType _type = QuizHintType.FiftyFifty;
		[SerializeField] Text _txtItemCount = null;

		public Action<QuizHintType> SelectedHint;

		#region UI event.
		/// <summary>
		/// ボタンクリック.
		/// </summary>
		public void OnClickHint() {
			if (this.SelectedHint != null) {
				this.SelectedHint(this._type);
			}
		}
		#endregion

		/// <summary>
		/// [public] 所持カウント 更新.
		/// </summary>
		public void CountUpdate() {
			// Only FiftyFifty and Telephone are handled; any other type leaves the text unchanged.
			// Format D prints plain digits, for example 3.
			switch (this._type) {
				case QuizHintType.FiftyFifty: {
					this._txtItemCount.text = Items.Instance.GetRow(Items.rowIds.FiftyFifty).HoldCount().ToString("D");
					break;
				}
				case QuizHintType.Telephone: {
					this._txtItemCount.text = Items.Instance.GetRow(Items.rowIds.Telephone).HoldCount().ToString("D");
					break;
				}
			}
		}
	}
}
