/*
 * A list cell for one friend row. Assigning Item picks one of two looks: the completed look, with
 * background, button and an asynchronously loaded picture, or the empty placeholder. It also
 * toggles the NEW mark. OnClick plays a sound and passes the row to SelectedFriendItemCell.
 */
namespace JALRERA.TorveLix {
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.UI;
	using JALRERA.Manager;

	public class FriendItemCell : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] Image _imgBackground = null;
		[SerializeField] Image _imgEmpty = null;
		[SerializeField] Image _imgFriend = null;
		[SerializeField] Button _btnFriend = null;
		[SerializeField] GameObject _newIcon = null;

		Google2u.FriendsRow _item = null;
		public Action<Google2u.FriendsRow> SelectedFriendItemCell;

		/// <summary>
		/// [prop] 友人カード参照.
		/// </summary>
		public Google2u.FriendsRow Item {
			get { return this._item; }
			set {
				this._item = value;

				// スプライトは空で読み込み、表示を切り替えるまでは表示させない.
				this._imgFriend.enabled = false;

				//--------------------.

				if (this._item.IsComplete() == true) {
					// 完成済み.
					this._imgBackground.enabled = true;
					this._imgEmpty.enabled = false;
					this._btnFriend.enabled = true;

					// 画像を読み込む.
					this._item.LoadSprite((Sprite sprite) => {
						// Spriteの読み込みは時間が掛かるので、オブジェクトがあるか確認する.
						if (this._imgFriend != null) {
							// A destroyed Unity object compares equal to null, so this check skips
							// cells removed before the sprite arrived.
							this._imgFriend.enabled = true;
							this._imgFriend.sprite = sprite;
						}
					});
				} else {
					// 開放済みだが未完成.
					this._imgBackground.enabled = false;
					// This branch leaves _btnFriend untouched, so a reused cell keeps the button's
					// previous enabled state.
					this._imgEmpty.enabled = true;
				}

				// NEW表示を切り替える.
				this._newIcon.SetActive(this._item.IsNew());
			}
		}

		#region UI event.
		/// <summary>
		/// ボタンクリック.
		/// </summary>
		public void OnClick() {
			SoundManager.PlaySE("system_ok");

			if (this.SelectedFriendItemCell != null) {
				this.SelectedFriendItemCell(this._item);
			}
		}
		#endregion
	}
}
