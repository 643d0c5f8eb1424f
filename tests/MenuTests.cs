/*
 * Checks the menu scenes: the main menu that the constructor opens, with its rate and exit dialogs
 * and slideshow, then the mode, level and environment screens that lead to the garage or back.
 * Scene changes are read from Engine.scene, ads and links from the printed log lines, and choices
 * from the PlayerPrefs they write.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void MainMenuOpensWithBannerAndMenuOnly () {
		// There is no Load here because the constructor's Host.Start has already opened MainMenu.
		Assert.True (Printed ("scene MainMenu"));
		Assert.True (Printed ("log: AdMob: banner top right"));
		Assert.True (Shown ("MainMenuButtons"));
		Assert.False (Shown ("RateUsDialog"));
		Assert.False (Shown ("ExitDialog"));
		// Loading MainMenu sets the time scale back to 1, even when it was left at 0.
		Time.timeScale = 0;
		Load ("MainMenu");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RatePromptComesOnEveryThirdVisitUntilRated () {
		// The constructor's start is visit 1, so this load is visit 2 and the next one, visit 3,
		// shows the prompt; visits 4 and 5 pass, and visit 6 shows it again.
		Load ("MainMenu");
		Assert.False (Shown ("RateUsDialog"));
		Load ("MainMenu");
		Assert.True (Shown ("RateUsDialog"));
		Assert.False (Shown ("MainMenuButtons"));
		Do ("click MainMenuScriptNew.LaterButtonClicked");
		Assert.True (Shown ("MainMenuButtons"));
		Assert.False (Shown ("RateUsDialog"));
		Load ("MainMenu");
		Load ("MainMenu");
		Assert.False (Shown ("RateUsDialog"));
		Load ("MainMenu");
		Assert.True (Shown ("RateUsDialog"));
		// Like records AlreadyRated and opens a link, so visits 7 to 9 show no prompt even though
		// visit 9 falls on the cycle.
		Do ("click MainMenuScriptNew.LikeButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.Contains (Host.Printed, line => line.StartsWith ("url: "));
		Assert.True (Shown ("MainMenuButtons"));
		Load ("MainMenu");
		Load ("MainMenu");
		Load ("MainMenu");
		Assert.False (Shown ("RateUsDialog"));
	}

	[Fact]
	public void BackKeyAsksBeforeTheGameQuits () {
		// Escape opens the same exit dialog as the quit button, and only Yes ends the game.
		Do ("key Escape");
		Assert.True (Shown ("ExitDialog"));
		Assert.False (Shown ("MainMenuButtons"));
		Do ("click MainMenuScriptNew.NoButtonClicked");
		Assert.False (Shown ("ExitDialog"));
		Assert.True (Shown ("MainMenuButtons"));
		Do ("click MainMenuScriptNew.MoreAppsButtonClicked");
		Assert.Contains (Host.Printed, line => line.StartsWith ("url: "));
		Do ("click MainMenuScriptNew.QuitButtonClicked");
		Assert.True (Shown ("ExitDialog"));
		Do ("click MainMenuScriptNew.YesButtonClicked");
		Assert.True (Engine.quit);
		Assert.True (Printed ("quit"));
	}

	[Fact]
	public void SlideshowShowsOneImageEverySixSecondsAndWraps () {
		Do ("wait 0.1");
		Assert.Equal (new[] { true, false, false, false }, Images ());
		// Each image stays 6 s, so four images make a 24 s cycle: at 6.1 s img2 shows, and at 24.1
		// s the cycle is back on img1.
		Do ("wait 6");
		Assert.Equal (new[] { false, true, false, false }, Images ());
		Do ("wait 18");
		Assert.Equal (new[] { true, false, false, false }, Images ());
	}

	static bool[] Images () {
		return new[] { "img1", "img2", "img3", "img4" }.Select (Shown).ToArray ();
	}

	[Fact]
	public void PlayShowsAnAdAndOpensModeChoice () {
		Do ("click MainMenuScriptNew.PlayButtonClicked");
		Assert.True (Printed ("log: AdMob: interstitial"));
		Assert.Equal ("ModeSelection", Engine.scene);
	}

	[Fact]
	public void ModeChoiceLoadsGarageOrLevelList () {
		Load ("ModeSelection");
		Do ("click ModeSelectionScript.cityStuntMode");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedMode"));
		Assert.True (Shown ("Loading"));
		// The loading slider is already moving after 0.04 s, and the garage has loaded by 0.14 s.
		Do ("wait 0.04");
		Assert.True (Get<Slider> ("slider").value > 0);
		Do ("wait 0.1");
		Assert.Equal ("BusSelection", Engine.scene);
		Load ("ModeSelection");
		Do ("click ModeSelectionScript.StuntMode", "wait 0.1");
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedMode"));
		Assert.Equal ("LevelSelection", Engine.scene);
		Load ("ModeSelection");
		Do ("click ModeSelectionScript.backbuttonclicked");
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void LevelChoiceOpensOnlyUnlockedLevels () {
		Load ("LevelSelection", ("totalLevels", 3));
		Assert.True (Printed ("log: Chartboost: interstitial"));
		// Loading the list sets CurrentLevel to totalLevels, 3 here. The first child of the button
		// object is off for LevelsBtns3 and on for LevelsBtns4.
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.False (Obj ("LevelsBtns3").transform.GetChild (0).gameObject.activeSelf);
		Assert.True (Obj ("LevelsBtns4").transform.GetChild (0).gameObject.activeSelf);
		// The argument is one less than the level: argument 3 asks for level 4, beyond totalLevels
		// 3, so the lock dialog opens and nothing loads, while argument 1 sets CurrentLevel 2.
		Do ("click LevelSelectionScript.LevelButtonClicked 3", "wait 3");
		Assert.True (Shown ("lockdialog"));
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("LevelSelection", Engine.scene);
		Do ("click LevelSelectionScript.LevelButtonClicked 1");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		// The garage loads between 1.9 s and 2.2 s after an unlocked choice.
		Do ("wait 1.9");
		Assert.Equal ("LevelSelection", Engine.scene);
		Do ("wait 0.3");
		Assert.Equal ("BusSelection", Engine.scene);
		Load ("LevelSelection");
		// This list's back button returns to ModeSelection, while the scroll list's back button
		// goes to MainMenu.
		Do ("click LevelSelectionScript.BackButtonClicked");
		Assert.Equal ("ModeSelection", Engine.scene);
	}

	[Fact]
	public void LevelListAndEnvironmentLeadToTheGarage () {
		Load ("LevelSelection");
		Image loading = Get<Image> ("Loading");
		Assert.False (loading.enabled);
		// The scroll list also adds one, so argument 4 sets CurrentLevel 5. It routes through the
		// environment screen, which stores its own argument in enviormentNo.
		Do ("click LevelSelectionScriptScroll.LevelButtonClicked 4");
		Assert.True (loading.enabled);
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("Environment Selection", Engine.scene);
		Do ("click EnvironmentHandler.EnvironmentButtonClicked 2");
		Assert.Equal (2, GameConstants.enviormentNo);
		Assert.Equal ("BusSelection", Engine.scene);
		Load ("Environment Selection");
		Do ("click EnvironmentHandler.BackButtonClicked");
		Assert.Equal ("MainMenu", Engine.scene);
		Load ("LevelSelection");
		Do ("click LevelSelectionScriptScroll.BackButtonClicked");
		Assert.Equal ("MainMenu", Engine.scene);
	}
}
