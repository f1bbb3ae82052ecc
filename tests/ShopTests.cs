/*
 * Tests the shop: items traded for dias and dias bought through the Android in-app purchase
 * client. OpenShop boots a finished player with a chosen dia count, quits and boots again from the
 * same folder, and can clear the purchase manager so that no product list exists. Each trade is
 * checked in the save, the shop's label and Home's header, which shows the count with a space
 * before the unit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameServer;
using Xunit;
using Google2u;
using JALRERA.Manager;
using JALRERA.TorveLix;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// SKUs come from the Dias table: ID_7 is the special listed first, ID_2 the pack that adds
		/// six dias.
		/// </summary>
		static readonly string SpecialSku = Dias.Instance.GetRow(Dias.rowIds.ID_7)._Identifier;
		static readonly string SixSku = Dias.Instance.GetRow(Dias.rowIds.ID_2)._Identifier;

		/// <summary>A player past the tutorial with the dias given, on the start's store (or one that
		/// never answers); opens the shop from Home's menu.</summary>
		static ShopScene OpenShop(LocalServer server, int dias, bool listed = true)
		{
			var folder = World.BootAfterTutorial(server.Url, save => save.Dia = dias);
			Player.Quit();
			World.Boot(folder, server.Url);
			// Resetting the purchase manager after the first step of the new boot leaves the shop
			// with no product list.
			if (!listed) { Player.Step(); AndroidInAppPurchaseManager.Reset(); }
			Assert.True(Player.RunUntil(() => HomeScene.Instance != null && SceneName.ActiveNow == SceneName.Home, 10f));
			Player.Run(1f);
			World.Tap(HomeMenu.FindHomeMemu(HomeMenu.Type.Shop));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Shop && World.Find<ShopScene>() != null, 5f));
			Player.Step();
			return World.Find<ShopScene>();
		}

		static List<ShopItemCell> Cells(ShopScene shop)
		{
			return World.Get<RectTransform>(shop, "_rectContentsParent").GetComponentsInChildren<ShopItemCell>().ToList();
		}

		static ShopItemCell ItemCell(ShopScene shop, Items.rowIds id)
		{
			// Finds the cell whose row is == to the Items table's row for that ID.
			return Cells(shop).Find(c => c.Item == Items.Instance.GetRow(id));
		}

		static void Buy(ShopItemCell cell) { World.Tap(World.Get<Button>(cell, "_btnBuy")); }

		static void DiaTab(ShopScene shop)
		{
			// Toggle 1 is the dia tab; toggle 0 is the item tab.
			World.Tap(World.Get<List<Toggle>>(shop, "_toggles")[1]);
		}

		static string Text(object o, string field) { return World.Get<Text>(o, field).text; }

		[Fact]
		public void ItemsAreTradedForDiasAndTheCountShowsHereAndOnHome()
		{
			using (var server = World.QuietServer())
			{
				var shop = OpenShop(server, 4);
				Assert.Equal(Items.Instance.Rows.Count, Cells(shop).Count);
				Assert.Equal("4個", Text(shop, "_txtDiaValue"));

				Assert.Equal("1個", Text(ItemCell(shop, Items.rowIds.WalkingTicket), "_txtPriceValue"));
				// With 4 dias: the walking ticket costs 1, and the telephone takes 2, since 4 − 1
				// − 2 leaves the 1 asserted below.
				Buy(ItemCell(shop, Items.rowIds.WalkingTicket));
				Assert.Contains("お散歩チケット", World.DialogText());
				World.DialogYes();
				Buy(ItemCell(shop, Items.rowIds.Telephone));
				World.DialogYes();

				// The ticket raises FriendTickets rather than an item count, and the telephone
				// adds three of ID_2 to the three already held.
				Assert.Equal(1, GameManager.SaveData.FriendTickets);
				Assert.Equal(3 + 3, GameManager.SaveData.CountItem("ID_2"));
				Assert.Equal(1, GameManager.SaveData.Dia);
				Assert.Equal("1個", Text(shop, "_txtDiaValue"));
				Assert.Equal("1 個", Text(World.Get<HomeHeader>(HomeScene.Instance, "_homeHeader"), "_txtDiaCount"));
				World.NoExceptions();
			}
		}

		[Fact]
		public void WithoutEnoughDiasTheButtonIsOffAndAFailedTradeChangesNothing()
		{
			using (var server = World.QuietServer())
			{
				var shop = OpenShop(server, 2);
				var maris = World.Get<Button>(ItemCell(shop, Items.rowIds.MarisHelp), "_btnBuy");
				// Two dias are not enough for Maris's help, so its button is off and a tap on it
				// opens no dialog.
				Assert.False(maris.interactable);
				World.Tap(maris);
				Assert.False(World.DialogShown());

				// The list is not rebuilt after a trade: the 50:50 button still takes a tap.
				Buy(ItemCell(shop, Items.rowIds.Telephone));
				World.DialogYes();
				var held = GameManager.SaveData.CountItem("ID_1");
				Buy(ItemCell(shop, Items.rowIds.FiftyFifty));
				World.DialogYes();
				Assert.Equal(0, GameManager.SaveData.Dia);
				// Confirming the 50:50 with no dias left changes neither the dias nor the ID_1
				// count.
				Assert.Equal(held, GameManager.SaveData.CountItem("ID_1"));
				Assert.Equal("0個", Text(shop, "_txtDiaValue"));
				World.NoExceptions();
			}
		}

		[Fact]
		public void AnApprovedDiaPurchaseIsConsumedAndAddedAndTheSpecialLeavesTheList()
		{
			using (var server = World.QuietServer())
			{
				var shop = OpenShop(server, 0);
				DiaTab(shop);
				var cells = Cells(shop);
				Assert.Equal(Dias.Instance.Rows.Count, cells.Count);
				Assert.Equal(SpecialSku, cells[0].Dia._Identifier);
				Assert.Equal("初回限定 ダイヤ", cells[0].transform.Find("txtDia").GetComponent<Text>().text);

				// Only the next purchase is approved, so exactly one buy goes through.
				AndroidInAppPurchaseManager.Client.ApproveNextPurchase();
				Buy(cells[0]);
				Assert.Equal("しばらくお待ちください...", World.DialogText());
				Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText() == "ダイヤを 8個 追加しました！", 5f));
				World.DialogYes();

				Assert.Equal(8, GameManager.SaveData.Dia);
				Assert.Equal("8個", Text(shop, "_txtDiaValue"));
				Assert.Equal("8 個", Text(World.Get<HomeHeader>(HomeScene.Instance, "_homeHeader"), "_txtDiaCount"));
				// No SKU stays owned, so the purchase was consumed; the special then leaves the
				// list, and both analytics logs record its SKU.
				Assert.Empty(AndroidInAppPurchaseManager.Client.OwnedSKUs);
				Assert.DoesNotContain(Cells(shop), c => c.Dia._Special);
				Assert.Contains(Fabric.Answers.Answers.Logged, l => l.Contains("itemId=" + SpecialSku));
				Assert.Contains(IgaworksUnityAOS.IgaworksUnityPluginAOS.Logged, l => l.StartsWith("purchase") && l.Contains(SpecialSku));
				World.NoExceptions();
			}
		}

		[Fact]
		public void AnUnpaidPurchaseAddsNothingAndTheSpecialStaysListedUntilBought()
		{
			using (var server = World.QuietServer())
			{
				var shop = OpenShop(server, 0);
				DiaTab(shop);
				Buy(Cells(shop)[0]);
				Assert.Equal("しばらくお待ちください...", World.DialogText());
				// The unapproved buy closes the wait dialog with no dias added and no billing log
				// about an SKU not owned.
				Assert.True(Player.RunUntil(() => !World.DialogShown(), 5f));
				Assert.Equal(0, GameManager.SaveData.Dia);
				Assert.DoesNotContain(Player.Logs, l => l.StartsWith("Billing:") && l.Contains("not owned"));

				AndroidInAppPurchaseManager.Client.ApproveNextPurchase();
				Buy(Cells(shop).Find(c => c.Dia._Identifier == SixSku));
				Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText() == "ダイヤを 6個 追加しました！", 5f));
				World.DialogYes();
				Assert.Equal(6, GameManager.SaveData.Dia);
				// Switching tabs away and back rebuilds the dia list, which still starts with the
				// special because it was never bought.
				World.Tap(World.Get<List<Toggle>>(shop, "_toggles")[0]);
				DiaTab(shop);
				Assert.True(Cells(shop)[0].Dia._Special);
				Assert.DoesNotContain(Fabric.Answers.Answers.Logged, l => l.Contains(SpecialSku));
				World.NoExceptions();
			}
		}

		[Fact]
		public void WithNoProductsTheDiaTabShowsTheErrorAndFallsBackToItems()
		{
			using (var server = World.QuietServer())
			{
				var shop = OpenShop(server, 0, false);
				DiaTab(shop);
				// With no products the dia tab shows an error and the item list comes back, with
				// every cell holding an item and the dia tab still tappable.
				Assert.StartsWith("商品リストが正しく取得されていません。", World.DialogText());
				World.DialogYes();
				Assert.Equal(Items.Instance.Rows.Count, Cells(shop).Count);
				Assert.All(Cells(shop), c => Assert.NotNull(c.Item));
				Assert.True(World.Get<List<Toggle>>(shop, "_toggles")[1].interactable);
				World.NoExceptions();
			}
		}
	}
}
