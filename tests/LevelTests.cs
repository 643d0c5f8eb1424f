/*
 * Plays the level scenes through click, wait, trigger enter and exit, and hit commands, then
 * checks the resulting dialogs, timers, sounds, PlayerPrefs and physics state. The tests cover
 * control layouts, the objective timer, failing and completing levels, pausing, nitro, leaving the
 * bus, the traffic-fine and parking sequences, route triggers, light effects and the air-control
 * statics. Each timed outcome is pinned between two waits, one just before the expected moment and
 * one just after, so an event that fires early or late fails.
 */
using System.Collections.Generic;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {

	/// <summary>
	/// Shown state of GameButtons1 to GameButtons3 in that order; Controls 1 shows the first two
	/// and Controls 2 only the third.
	/// </summary>
	static bool[] Buttons () {
		return new[] { "GameButtons1", "GameButtons2", "GameButtons3" }.Select (Shown).ToArray ();
	}

	static string TimeText () {
		return Get<Text> ("TimeText").text;
	}

	static bool Playing (string sound) {
		return Get<AudioSource> (sound).playing;
	}

	[Fact]
	public void LevelStartsWithTheChosenControlsAndNitro () {
		Load ("Level2", ("Controls", 1), ("SelectedMode", 1));
		Assert.Equal (new[] { true, true, false }, Buttons ());
		Assert.True (Shown ("nitrobutton"));
		Assert.False (Shown ("nitrobar"));
		// Hiding and then showing the buttons must restore the layout chosen by Controls.
		Do ("click GameplayScript.HideGameButtons", "click GameplayScript.ShowGameButtons");
		Assert.Equal (new[] { true, true, false }, Buttons ());
		// In mode 2 the nitro bar appears beside the nitro button, which mode 1 shows alone.
		Load ("Level2", ("Controls", 2), ("SelectedMode", 2));
		Assert.Equal (new[] { false, false, true }, Buttons ());
		Assert.True (Shown ("nitrobutton"));
		Assert.True (Shown ("nitrobar"));
		Do ("click GameplayScript.HideGameButtons", "click GameplayScript.ShowGameButtons");
		Assert.Equal (new[] { false, false, true }, Buttons ());
	}

	[Fact]
	public void ObjectiveOkStartsTheTimerAndFreeModeDoesNot () {
		Load ("Level1");
		// The bus stays paused until the objective dialog is accepted. Three seconds after OK the
		// timer reads 1 : 26, while the free-mode OK leaves the timer text empty.
		Assert.True (Script<RigidbodyPause> ().pause);
		Do ("click ObjectiveDialogScript.OkButtonClicked", "wait 3");
		Assert.False (Script<RigidbodyPause> ().pause);
		Assert.False (Shown ("ObjectiveDialog"));
		Assert.Equal ("1 : 26", TimeText ());
		Load ("Level1");
		Do ("click ObjectiveFreeMode.OkButtonClicked", "wait 3");
		Assert.False (Script<RigidbodyPause> ().pause);
		Assert.Equal ("", TimeText ());
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevel () {
		Load ("Level2");
		// After 85 s the Level2 clock reads 0 : 04, and 5.1 s more runs it out. That opens the
		// fail dialog, hides the controls, swaps the music for the fail sound and sets the time
		// scale to zero.
		Do ("click ObjectiveDialogScript.OkButtonClicked", "wait 85");
		Assert.Equal ("0 : 04", TimeText ());
		Assert.False (Shown ("GameFailDialog"));
		Do ("wait 5.1");
		Assert.True (Shown ("GameFailDialog"));
		Assert.Equal (new[] { false, false, false }, Buttons ());
		Assert.False (Playing ("GPSound"));
		Assert.True (Playing ("LevelFailsound"));
		Assert.Equal (0, Time.timeScale);
		Do ("click GameFailScript.RestartButtonClicked");
		// Restart reloads the scene, so its scene line is printed twice in all, and the time scale
		// returns to 1.
		Assert.Equal (2, Host.Printed.Count (line => line == "scene Level2"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("GameFailDialog"));
		Do ("click GameFailScript.HomeButtonClicked");
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void CompletingTheNewestLevelPaysAndUnlocksTheNext () {
		Load ("Level3", ("CurrentLevel", 3), ("totalLevels", 3), ("UserCash", 50));
		// The complete dialog opens between 1.9 s and 2.1 s after the ad click.
		Do ("click GameplayScript.ShowAdGameComplete", "wait 1.9");
		Assert.False (Shown ("GameCompleteDialog"));
		Do ("wait 0.2");
		Assert.True (Shown ("GameCompleteDialog"));
		// Level3 pays 300, so 50 + 300 = 350. Because CurrentLevel equals totalLevels, totalLevels
		// rises to 4.
		Assert.Equal (350, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal ("300", Get<Text> ("RewardText").text);
		Assert.Equal (4, PlayerPrefs.GetInt ("totalLevels"));
		Assert.True (Playing ("LevelCompleteSound"));
		Assert.False (Playing ("GPSound"));
		Assert.Equal (new[] { false, false, false }, Buttons ());
		Load ("Level2", ("CurrentLevel", 2));
		// Level2 is below totalLevels, so totalLevels stays at 4, but the level still pays its
		// reward: 350 + 200 = 550.
		Do ("click GameplayScript.ShowGameComplete");
		Assert.Equal (4, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (550, PlayerPrefs.GetInt ("UserCash"));
		Do ("click GameCompleteScript.NextButtonClicked");
		Assert.Equal ("Level3", Engine.scene);
	}

	[Fact]
	public void AfterTheLastLevelNextGoesHomeAndHomeHidesTheBanner () {
		Load ("Level15", ("CurrentLevel", 15));
		// From Level15, Next goes to MainMenu instead of another level while still raising
		// CurrentLevel to 16.
		Do ("click GameCompleteScript.NextButtonClicked");
		Assert.Equal ("MainMenu", Engine.scene);
		Assert.Equal (16, PlayerPrefs.GetInt ("CurrentLevel"));
		Load ("Level4");
		Do ("click GameCompleteScript.HomeButtonClicked");
		Assert.True (Printed ("log: AdMob: banner hidden"));
		Assert.Equal ("MainMenu", Engine.scene);
	}

	[Fact]
	public void PauseHoldsTheTimerUntilResumed () {
		Load ("Level1");
		Do ("click ObjectiveDialogScript.OkButtonClicked", "wait 1", "click GameplayScript.pausebuttonclicked");
		Assert.True (Printed ("log: Unity Ads: video"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("pausedialouge"));
		string held = TimeText ();
		// The time scale is set back to 1 by hand, so the following wait shows that the pause
		// itself holds the timer, and not only the zero time scale.
		Time.timeScale = 1;
		Do ("wait 2");
		Assert.Equal (held, TimeText ());
		Do ("click PauseMenuScript.ResumeButtonClicked", "wait 2");
		Assert.False (Shown ("pausedialouge"));
		Assert.False (PauseMenuScript.isGamePaused);
		Assert.NotEqual (held, TimeText ());
		Do ("click GameplayScript.pausebuttonclicked");
		Assert.True (PauseMenuScript.isGamePaused);
		// isGamePaused is static and outlives the scene, so loading Level1 has to reset it to
		// false.
		Load ("Level1");
		Assert.False (PauseMenuScript.isGamePaused);
	}

	[Fact]
	public void NitroPushesTheBusForwardWhileHeld () {
		Load ("Level1");
		Rigidbody bus = Get<Rigidbody> ("Bus1");
		Do ("click GameplayScript.NitroButtonClickedDown", "wait 1");
		Assert.True (bus.velocity.z > 5);
		Assert.True (Playing ("nitrobuttonsound"));
		Do ("click GameplayScript.NitroButtonClickedUp");
		// Velocity is compared exactly, so after release nothing in this scene may change Bus1's
		// forward speed over the next second.
		float speed = bus.velocity.z;
		Do ("wait 1");
		Assert.Equal (speed, bus.velocity.z);
		Assert.False (Playing ("nitrobuttonsound"));
	}

	[Fact]
	public void LeavingTheBusPutsThePlayerBesideTheSelectedOne () {
		// With SelectedBus 2 the player appears at playerPos2, and the camera follows playerCom
		// with velocity following off.
		Load ("Level1", ("SelectedBus", 2));
		Do ("click ExitCarScript.ExitCarClicked");
		Assert.True (Shown ("player"));
		Assert.Equal (Obj ("playerPos2").transform.position, Obj ("player").transform.position);
		Assert.True (Shown ("joystick"));
		Assert.False (Shown ("exitCarButton"));
		Assert.False (Shown ("speedmeter"));
		Assert.Equal (new[] { false, false, false }, Buttons ());
		VehicleCameraController view = Script<VehicleCameraController> ();
		Assert.Same (Obj ("playerCom").transform, view.target);
		Assert.False (view.smoothFollowSettings.followVelocity);
		// All four buses stay kinematic until CarKinematicFalse releases them.
		Assert.All (Buses (), bus => Assert.True (bus.isKinematic));
		Do ("click ExitCarScript.CarKinematicFalse");
		Assert.All (Buses (), bus => Assert.False (bus.isKinematic));
		// With SelectedBus 7 the player stays at the origin.
		Load ("Level1", ("SelectedBus", 7));
		Do ("click ExitCarScript.ExitCarClicked");
		Assert.Equal (new Vector3 (0, 0, 0), Obj ("player").transform.position);
	}

	static IEnumerable<Rigidbody> Buses () {
		// Range(1, 4) yields 1 to 4, so Bus1 to Bus4.
		return Enumerable.Range (1, 4).Select (n => Get<Rigidbody> ("Bus" + n));
	}

	[Fact]
	public void TrafficFineEndsWithADanceAndTheLevelComplete () {
		Load ("Level5");
		// The player animator is moved first, so the later check can show that FakePoliceMan takes
		// its position.
		Obj ("PlayerAnimator").transform.position = new Vector3 (3, 0, 4);
		Do ("click ExitCarScript.ExitCarClicked", "enter ChallanPositionScript challan");
		// Entering the challan trigger zeroes the stored joystick x value and hides the joystick
		// before the dialog shows.
		Assert.Equal (0f, PlayerPrefs.values ["JoyStickValX"]);
		Assert.False (Shown ("MyJoystick"));
		Assert.True (Shown ("challandialouge"));
		// OK hides the parking path, brings in the passenger with its animator on and disables the
		// gameplay audio source; the dance dialog follows within one second.
		Do ("click ExitCarScript.OkButtonclicked");
		Assert.False (Shown ("challandialouge"));
		Assert.False (Shown ("parkingpath"));
		Assert.True (Shown ("passengercharacter"));
		Assert.True (Get<Animator> ("passengercharacter").enabled);
		Assert.False (Get<AudioSource> ("GPsound").enabled);
		Assert.False (Shown ("DanceDialog"));
		Do ("wait 1");
		Assert.True (Shown ("DanceDialog"));
		// Yes swaps the player animator for FakePoliceMan at (3, 0, 4) and shows Harry. The
		// complete dialog opens between 16.8 s and 17.1 s after the one-second wait.
		Do ("click ExitCarScript.DanceDialogYesButtonClicked", "wait 1");
		Assert.True (Shown ("FakePoliceMan"));
		Assert.Equal (new Vector3 (3, 0, 4), Obj ("FakePoliceMan").transform.position);
		Assert.False (Shown ("PlayerAnimator"));
		Assert.True (Shown ("Harry"));
		Do ("wait 16.8");
		Assert.False (Shown ("GameCompleteDialog"));
		Do ("wait 0.3");
		Assert.True (Shown ("GameCompleteDialog"));
		Load ("Level5");
		// No skips the dance, and the level completes between 1.9 s and 2.1 s later.
		Do ("click ExitCarScript.DanceDialogNoButtonClicked", "wait 1.9");
		Assert.False (Shown ("GameCompleteDialog"));
		Do ("wait 0.2");
		Assert.True (Shown ("GameCompleteDialog"));
	}

	[Fact]
	public void StayingInTheBayParksTheBusesAndThePassengerBoardsOnce () {
		Load ("Level1", ("CurrentLevel", 1));
		Image bar = Script<FinalPositionScript> ().parkingImage;
		// Leaving the bay after 0.5 s resets the fill to 0 and hides the bar, and the main camera
		// stays on.
		Do ("enter FinalPositionScript Player", "wait 0.5", "exit FinalPositionScript Player");
		Assert.Equal (0, bar.fillAmount);
		Assert.False (bar.gameObject.activeInHierarchy);
		Assert.True (Shown ("MainCamera"));
		// Staying 1.1 s parks all four buses at (50, 0, 30) facing 90 degrees and freezes them. It
		// also switches to the parking camera and hides the bay arrow.
		Do ("enter FinalPositionScript Player", "wait 1.1");
		foreach (Rigidbody bus in Buses ()) {
			Assert.Equal (new Vector3 (50, 0, 30), bus.transform.position);
			Assert.Equal (90, bus.transform.eulerAngles.y, 0.01);
			Assert.True (bus.isKinematic);
		}
		Assert.True (Shown ("ParkingCamera"));
		Assert.False (Shown ("MainCamera"));
		Assert.False (Obj ("FinalPositionScript").transform.Find ("arrow").gameObject.activeSelf);
		// The passengers appear between 1.3 s and 1.5 s later, walking along their spline.
		Do ("wait 1.3");
		Assert.False (Shown ("Characters"));
		Do ("wait 0.2");
		Assert.True (Shown ("Characters"));
		Assert.True (Get<SWS.splineMove> ("Passenger").enabled);
		Assert.True (Get<Animator> ("Passenger").bools ["walk"]);
		// Boarding completes the level within 0.5 s, and UserCash then reads 100.
		Do ("enter PassengerScript Player", "wait 0.5");
		Assert.True (Shown ("GameCompleteDialog"));
		Assert.Equal (100, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void ValetParkingHandsTheCarToTheBoyAndCompletes () {
		Load ("Level6", ("SelectedBus", 2));
		HotelParkingScript spot = Script<HotelParkingScript> ();
		// The same reset after a short stay holds here, but the fill image is disabled instead of
		// its object being hidden.
		Do ("enter HotelParkingScript sitcar", "wait 0.5", "exit HotelParkingScript sitcar");
		Assert.Equal (0, spot.parkingimage.fillAmount);
		Assert.False (spot.parkingimage.enabled);
		// Only the selected bus is frozen: Bus2 turns kinematic while Bus1 does not.
		Do ("enter HotelParkingScript sitcar", "wait 1.1");
		Assert.True (Get<Rigidbody> ("Bus2").isKinematic);
		Assert.False (Get<Rigidbody> ("Bus1").isKinematic);
		Assert.Equal (new[] { false, false, false }, Buttons ());
		Assert.True (Shown ("exitcarbutton"));
		Assert.True (Shown ("parkingboypath"));
		Assert.False (Shown ("hotelparkingpath"));
		Assert.True (Shown ("hotelparkingobjectivedialouge"));
		Do ("exit HotelParkingScript Player");
		Assert.True (Shown ("parkingboypath"));
		Assert.False (Shown ("hotelparkingpath"));
		// OK activates the parking boy: his arrow shows and his box collider turns on.
		Do ("click HotelParkingScript.OKhotelparkingobjectivedialougeclicked");
		ParkingboyScript boy = Script<ParkingboyScript> ();
		Assert.True (boy.arrow.activeInHierarchy);
		Assert.True (boy.GetComponent<BoxCollider> ().enabled);
		Assert.False (Shown ("hotelparkingobjectivedialouge"));
		Hotelfinallparking final = Script<Hotelfinallparking> ();
		Do ("enter Hotelfinallparking sitcar", "wait 0.5", "exit Hotelfinallparking sitcar");
		Assert.Equal (0, final.parkingimage.fillAmount);
		Do ("enter Hotelfinallparking sitcar", "wait 1.1");
		// After the final stay and the player's exit, Bus2's yaw grows within 0.1 s and the camera
		// stops following velocity. The dialog opens between 5.8 s and 6.1 s after the exit.
		Do ("exit Hotelfinallparking Player");
		float yaw = Obj ("Bus2").transform.eulerAngles.y;
		Do ("wait 0.1");
		Assert.True (Obj ("Bus2").transform.eulerAngles.y > yaw);
		Assert.False (Script<VehicleCameraController> ().smoothFollowSettings.followVelocity);
		Assert.False (Shown ("parking path"));
		Do ("wait 5.7");
		Assert.False (Shown ("GameCompleteDialog"));
		Do ("wait 0.3");
		Assert.True (Shown ("GameCompleteDialog"));
	}

	[Fact]
	public void RouteHelpersReactToTheirTriggers () {
		// z is static and the test expects exactly 100 after one checkpoint, so it is zeroed
		// before loading.
		CheckPointScript.z = 0;
		Load ("Level1");
		Do ("enter CheckPointScript checkpoint");
		Assert.False (Shown ("checkpointpath"));
		Assert.Equal (100, CheckPointScript.z);
		// The barrier trigger hides the barrier and turns off trafficCars1's collider at once;
		// trafficCars4's collider is on within one second.
		Do ("enter GetPoints bareer");
		Assert.False (Obj ("bareer").activeSelf);
		Assert.False (Get<BoxCollider> ("trafficCars1").enabled);
		Do ("wait 1");
		Assert.True (Get<BoxCollider> ("trafficCars4").enabled);
		Do ("hit CollisionDetection");
		Assert.True (Printed ("log: Colliding"));
	}

	[Fact]
	public void FlameCyclesLightsFlashAndThePointerFollowsTheBus () {
		Load ("Level1", ("SelectedBus", 3));
		Image flame = Get<Image> ("Flame");
		LensFlare blue = Get<LensFlare> ("car1BL"), red = Get<LensFlare> ("car1RL");
		List<string> flames = new List<string> ();
		string lights = "";
		// Sixty 0.02 s frames, 1.2 s in all. A value is recorded only when it differs from the
		// last one, so the lists keep the order of changes and not their duration.
		for (int frame = 0; frame < 60; frame++) {
			string seen = flame.enabled && flame.sprite ? flame.sprite.name : "off";
			if (flames.LastOrDefault () != seen) {
				flames.Add (seen);
			}
			// Blue is checked first, so a frame with both lens flares on reads B.
			string light = blue.enabled ? "B" : red.enabled ? "R" : "-";
			if (!lights.EndsWith (light)) {
				lights += light;
			}
			Do ("wait 0.02");
		}
		Assert.Equal ("off flame1 flame2 flame3 flame4 off flame1", string.Join (" ", flames.Take (7)));
		Assert.StartsWith ("B-B-R-R-B", lights);
		Obj ("Bus3").transform.position = new Vector3 (7, 1, 9);
		Obj ("Bus3").transform.eulerAngles = new Vector3 (0, 45, 0);
		Do ("wait 0.02");
		Transform pointer = Script<CarPointerScript> ().transform;
		// One frame later the pointer copies the bus's x and z with y at 0, and copies its yaw
		// with x fixed at 0 and z at 90.
		Assert.Equal (new Vector3 (7, 0, 9), pointer.position);
		Assert.Equal (new Vector3 (0, 45, 90), pointer.eulerAngles);
	}

	[Fact]
	public void AirControlButtonsSetTranslationAndRotation () {
		Load ("Level1");
		Do ("click InputAirControls.Up");
		// The buttons set the statics directly: Up and Left give 1, Down and Right give -1, and
		// the Still buttons give 0.
		Assert.Equal (1, InputAirControls.translation);
		Do ("click InputAirControls.Down");
		Assert.Equal (-1, InputAirControls.translation);
		Do ("click InputAirControls.TranslateStill");
		Assert.Equal (0, InputAirControls.translation);
		Do ("click InputAirControls.Left");
		Assert.Equal (1, InputAirControls.rotation);
		Do ("click InputAirControls.Right");
		Assert.Equal (-1, InputAirControls.rotation);
		Do ("click InputAirControls.RotateStill");
		Assert.Equal (0, InputAirControls.rotation);
	}
}
