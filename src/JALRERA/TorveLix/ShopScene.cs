/*
 * A shop screen that lists either items bought with diamonds or diamond packs bought through
 * PurchaseManager. The tab toggles choose the list, and each toggle's index maps to a
 * ShopItemType. ContentsUpdate builds ShopItemCell instances for the current type and wires their
 * events to PurchaseItem or PurchaseDia. Item purchases go through a Yes/No dialog to
 * PurchasedItem. Diamond purchases finish in PurchaseComplete, which SystemManager calls only
 * while the scene is enabled. A PlayerPrefs flag hides the special pack once it has been bought.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using UnityEngine.UI;
	using System;
	using System.Collections.Generic;
	using JALRERA.Manager;
	using JALRERA.UI;
	using JALRERA.Utility;

	public class ShopScene : BaseListPopupContentsScene {

		//-------------------------------------.
		[SerializeField] Text _txtDiaValue = null;

		// ボタン.
		[Header("ボタン")]
		[SerializeField] List<Toggle> _toggles = null;

		//-------------------------------------.

		ShopItemType _listType = ShopItemType.Item;

		/// <summary>
		/// プレイヤープレフ キー、課金済み.
		/// </summary>
		const string PlayerPrefKey_SpescialDia = "PlayerPrefKey_SpescialDia";

		/// <summary>
		/// 限定課金済みか.
		/// </summary>
		bool IsPurcharedSpecialDia {
			// Only true is written; assigning false leaves the stored flag as it is, so the
			// special pack stays hidden once bought.
			set {
				if (value == true){ PlayerPrefs.SetInt(PlayerPrefKey_SpescialDia, 1); }
			}
			// A missing key reads as 0, which means not yet bought.
			get { return PlayerPrefs.GetInt(PlayerPrefKey_SpescialDia, 0) == 1; }
		}

		#region MonoBehaviour function
		protected override void Start() {
			this.DiaValueUpdata();	// Dia表示更新.

			this._prefabName = typeof(ShopItemCell).Name;
			base.Start();
		}

		void OnEnable() {
			// Subscribing here and unsubscribing in OnDisable keeps purchase completions away
			// while the scene is disabled. It also avoids double handlers after the scene is
			// re-enabled.
			SystemManager.PurchaseCompleteHandler += PurchaseComplete; // AddEventListener.
		}

		void OnDisable() {
			SystemManager.PurchaseCompleteHandler -= PurchaseComplete; // RemoveEventListener.
		}
		#endregion

		/// <summary>
		/// コンテンツ 更新.
		/// </summary>
		protected override void ContentsUpdate() {
			base.ContentsUpdate();

			switch (_listType) {
				case ShopItemType.Item: {
					// アイテムの表示.

					this._prefabObject = AssetsManager.LoadingAsset<GameObject>("prefabs", "ShopItemCell");
					// Builds one cell per Items row, in table order, and each cell calls
					// PurchaseItem when clicked.
					Google2u.Items.Instance.Rows.ForEach((Google2u.ItemsRow row) => {
						var cell = GameObject.Instantiate(this._prefabObject).GetComponent<ShopItemCell>();
						cell.Item = row;
						cell.Type = ShopItemType.Item;
						cell.ShopItemEvent = this.PurchaseItem;
						cell.SetParent(this._rectContentsParent);
					});
					break;
				}
				case ShopItemType.Dia: {
					// ダイヤの表示.

					if (PurchaseManager.Instance.ProductList.Count == 0) {
						// 商品リスト取得が出来ていない場合.

						var diaLoadFailed = DefaultDialog.Create(DialogStyle.OK, "商品リストが正しく取得されていません。\n端末にアカウント情報が紐付いていない\n場合があります。設定->アカウントで\n確認後再度アプリを起動してください。");
						diaLoadFailed
							.SetButtonYes(string.Empty, () => {
								this.ChangeListType(ShopItemType.Item);
							});
						diaLoadFailed.Show();
						break;
					}

					this._prefabObject = AssetsManager.LoadingAsset<GameObject>("prefabs", "ShopDiaCell");

					// Special packs are listed first, and only until the PlayerPrefs flag is set.
					if (this.IsPurcharedSpecialDia == false) {
						// 限定ダイヤ.
						Google2u.Dias.Instance.Rows
							.FindAll((Google2u.DiasRow row) => {
								return row._Special == true;
							})
							.ForEach((Google2u.DiasRow row) => {
								var cell = GameObject.Instantiate(this._prefabObject).GetComponent<ShopItemCell>();
								cell.Dia = row;
								cell.Type = ShopItemType.Dia;
								cell.ShopDiaEvent = this.PurchaseDia;
								cell.SetParent(this._rectContentsParent);
							});
					}

					// 通常ダイヤ.
					Google2u.Dias.Instance.Rows
						.FindAll((Google2u.DiasRow row) => {
							return row._Special == false;
						})
						.ForEach((Google2u.DiasRow row) => {
							var cell = GameObject.Instantiate(this._prefabObject).GetComponent<ShopItemCell>();
							cell.Dia = row;
							cell.Type = ShopItemType.Dia;
							cell.ShopDiaEvent = this.PurchaseDia;
							cell.SetParent(this._rectContentsParent);
						});

					break;
				}
			}
		}

		#region func.
		/// <summary>
		/// ダイヤ 更新.
		/// </summary>
		void DiaValueUpdata() {
			this._txtDiaValue.text = string.Format("{0}個", GameManager.SaveData.Dia.Numbers());
		}
		/// <summary>
		/// タブボタンを選択 切替.
		/// </summary>
		/// <param name="toggle">Toggle.</param>
		public void ChangeToggle(Toggle toggle) {
			SoundManager.PlaySE("system_ok");

			toggle.interactable = false;
			// A toggle's position in _toggles is read as the ShopItemType value, so the list order
			// must match the enum.
			this._listType = (ShopItemType)this._toggles.IndexOf(toggle);

			this._toggles.ForEach((Toggle t) => {
				// Only the selected tab becomes non-interactable, so it cannot be chosen again.
				t.interactable = t != toggle;
			});

			this.ContentsUpdate();
		}

		/// <summary>
		/// リスト 表示切替（インスペクターから直接の場合）.
		/// </summary>
		/// <param name="type">ShopItemType.</param>
		public void ChangeListType(ShopItemType type) {
			this._listType = type;

			this._toggles.ForEach((Toggle t) => {
				// Sets the same toggle state as ChangeToggle but plays no sound. _toggles needs an
				// entry at the type's index.
				t.interactable = t != this._toggles[(int)this._listType];
			});

			this.ContentsUpdate();
		}

		/// <summary>
		/// ダイヤ 購入処理.
		/// </summary>
		/// <param name="dia">DiasRow</param>
		void PurchaseDia(Google2u.DiasRow dia) {
			// This only starts the store purchase; the diamonds are added later in
			// PurchaseComplete.
			PurchaseManager.BuyItem(dia._Identifier);
		}

		/// <summary>
		/// アイテム 購入処理.
		/// </summary>
		/// <param name="itemRow">ItemRow.</param>
		void PurchaseItem(Google2u.ItemsRow itemRow) {
			// The dialog shows the name, pack count, description, diamond cost and current
			// holding. The counts and cost are formatted through Numbers(), and each part is sized
			// with rich-text tags.
			var message = string.Format("<size=54>「{0} <size=44>{1}個</size>」</size>\n<size=44>{2}</size>\n<size=44>ダイヤ {3}個 と交換しますか？</size>\n<size=40>現在のアイテム所持数 {4}個</size>", itemRow._Name, itemRow._Count.Numbers(), itemRow._Description, itemRow._Dia.Numbers(), itemRow.HoldCount().Numbers());
			var confirmWindow = DefaultDialog.Create(DialogStyle.YesNo, message);
			confirmWindow
				.SetButtonYes(string.Empty, () => {
					this.PurchasedItem(itemRow);
				});
			confirmWindow.Show();
		}

		/// <summary>
		/// アイテムを消費して購入.
		/// </summary>
		void PurchasedItem(Google2u.ItemsRow itemRow) {
			// On success, refreshes the diamond display and the home status. When Purchase returns
			// false, nothing is shown or updated.
			if (itemRow.Purchase() == true) {
				// 購入に成功.
				// ダイヤリストを更新.
				this.DiaValueUpdata();
				HomeScene.HomeStatusUpdate();
				return;
			}
		}

		/// <summary>
		/// Purchase 完了イベント.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		void PurchaseComplete(string productId) {
			// 購入したオブジェクトを取得.
			var row = Google2u.Dias.Instance.Rows.Find((Google2u.DiasRow diaRow) => {
				// Matches the store product ID against each Dias row's _Identifier.
				return diaRow._Identifier == productId;
			});

			// 購入したダイヤを追加.
			row.Add();

			// 購入したダイヤ数を表示する.
			DefaultDialog.Create(DialogStyle.OK, string.Format("ダイヤを {0}個 追加しました！", row._Count)).Show();

			// 特別ダイヤを購入したらフラグを真に.
			if (row._Special == true) {
				// Buying the special pack stores the flag and rebuilds the list, so that pack
				// disappears from the shop.
				this.IsPurcharedSpecialDia = true;
				ContentsUpdate();
			}

			// ダイヤリストを更新.
			this.DiaValueUpdata();
			HomeScene.HomeStatusUpdate();

			// 商品情報が存在するかチェック.
			var isValue = PurchaseManager.Instance.ProductList != null && PurchaseManager.Instance.ProductList.ContainsKey(productId);
			// Tracking needs the product's store details. Without them the diamonds are still
			// credited but the purchase is not reported.
			if (isValue == true) {
				// 商品情報を取得.
				var value = PurchaseManager.Instance.ProductList[productId];
				// 購入トラッキング.
				IGAWorksManager.Purchase(row._DiaID.ID(), productId, value.title, double.Parse(value.price), 1, value.currencyCode, "Dia"); // IGAWorks Counter.
			}
		}
		#endregion
	}
}
