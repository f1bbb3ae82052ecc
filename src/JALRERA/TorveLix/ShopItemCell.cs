/*
 * A shop list cell that shows either a diamond pack or an item, depending on whether Dia or Item
 * is assigned. Type decides which event OnClick raises, so the caller sets both the row and the
 * matching Type. Both setters load the icon asynchronously and fill the name and price texts. The
 * item setter also shows the held count and description, and it enables buying only when saved
 * diamonds cover the cost.
 */
namespace JALRERA.TorveLix {
	using System;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.UI;
	using JALRERA.Manager;
	using JALRERA.Utility;

	public class ShopItemCell : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] Image _imgIcon = null;
		[SerializeField] Text _txtNameValue = null;
		[SerializeField] Text _txtHoldValue = null;
		[SerializeField] Text _txtDescription = null;
		[SerializeField] Text _txtPriceValue = null;
		[SerializeField] Button _btnBuy = null;

		ShopItemType _type = ShopItemType.Item;
		public Action<Google2u.DiasRow> ShopDiaEvent;
		public Action<Google2u.ItemsRow> ShopItemEvent;

		/// <summary>
		/// 商品タイプ.
		/// </summary>
		public ShopItemType Type {
			get { return this._type; }
			set {
				this._type = value;
			}
		}

		Google2u.DiasRow _dia = null;
		/// <summary>
		/// ダイヤ 参照.
		/// </summary>
		public Google2u.DiasRow Dia {
			get { return this._dia; }
			set {
				this._dia = value;

				//--------------------.

				this._dia.LoadSprite((Sprite sprite) => {
					// Skips the assignment if the Image was destroyed before the sprite finished
					// loading.
					if (this._imgIcon != null) {
						this._imgIcon.sprite = sprite;
					}
				});

				//--------------------.


				if (this._dia._Special == true) {
					// Searches this cell's Texts by name and takes the first match.
					var o_dia = this.GetComponentsInChildren<Text>().ToList().Find((Text row) => row.name == "txtDia");
					// A special pack relabels the child Text named txtDia and tints it, the name
					// and the price magenta.
					o_dia.text = string.Format("初回限定 ダイヤ", this._dia._Count);
					o_dia.color = Color.magenta;
					this._txtNameValue.color = Color.magenta;
					this._txtPriceValue.color = Color.magenta;
				}

				// A pack with _Count 100 shows × 100個.
				this._txtNameValue.text = string.Format("× {0}個", this._dia._Count);
				this._txtPriceValue.text = string.Format("{0}円", this._dia._Price.Numbers());
			}
		}

		Google2u.ItemsRow _item = null;
		/// <summary>
		/// アイテム 参照.
		/// </summary>
		public Google2u.ItemsRow Item {
			get { return this._item; }
			set {
				this._item = value;

				//--------------------.

				this._item.LoadSprite((Sprite sprite) => {
					if (this._imgIcon != null) {
						this._imgIcon.sprite = sprite;
					}
				});

				//--------------------.

				this._txtNameValue.text = string.Format("{0}", this._item._Name);
				this._txtHoldValue.text = string.Format("{0}個", this._item._Count);
				// The item price is counted in diamonds, so it ends with 個 rather than the 円 used
				// for packs.
				this._txtPriceValue.text = string.Format("{0}個", this._item._Dia.Numbers());
				this._txtDescription.text = string.Format("{0}", this._item._Description);

				// Buying is allowed when saved diamonds are at least the price: holding 50 against
				// a cost of 50 enables the button, holding 49 does not.
				this._btnBuy.interactable = GameManager.SaveData.Dia >= this._item._Dia;
			}
		}
		#region UI event.
		/// <summary>
		/// ボタンクリック.
		/// </summary>
		public void OnClick() {
			SoundManager.PlaySE("system_ok");

			// Any other type raises no event.
			switch (this._type) {
				case ShopItemType.Dia: {
					if (this.ShopDiaEvent != null) {
						this.ShopDiaEvent(this._dia);
					}
					break;
				}
				case ShopItemType.Item: {
					if (this.ShopItemEvent != null) {
						this.ShopItemEvent(this._item);
					}
					break;
				}
			}
		}
		#endregion
	}
}
