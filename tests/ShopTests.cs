/*
 * Drives the signed-in child's shop and avatar-collection screens end to end through a booted
 * Harness, clicking real UI components and reading Text children by transform path. Each test
 * boots its own Harness in a using block and signs in as "kid". Helpers then click through to the
 * target screen and run the harness until that screen is on top of NavigationStackV2 with its
 * content built. Assertions read both the rendered labels and the same user's record in the server
 * Store, so a purchase or avatar change is checked on both sides.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App;
using Fenremex.App.AvatarShop;
using Fenremex.App.AvatarShop.AvatarItemComponent;
using Fenremex.App.GoodieShop;
using Fenremex.App.ProfileChild;
using Fenremex.App.StudentHome;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Server;

namespace Fenremex.Tests {

	public class ShopTests {

		[Fact]
		public void TheHomeShopTileOpensTheShopOnTheAvatarsToCollect() {
			using (Harness h = new Harness().Boot()) {
				ShopScreen shop = SignInAndOpenShop(h);
				Assert.Equal("150", Text(shop, "coinsCounter/txtCoinAmount"));
				// Tiles are read in grid order; Shows gives the coin price when a tile's unlocked
				// controller is active and the locked controller's name otherwise, so "Level 9" is
				// a tile showing a name instead of a price.
				Assert.Equal(new[] { "50", "100", "500", "Level 9" }, AvatarTiles(shop).Select(Shows));
				Assert.Equal("1 / 1", Text(shop.GetComponentInChildren<AvatarShopGrid>(), "twoWayNavigator/txtTitle"));
				// Passing true lets GetComponentInChildren find the goodie grid while it is
				// inactive; without it the lookup returns null and the test fails on that instead
				// of on visibility.
				Assert.False(shop.GetComponentInChildren<GoodieGrid>(true).gameObject.activeInHierarchy);
			}
		}

		[Fact]
		public void GoodiesArePagedOneAtATimeWithTheirImages() {
			using (Harness h = new Harness().Boot()) {
				ShopScreen shop = SignInAndOpenShop(h);
				GoodieGrid grid = ShowGoodies(h, shop);
				Assert.Equal("1 / 2", Text(grid, "twoWayNavigator/txtTitle"));
				Assert.Equal("Potlood", Text(Goodie(grid), "titleFront"));

				grid.transform.Find("twoWayNavigator/btnNext").GetComponent<ImageButton>().WhenClicked();
				// The next page's image arrives after its title, so the wait needs both the new
				// title and a non-null sprite before counting items.
				h.RunUntil(() => Text(Goodie(grid), "titleFront") == "Rugzak" && Goodie(grid).image.image.sprite != null);
				Assert.Single(grid.GetComponentsInChildren<GoodieShopItem>());
				Assert.Equal("2 / 2", Text(grid, "twoWayNavigator/txtTitle"));
				// On the last page, 2 / 2, the next button is deactivated, which activeSelf reads
				// directly.
				Assert.False(grid.transform.Find("twoWayNavigator/btnNext").gameObject.activeSelf);
			}
		}

		[Fact]
		public void BuyingAnAvatarSpendsTheCoinsAndTakesItOutOfTheShop() {
			using (Harness h = new Harness().Boot()) {
				ShopScreen shop = SignInAndOpenShop(h);
				AvatarBuyDialoguePopup popup = OpenBuyDialogue(h, shop, "50");
				Assert.Equal("Are you sure you want to buy this avatar?", Text(popup, "holderBody/lblDescription"));

				// In this dialogue the button named btnGoProfile is the confirm action that sends
				// the purchase.
				popup.transform.Find("holderBody/holderBottomButton/btnGoProfile").GetComponent<ActionButton>().WhenClicked();
				// The purchase counts as done once the bought tile leaves the grid, taking it from
				// four tiles to three.
				h.RunUntil(() => AvatarTiles(shop).Length == 3);
				Assert.Equal(new[] { "100", "500", "Level 9" }, AvatarTiles(shop).Select(Shows));
				// 150 starting coins minus the 50-coin avatar gives 100, and the server record's
				// total_coins is checked for the same value below.
				Assert.Equal("100", Text(shop, "coinsCounter/txtCoinAmount"));
				Assert.Equal("Gekocht!", Text(popup, "holderBody/lblDescription"));
				User kid = h.Server.Store.UserByLogin("kid");
				Assert.Equal(100, kid.total_coins);
				// The avatar shown at 50 coins is expected under id "2" in the server's avatars
				// list.
				Assert.Contains("2", kid.avatars);
			}
		}

		[Fact]
		public void AnAvatarTheChildCannotPayIsNotOfferedAndABuyTheServerRefusesIsShown() {
			using (Harness h = new Harness().Boot()) {
				ShopScreen shop = SignInAndOpenShop(h);
				AvatarBuyDialoguePopup popup = OpenBuyDialogue(h, shop, "500");
				// Against 150 coins, the 500-coin avatar gets this text, a hidden confirm button
				// and a visible progress bar instead.
				Assert.Equal("You don't have enough coins yet to buy this avatar.", Text(popup, "holderBody/lblDescription"));
				Assert.False(popup.transform.Find("holderBody/holderBottomButton/btnGoProfile").gameObject.activeInHierarchy);
				Assert.True(popup.transform.Find("holderBody/holderProgress/progressBar").gameObject.activeInHierarchy);
				popup.transform.Find("holderBody/btnClose").GetComponent<CommandButton>().WhenClicked();
				h.RunUntil(() => !popup.holderBody.activeSelf);
				// GetComponentsInChildren without true returns only active graphics, so this
				// checks that nothing under the popup except its own object is still shown after
				// closing.
				Assert.DoesNotContain(popup.GetComponentsInChildren<Graphic>(), g => g.gameObject != popup.gameObject);

				popup = OpenBuyDialogue(h, shop, "100");
				Assert.False(popup.transform.Find("holderBody/holderProgress/progressBar").gameObject.activeInHierarchy);
				User kid = h.Server.Store.UserByLogin("kid");
				// The balance is lowered on the server only after the dialogue opened, so the
				// client still offers the buy while the server refuses it.
				kid.total_coins = 20;
				popup.transform.Find("holderBody/holderBottomButton/btnGoProfile").GetComponent<ActionButton>().WhenClicked();
				// The error panel is searched with includeInactive true because it can be inactive
				// under the HUD until an error appears.
				ErrorMessagePanel error = ((Component)ObjectGraph.main.Get<IScreenHUD_UI>()).GetComponentInChildren<ErrorMessagePanel>(true);
				// The test treats the animator's State integer reaching 1 as the error panel
				// having appeared.
				h.RunUntil(() => error.GetComponent<Animator>().GetInteger("State") == 1);
				Assert.EndsWith("402", error.messageText.text);
				Assert.Equal(20, kid.total_coins);
				Assert.DoesNotContain("3", kid.avatars);
				// A refused buy leaves the client counter at 150 and all four tiles in place.
				Assert.Equal("150", Text(shop, "coinsCounter/txtCoinAmount"));
				Assert.Equal(4, AvatarTiles(shop).Length);
			}
		}

		[Fact]
		public void AGoodieShowsTheProgressTowardItsCostOrTheWebsiteOnceTheCoinsAreThere() {
			using (Harness h = new Harness().Boot()) {
				// The balance is set before sign-in so the client loads 250, which covers the
				// first goodie's 200 and shows its call to action instead of progress.
				h.Server.Store.UserByLogin("kid").total_coins = 250;
				ShopScreen shop = SignInAndOpenShop(h);
				GoodieGrid grid = ShowGoodies(h, shop);
				GoodieShopItem goodie = Goodie(grid);
				Assert.Equal("200", Text(goodie, "cost/txtCoinAmount"));
				Assert.True(goodie.ctaHolder.activeSelf);
				Assert.False(goodie.progressHolder.activeSelf);

				((UnityEngine.EventSystems.IPointerDownHandler)goodie.switchButton).OnPointerDown(null);
				h.RunUntil(() => goodie.DescriptionGo.activeSelf);
				Assert.Equal("Een potlood met je avatar.", Text(goodie, "description"));

				grid.transform.Find("twoWayNavigator/btnNext").GetComponent<ImageButton>().WhenClicked();
				h.RunUntil(() => Text(Goodie(grid), "titleFront") == "Rugzak");
				// The second goodie's progress bar fills to 250 of 1500 coins, so anchorMax.x is
				// about 0.167, compared to three decimal places.
				Assert.Equal(250f / 1500, Goodie(grid).transform.Find("progress").GetComponent<ProgressBar>().barRect.anchorMax.x, 3);
				Assert.False(Goodie(grid).ctaHolder.activeSelf);
			}
		}

		[Fact]
		public void LeavingTheShopGoesBackHomeAndItOpensAnewFromThere() {
			using (Harness h = new Harness().Boot()) {
				ShopScreen shop = SignInAndOpenShop(h);
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				shop.transform.Find("btnBack").GetComponent<CommandButton>().WhenClicked();
				// shop == null uses Unity's overloaded equality, true once the screen object is
				// destroyed, so the wait ends only after the pop leaves one screen.
				h.RunUntil(() => navStack.Count == 1 && shop == null);
				Assert.True(navStack.Peek(0).GetComponent<StudentHomeScreen>().gameObject.activeSelf);

				navStack.Peek(0).Resolve<GoodieShopMissionPanel>().button.WhenClicked();
				// Reopening builds a fresh ShopScreen, so the wait needs its four tiles rebuilt.
				h.RunUntil(() => navStack.Count == 2 && AvatarTiles(navStack.Peek(0).Resolve<ShopScreen>()).Length == 4);
			}
		}

		[Fact]
		public void TheChildPicksAnotherAvatarOfTheCollectionAndGoesBack() {
			using (Harness h = new Harness().Boot()) {
				// Adding "2" to the collection before sign-in gives the change grid two tiles.
				h.Server.Store.UserByLogin("kid").avatars.Add("2");
				ChangeAvatarScreen screen = SignInAndOpenCollection(h);
				AvatarItem[] tiles = Tiles(screen.GetComponentInChildren<AvatarChangeGrid>().avatarListBuilder);
				Assert.Equal(2, tiles.Length);

				tiles[1].selfImageButton.WhenClicked();
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				// Picking the second tile should save avatar "2" on the server and return to the
				// profile screen.
				h.RunUntil(() => navStack.Peek(0).Resolve<ProfileChildScreen>() != null && navStack.Peek(0).GetComponent<ProfileChildScreen>().gameObject.activeSelf);
				Assert.Equal("2", h.Server.Store.UserByLogin("kid").avatar_id);
				// The client's logged-in user must also pick up the new avatar_url, not only the
				// server record.
				Assert.EndsWith("/img/avatar-2.png", ObjectGraph.main.Get<IUserManager>().LoggedinUser.avatar_url);
			}
		}

		[Fact]
		public void TheCollectionsBackButtonLeavesItUnchanged() {
			using (Harness h = new Harness().Boot()) {
				ChangeAvatarScreen screen = SignInAndOpenCollection(h);
				NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
				screen.transform.Find("btnBack").GetComponent<ActionButton>().WhenClicked();
				h.RunUntil(() => screen == null && navStack.Peek(0).Resolve<ProfileChildScreen>() != null);
				Assert.Equal("1", h.Server.Store.UserByLogin("kid").avatar_id);
			}
		}

		/// <summary>
		/// Waits for the home's shop tile to be active before clicking it, and returns only when a
		/// ShopScreen is on top with at least one avatar tile, so callers can read tiles at once.
		/// </summary>
		static ShopScreen SignInAndOpenShop(Harness h) {
			h.SignIn("kid", "kid-pass");
			NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
			GoodieShopMissionPanel tile = navStack.Peek(0).Resolve<GoodieShopMissionPanel>();
			h.RunUntil(() => tile.gameObject.activeInHierarchy);
			tile.button.WhenClicked();
			// Resolve is checked for null first because the ShopScreen is absent until the push
			// completes.
			h.RunUntil(() => navStack.Peek(0).Resolve<ShopScreen>() != null && AvatarTiles(navStack.Peek(0).Resolve<ShopScreen>()).Length > 0);
			return navStack.Peek(0).Resolve<ShopScreen>();
		}

		/// <summary>
		/// Reuses StudentHomeTests.OpenProfile, presses the profile's avatar update button, and
		/// waits until the change grid lists tiles.
		/// </summary>
		static ChangeAvatarScreen SignInAndOpenCollection(Harness h) {
			h.SignIn("kid", "kid-pass");
			NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
			StudentHomeTests.OpenProfile(h).transform.Find("avatarItemProfile/btnUpdate").GetComponent<ImageButton>().WhenClicked();
			h.RunUntil(() => navStack.Peek(0).Resolve<ChangeAvatarScreen>() != null && Tiles(navStack.Peek(0).Resolve<AvatarChangeGrid>().avatarListBuilder).Length > 0);
			return navStack.Peek(0).Resolve<ChangeAvatarScreen>();
		}

		static GoodieGrid ShowGoodies(Harness h, ShopScreen shop) {
			// Setting the tab's toggle on is what switches the shop to goodies; no click is
			// simulated.
			shop.transform.Find("tabGoodies").GetComponent<TabHeader>().toggle.isOn = true;
			GoodieGrid grid = shop.GetComponentInChildren<GoodieGrid>(true);
			h.RunUntil(() => grid.gameObject.activeInHierarchy && Goodie(grid) != null && Goodie(grid).image.image.sprite != null);
			return grid;
		}

		static AvatarBuyDialoguePopup OpenBuyDialogue(Harness h, ShopScreen shop, string shown) {
			// First throws when no tile shows that text, so a wrong price fails here.
			AvatarTiles(shop).First(t => Shows(t) == shown).selfImageButton.WhenClicked();
			// The popup is found without includeInactive and readiness is judged by holderBody
			// alone, because the tests show and hide the dialogue through holderBody.
			AvatarBuyDialoguePopup popup = shop.GetComponentInChildren<AvatarBuyDialoguePopup>();
			h.RunUntil(() => popup.holderBody.activeSelf);
			return popup;
		}

		static AvatarItem[] AvatarTiles(ShopScreen shop) {
			// includeInactive true finds the avatar grid even while the goodies tab is showing,
			// but Tiles only returns active tiles.
			return Tiles(shop.GetComponentInChildren<AvatarShopGrid>(true).avatarListBuilder);
		}

		static AvatarItem[] Tiles(ListBuilder list) {
			return list.GetComponentsInChildren<AvatarItem>();
		}

		static GoodieShopItem Goodie(GoodieGrid grid) {
			return grid.GetComponentInChildren<GoodieShopItem>();
		}

		static string Shows(AvatarItem tile) {
			return tile.unlockedController.gameObject.activeSelf ? Text(tile.unlockedController, "coinsCounter/txtCoinAmount") : Text(tile.lockedController, "txtName");
		}

		static string Text(Component holder, string path) {
			// A missing path or a child with no Text throws here, failing the test at the lookup.
			return holder.transform.Find(path).GetComponent<Text>().text;
		}
	}
}
