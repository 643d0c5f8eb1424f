/*
 * Drives the BusSelection garage through BusSelectionScriptNew click commands after seeding
 * PlayerPrefs with Load, then checks which objects are active, what the Text components read and
 * which prefs were written. Garage positions one to five show the models Bus5 to Bus9 with their
 * busInfo panels. Buying, selecting, rewarded video, unlock-all and the orbiting camera each get
 * their own test. xUnit builds a new instance per test, so the base constructor's Host.Start runs
 * before each one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest {

	const string Right = "click BusSelectionScriptNew.RightButtonClicked";
	const string Left = "click BusSelectionScriptNew.LeftButtonClicked";

	/// <summary>
	/// Checks all five models, so a step that leaves an extra model or info panel active fails as
	/// surely as one showing the wrong model.
	/// </summary>
	static void AssertOnScreen (int model) {
		for (int n = 5; n <= 9; n++) {
			Assert.Equal (n == model, Shown ("Bus" + n));
			Assert.Equal (n == model, Shown ("busInfo" + n));
		}
	}

	static int Pref (string key) {
		return PlayerPrefs.GetInt (key);
	}

	[Fact]
	public void GarageBrowsesFiveBusesWithLocksPricesArrowsAndWrap () {
		// The flag is cleared before loading so the later assert shows that the garage itself sets
		// it within one 0.02 s wait.
		GameConstants.soomlaInit = false;
		Load ("BusSelection", ("UserCash", 120), ("Bus3Status", 1));
		Do ("wait 0.02");
		Assert.True (GameConstants.soomlaInit);
		// On first display the cash label has a leading space, unlike the label written after a
		// purchase in the buying test; both forms are asserted as they stand.
		Assert.Equal (" 120", Get<Text> ("cashText").text);
		AssertOnScreen (5);
		Assert.False (Shown ("leftButton"));
		Assert.False (Shown ("Locked"));
		// Indexed by position minus two. Position 3 reads empty because Bus3Status was seeded as
		// owned, and it is the only step where Locked and BuyButton stay hidden.
		string[] prices = { "500coins", "", "1500coins", "2000coins" };
		for (int bus = 2; bus <= 5; bus++) {
			Do (Right);
			// Position n shows model n + 4, e.g. position 2 shows Bus6.
			AssertOnScreen (bus + 4);
			Assert.Equal (prices [bus - 2], Get<Text> ("BusPriceText").text);
			Assert.Equal (bus != 3, Shown ("Locked"));
			Assert.Equal (bus != 3, Shown ("BuyButton"));
			Assert.True (Shown ("leftButton"));
		}
		Assert.False (Shown ("rightButton"));
		// One Right past the last position wraps to the first: the left arrow hides and the right
		// arrow returns.
		Do (Right);
		Assert.False (Shown ("Locked"));
		Assert.False (Shown ("leftButton"));
		Assert.True (Shown ("rightButton"));
		// Right then Left from the wrapped position lands back on Bus5, which confirms the wrap
		// went to position one.
		Do (Right, Left);
		AssertOnScreen (5);
	}

	[Fact]
	public void BuyingTakesThePriceOnlyWhenCashIsEnough () {
		Load ("BusSelection", ("UserCash", 700));
		// Position 3 is unowned in this test and 700 coins fall short of it, so the
		// not-enough-cash dialog opens and hides the buy button until OK.
		Do (Right, Right, "click BusSelectionScriptNew.BuyButtonClicked");
		Assert.True (Shown ("NotEnoughCashDialog"));
		Assert.False (Shown ("BuyButton"));
		Do ("click BusSelectionScriptNew.OkButtonNotEnoughCash");
		Assert.False (Shown ("NotEnoughCashDialog"));
		Assert.True (Shown ("BuyButton"));
		// Position 2 costs 500. No leaves the cash at 700, and Yes marks Bus2Status as owned and
		// leaves 700 - 500 = 200.
		Do (Left, "click BusSelectionScriptNew.BuyButtonClicked");
		Assert.True (Shown ("BuyDialog"));
		Do ("click BusSelectionScriptNew.NoButtonClickedBuyDialog");
		Assert.False (Shown ("BuyDialog"));
		Assert.True (Shown ("Locked"));
		Assert.Equal (0, Pref ("Bus2Status"));
		Assert.Equal (700, Pref ("UserCash"));
		Do ("click BusSelectionScriptNew.BuyButtonClicked", "click BusSelectionScriptNew.YesButtonClickedBuyDialog");
		Assert.Equal (1, Pref ("Bus2Status"));
		Assert.Equal (200, Pref ("UserCash"));
		Assert.Equal ("200", Get<Text> ("cashText").text);
	}

	[Fact]
	public void SelectingAnOwnedBusLoadsTheLevelOfTheMode () {
		// Position 2 is unowned here, so Select answers with the not-enough-cash dialog and no
		// loading screen; position 1 needs no status pref to be selectable.
		Load ("BusSelection", ("SelectedMode", 2), ("CurrentLevel", 3));
		Do (Right, "click BusSelectionScriptNew.SelectButtonClicked");
		Assert.True (Shown ("NotEnoughCashDialog"));
		Assert.False (Shown ("Loading"));
		Do ("click BusSelectionScriptNew.OkButtonNotEnoughCash", Left, "click BusSelectionScriptNew.SelectButtonClicked");
		Assert.Equal (1, Pref ("SelectedBus"));
		Assert.True (Shown ("Loading"));
		// The scene changes between 1.9 s and 2.2 s after Select. In mode 2 the target is Level
		// plus CurrentLevel, here Level3, and the banner is hidden on the way.
		Do ("wait 1.9");
		Assert.Equal ("BusSelection", Engine.scene);
		Do ("wait 0.3");
		Assert.True (Printed ("log: AdMob: banner hidden"));
		Assert.Equal ("Level3", Engine.scene);
		// In mode 1 the same steps lead to CityStuntMode, and SelectedBus records the garage
		// position.
		Load ("BusSelection", ("SelectedMode", 1), ("Bus2Status", 1));
		Do (Right, "click BusSelectionScriptNew.SelectButtonClicked", "wait 2.2");
		Assert.Equal (2, Pref ("SelectedBus"));
		Assert.Equal ("CityStuntMode", Engine.scene);
	}

	[Fact]
	public void AWatchedVideoPaysFiftyCoins () {
		Load ("BusSelection", ("UserCash", 120));
		Do ("click BusSelectionScriptNew.watchVideoClick");
		Assert.True (Shown ("WatchVideoDialog"));
		Do ("click BusSelectionScriptNew.ShowAd");
		Assert.False (Shown ("WatchVideoDialog"));
		// Either ad network may serve the video; only the payout is fixed, 120 + 50 = 170, in both
		// the pref and the label.
		Assert.True (Printed ("log: AdMob: rewarded video") || Printed ("log: Unity Ads: rewarded video"));
		Assert.Equal (170, Pref ("UserCash"));
		Assert.Equal ("170", Get<Text> ("cashText").text);
		Assert.True (Shown ("RewardSuccess"));
	}

	[Fact]
	public void AVideoNotWatchedPaysNothing () {
		// Overrides the constructor's default so the ad reports the video as not finished. ShowAd
		// is clicked directly, without opening the dialog.
		AdNetwork.videoWatched = false;
		Load ("BusSelection", ("UserCash", 120));
		Do ("click BusSelectionScriptNew.ShowAd");
		Assert.Equal (120, Pref ("UserCash"));
		Assert.True (Shown ("RewardFailed"));
		Assert.False (Shown ("RewardSuccess"));
	}

	[Fact]
	public void UnlockAllOwnsEveryBusAndHidesItsButton () {
		Load ("BusSelection");
		Do (Right);
		Assert.True (Shown ("Locked"));
		Do ("click BusSelectionScriptNew.UnLockEveryThing");
		Assert.False (Shown ("Locked"));
		Assert.True (Shown ("PurchaseSuccess"));
		Assert.False (Shown ("unlockAll"));
		for (int bus = 2; bus <= 6; bus++) {
			Assert.Equal (1, Pref ("Bus" + bus + "Status"));
		}
		// Host.Start runs again, as in the constructor, before the second unlock route;
		// unlockAllButtonClicked also writes the purchase pref.
		Host.Start ();
		Load ("BusSelection");
		Do ("click BusSelectionScriptNew.unlockAllButtonClicked");
		Assert.Equal (1, Pref ("Bus6Status"));
		Assert.Equal (1, Pref ("purchase"));
		Assert.False (Shown ("unlockAll"));
		Load ("BusSelection");
		Assert.False (Shown ("unlockAll"));
	}

	[Fact]
	public void GarageCameraCirclesWhenIdleAndTurnsWithADrag () {
		Load ("BusSelection");
		MouseOrbitScript orbit = Script<MouseOrbitScript> ();
		// The baseline yaw is read after one 0.02 s wait. One idle second should then turn the
		// camera by 2 to 3 degrees.
		Do ("wait 0.02");
		float idle = orbit.rotation.ToEuler ().y;
		Do ("wait 1");
		Assert.InRange (orbit.rotation.ToEuler ().y - idle, 2, 3);
		idle = orbit.rotation.ToEuler ().y;
		// A drag of 5 along x turns the camera 20 to 30 degrees, far more than the idle drift, and
		// isDrag stays set until enddrag.
		Do ("drag 5 0");
		Assert.True (orbit.isDrag);
		Assert.True (Printed ("log: Drag"));
		Assert.InRange (orbit.rotation.ToEuler ().y - idle, 20, 30);
		Do ("enddrag");
		Assert.False (orbit.isDrag);
	}
}
