/*
 * Fills a fixed list of QuizLevelItem children for one section. Assigning QuizSection gives each
 * slot the QuizLevels row for its level. Setting SelectedQuizLevelItem passes the same callback to
 * each child.
 */
namespace JALRERA.TorveLix {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.UI;
	using JALRERA.Manager;
	using JALRERA.Utility;
	using Google2u;

	public class QuizSectionItem : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] List<QuizLevelItem> _quizLevelItems = null;

		//-------------------------------------.

		QuizSectionsRow _quizSection = null;

		/// <summary>
		/// [prop] クイズセクション参照プロパティ.
		/// </summary>
		public QuizSectionsRow QuizSection {
			get { return this._quizSection; }
			set {
				this._quizSection = value;
				this._quizSection._QuizLevels.ForEach((int level) => {
					// Slot i takes the i-th entry of _QuizLevels, so that list must not be longer
					// than _quizLevelItems.
					this._quizLevelItems[this._quizSection._QuizLevels.IndexOf(level)].QuizLevel = QuizLevels.Instance.GetRow(level.ID());
				});
			}
		}


		//-------------------------------------.

		Action<QuizLevelsRow> _selectedQuizLevelItem = null;
		/// <summary>
		/// [prop] 選択されたレベルアイテムをセット.
		/// </summary>
		public Action<QuizLevelsRow> SelectedQuizLevelItem {
			// This property is write-only. It copies the delegate to the children that exist when
			// it is set.
			set {
				this._selectedQuizLevelItem = value;
				this._quizLevelItems.ForEach((QuizLevelItem levelItem) => {
					levelItem.SelectedQuizLevelItem = this._selectedQuizLevelItem;
				});
			}
		}
	}
}
