/*
 * A button for one quiz level. Assigning QuizLevel writes the level number and sets one star per
 * quiz ID to show whether that quiz is cleared. OnClickQuiz plays a sound and sends the level to
 * SelectedQuizLevelItem.
 */
namespace JALRERA.TorveLix {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.Manager;
	using JALRERA.UI;
	using Google2u;

	public class QuizLevelItem : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] Button _btnQuiz = null;
		[SerializeField] Text _txtNo = null;
		[SerializeField] List<Image> _clearStars = null;
		[SerializeField] List<Sprite> _spriteStars = null;


		//-------------------------------------.

		QuizLevelsRow _quizLevel = null;
		/// <summary>
		/// [prop] クイズレベル参照プロパティ.
		/// </summary>
		public QuizLevelsRow QuizLevel {
			get { return this._quizLevel; }
			set {
				this._quizLevel = value;
				this._txtNo.text = this._quizLevel._QuizLevelID.ToString("D");

				this._quizLevel._QuizIDs.ForEach((int quiz) => {
					// クリア済みかどうか.
					var q = Quiz.Instance.GetRow(string.Format("ID_{0}", quiz.ToString("D")));
					// Star slots follow the order of _QuizIDs. Sprite 0 marks a cleared quiz and
					// sprite 1 an uncleared one. _clearStars needs at least as many entries as
					// there are IDs.
					this._clearStars[this._quizLevel._QuizIDs.IndexOf(quiz)].sprite = q.IsCleared() ? this._spriteStars[0] : this._spriteStars[1];
				});
			}
		}

		//-------------------------------------.

		public Action<QuizLevelsRow> SelectedQuizLevelItem;

		#region UI event.
		/// <summary>
		/// ボタンクリック.
		/// </summary>
		public void OnClickQuiz() {
			SoundManager.PlaySE("system_ok");

			if (this.SelectedQuizLevelItem != null) {
				this.SelectedQuizLevelItem(this._quizLevel);
			}
		}
		#endregion
	}
}
