// Plays the Unity player's part for this game (shared/host.md): the scenes, built in code when they
// load, and the typed commands that stand for touches, keys and time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Call Start before Run. Start resets the engine, routes its output into Printed and Echo, lists
/// the scenes and loads MainMenu. After that, each Run call applies one command and then advances
/// one or more frames.
/// </summary>
public static class Host {

	/// <summary>
	/// Holds every line the engine outputs, in order. Start clears it, so it only ever covers the
	/// current run.
	/// </summary>
	public static readonly List<string> Printed = new List<string> ();
	/// <summary>
	/// Optional extra sink for each output line, called after the line is added to Printed; Program
	/// points it at the console.
	/// </summary>
	public static Action<string> Echo;

	/// <summary>
	/// Scripts added to each menu scene, keyed by scene name. Any scene not found here, such as
	/// CityStuntMode or Level1 to Level15, gets the Driving list plus the level objects that
	/// BuildLevel makes.
	/// </summary>
	static readonly Dictionary<string, Type[]> Menus = new Dictionary<string, Type[]> {
		{ "MainMenu", new[] { typeof (MainMenuScriptNew), typeof (MainMenuAnimationScript) } },
		{ "ModeSelection", new[] { typeof (ModeSelectionScript) } },
		{ "LevelSelection", new[] { typeof (LevelSelectionScript), typeof (LevelSelectionScriptScroll) } },
		{ "Environment Selection", new[] { typeof (EnvironmentHandler) } },
		{ "BusSelection", new[] { typeof (BusSelectionScriptNew), typeof (MouseOrbitScript) } },
	};

	/// <summary>
	/// Each script here goes on an object named after its type. That object is reused if it already
	/// exists, as with FinalPositionScript, ParkingboyScript, HotelParkingScript and
	/// Hotelfinallparking from BuildLevel.
	/// </summary>
	static readonly Type[] Driving = {
		typeof (GameplayScript), typeof (ObjectiveDialogScript), typeof (ObjectiveFreeMode), typeof (GameFailScript),
		typeof (GameCompleteScript), typeof (ExitCarScript), typeof (ChallanPositionScript), typeof (FinalPositionScript),
		typeof (HotelParkingScript), typeof (ParkingboyScript), typeof (Hotelfinallparking), typeof (CheckPointScript),
		typeof (GetPoints), typeof (EnableTrafficColliders), typeof (CollisionDetection), typeof (FlameAnimation),
		typeof (LensFlayerHandlerScript), typeof (CarPointerScript), typeof (InputAirControls), typeof (LevelManagerScript),
	};

	// Plain scene data, by field name.
	static readonly Dictionary<string, object> Data = new Dictionary<string, object> {
		{ "LevelTime", 90f },
		{ "busPrices", new[] { 500, 1000, 1500, 2000 } },
	};

	/// <summary>
	/// Objects with these names start inactive after Build. So do names containing ialog or
	/// ialouge, except ObjectiveDialog and names ending in Script.
	/// </summary>
	static readonly string[] Hidden = {
		"Loading", "RewardFailed", "RewardSuccess", "PurchaseSuccess", "Locked", "BuyButton", "player", "joystick",
		"FakePoliceMan", "ParkingCamera", "Characters", "passengercharacter", "parkingImage", "parkingboypath", "exitcarbutton",
	};

	/// <summary>
	/// Reset also clears the kept flag, so a second Start begins from an empty world. Output is
	/// hooked before LoadScene so that the scene line and any Awake logs land in Printed.
	/// </summary>
	public static void Start () {
		Engine.Reset ();
		Printed.Clear ();
		Engine.Output = line => {
			Printed.Add (line);
			Echo?.Invoke (line);
		};
		// The array order gives the build indices that Application.loadedLevel and LoadLevel(int)
		// use: the five menu names first, then CityStuntMode at index 5, then Level1 to Level15 at
		// indices 6 to 20.
		Engine.scenes = Menus.Keys.Concat (new[] { "CityStuntMode" }).Concat (Enumerable.Range (1, 15).Select (n => "Level" + n)).ToArray ();
		Engine.BuildScene = Build;
		Engine.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Runs inside Engine.LoadScene while its building flag is set, so nothing added here gets
	/// Awake or OnEnable yet. LoadScene wakes only the scripts that are still active afterwards, so
	/// hiding objects at the end keeps their scripts from waking at all.
	/// </summary>
	static void Build (string scene) {
		// A fresh buttonclick object is made for every scene, because the last one is dropped on
		// load; PauseMenuScript finds it by this name to play the click.
		new GameObject ("buttonclick").AddComponent<AudioSource> ();
		// The ad object is made only once: AdsController's Awake keeps it across loads, so on a
		// later MainMenu load instance is still set. After Reset destroys it, the stale instance
		// counts as false and a new set is made.
		if (scene == "MainMenu" && !AdsController.instance) {
			GameObject ads = new GameObject ("Ads");
			ads.AddComponent<AdsController> ();
			ads.AddComponent<AdmobScript> ();
			ads.AddComponent<UnityAdsHelper> ();
		}
		// The drag and enddrag commands reach the garage's listeners through this EventTrigger,
		// via FindObjectOfType.
		if (scene == "BusSelection") {
			new GameObject ("EventTrigger").AddComponent<EventTrigger> ();
		}
		Type[] scripts = Menus.ContainsKey (scene) ? Menus [scene] : Driving;
		// BuildLevel runs before the scripts are added, so that Wire finds the level objects by
		// name instead of making empty ones.
		if (scripts == Driving) {
			BuildLevel ();
		}
		foreach (Type type in scripts) {
			// Reuses an object already named after the script, keeping its children for the
			// child-first lookup in Part.
			GameObject holder = Engine.objects.FirstOrDefault (go => go.name == type.Name) ?? new GameObject (type.Name);
			Wire ((MonoBehaviour)holder.AddComponent (type));
		}
		// ToList is needed because the lock objects are added to Engine.objects inside this loop.
		foreach (GameObject go in Engine.objects.ToList ()) {
			// Every object whose name starts with LevelsBtns gets a child named lock, including
			// the LevelsBtns1 to LevelsBtns15 that Wire makes for a LevelsBtns array.
			if (go.name.StartsWith ("LevelsBtns")) {
				new GameObject ("lock").transform.parent = go.transform;
			}
			// For example, pausedialouge matches ialouge and is hidden, so its PauseMenuScript
			// never gets OnEnable. An object named ObjectiveDialogScript stays active because of
			// its Script ending.
			if ((Hidden.Contains (go.name) || Regex.IsMatch (go.name, "ialog|ialouge")) && go.name != "ObjectiveDialog" && !go.name.EndsWith ("Script")) {
				go.SetActive (false);
			}
		}
		if (scene == "LevelSelection") {
			// The level list's Loading image is off until a level is chosen.
			GameObject loading = Engine.objects.First (go => go.name == "Loading");
			// Loading was just hidden through the Hidden list. Turning it back on while building
			// wakes nothing, and its new Image starts disabled, so Describe lists it as off.
			loading.SetActive (true);
			loading.AddComponent<Image> ().enabled = false;
		}
	}

	// The objects of a level that the scripts find by name, or as children, and their starting state.
	static void BuildLevel () {
		GameObject cars = new GameObject ("Cars");
		// Bus1 to Bus4 are made as children of Cars in this order, so Part can map car2,
		// carKinematic2 or Buses2 to GetChild(1). Bus n sits at x = 10n, with its playerPos marker
		// 5 further along z.
		for (int n = 1; n <= 4; n++) {
			GameObject bus = Child (cars, "Bus" + n);
			// Tagged Player so that trigger code such as PassengerScript counts contacts with it.
			bus.tag = "Player";
			bus.transform.position = new Vector3 (10 * n, 0, 0);
			bus.AddComponent<Rigidbody> ();
			bus.AddComponent<VehicleNitro> ();
			new GameObject ("playerPos" + n).transform.position = new Vector3 (10 * n, 0, 5);
		}
		new GameObject ("MainCamera").AddComponent<VehicleCameraController> ();
		new GameObject ("RigidbodyPause").AddComponent<RigidbodyPause> ().pause = true;
		// Both spellings are made, already playing, because GameObject.Find compares names
		// exactly, case included.
		new GameObject ("GPSound").AddComponent<AudioSource> ().Play ();
		new GameObject ("GPsound").AddComponent<AudioSource> ().Play ();
		new GameObject ("Dancesound").AddComponent<AudioSource> ().enabled = false;
		new GameObject ("LevelFailsound").AddComponent<AudioSource> ();
		new GameObject ("LevelCompleteSound").AddComponent<AudioSource> ();
		new GameObject ("nitrobar");
		new GameObject ("pausedialouge").AddComponent<PauseMenuScript> ();
		Child (new GameObject ("PlayerAnimator"), "Harry");
		new GameObject ("passengercharacter").AddComponent<Animator> ().enabled = false;
		new GameObject ("checkpointpos").transform.position = new Vector3 (0, 0, 100);

		// The bay is placed at (50, 0, 30), turned 90 degrees about y. Build later adds the script
		// of the same name to it. Characters is in Hidden, so Passenger and its PassengerScript
		// start inactive.
		GameObject bay = new GameObject ("FinalPositionScript");
		bay.transform.position = new Vector3 (50, 0, 30);
		bay.transform.eulerAngles = new Vector3 (0, 90, 0);
		Child (bay, "arrow");
		GameObject passenger = Child (Child (bay, "Characters"), "Passenger");
		passenger.AddComponent<SWS.splineMove> ().enabled = false;
		passenger.AddComponent<Animator> ();
		passenger.AddComponent<BoxCollider> ();
		passenger.AddComponent<PassengerScript> ();

		GameObject boy = new GameObject ("ParkingboyScript");
		boy.AddComponent<BoxCollider> ().enabled = false;
		Child (boy, "arrow").SetActive (false);
		// The two parkingimage rings start disabled with fill 0. parkingImage's ring is enabled,
		// but its object is in Hidden and so starts inactive.
		Ring (Child (new GameObject ("HotelParkingScript"), "parkingimage")).enabled = false;
		GameObject finalSpot = new GameObject ("Hotelfinallparking");
		Ring (Child (finalSpot, "parkingimage")).enabled = false;
		Ring (new GameObject ("parkingImage"));
		Child (finalSpot, "parking path");
		for (int n = 1; n <= 4; n++) {
			new GameObject ("trafficCars" + n).AddComponent<BoxCollider> ().enabled = false;
		}
		new GameObject ("car1BL").AddComponent<LensFlare> ().enabled = false;
		new GameObject ("car1RL").AddComponent<LensFlare> ().enabled = false;
	}

	// A parking ring starts empty.
	static Image Ring (GameObject go) {
		Image ring = go.AddComponent<Image> ();
		ring.fillAmount = 0;
		return ring;
	}

	/// <summary>
	/// Children keep their creation order, which the GetChild indices in Part rely on.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Wires a script's public fields as the editor would: each to the object named after the
	/// field (its own child first, then any in the scene, else a new one), arrays to numbered
	/// objects, and every bus field to the buses in Cars.
	/// </summary>
	static void Wire (MonoBehaviour script) {
		// DeclaredOnly skips inherited public fields such as enabled and gameObject, so only the
		// script's own fields are wired.
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			Type type = field.FieldType;
			// Matched by field name alone: LevelTime gets 90 and busPrices the four prices, before
			// any type rule is tried.
			if (Data.TryGetValue (field.Name, out object value)) {
				field.SetValue (script, value);
			} else if (type.IsArray && typeof (UnityEngine.Object).IsAssignableFrom (type.GetElementType ())) {
				// The array length depends on the name: GameButtons gets 3, LevelsBtns 15, any
				// other 4. Elements are named after the field plus a 1-based index, for example
				// GameButtons1 to GameButtons3.
				Array parts = Array.CreateInstance (type.GetElementType (), field.Name == "GameButtons" ? 3 : field.Name == "LevelsBtns" ? 15 : 4);
				for (int i = 0; i < parts.Length; i++) {
					parts.SetValue (Part (script, field.Name + (i + 1), type.GetElementType ()), i);
				}
				field.SetValue (script, parts);
			} else if (typeof (UnityEngine.Object).IsAssignableFrom (type)) {
				field.SetValue (script, Part (script, field.Name, type));
			}
		}
	}

	static UnityEngine.Object Part (MonoBehaviour script, string name, Type type) {
		// Types that are neither GameObject nor a component, such as Sprite, are created directly
		// and only named; no scene object is made for them.
		if (type != typeof (GameObject) && !typeof (Component).IsAssignableFrom (type)) {
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (type);
			asset.name = name;
			return asset;
		}
		// car3, carKinematic3, Buses3 and car3com all resolve to Bus3, the third child of Cars.
		// Only the digits 1 to 4 match.
		Match bus = Regex.Match (name, "^(car|carKinematic|Buses)([1-4])(com)?$");
		// Otherwise the lookup order is: a direct child of the script's object with that name,
		// then any object with that name (active or not), and only then a new root object.
		GameObject go = bus.Success ? GameObject.Find ("Cars").transform.GetChild (int.Parse (bus.Groups [2].Value) - 1).gameObject
			: script.transform.Find (name)?.gameObject ?? Engine.objects.FirstOrDefault (o => o.name == name) ?? new GameObject (name);
		if (type == typeof (GameObject)) {
			return go;
		}
		// An existing component of the type, or of a subtype, is reused, so two fields naming the
		// same object and type share one component.
		return go.components.FirstOrDefault (type.IsInstanceOfType) ?? go.AddComponent (type);
	}

	/// <summary>
	/// Runs one command line (shared/host.md), then one frame of 0.02 s.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and comment lines return without running even a frame.
		if (words.Length == 0 || words [0].StartsWith ("#")) {
			return;
		}
		try {
			switch (words [0]) {
			case "click":
				string[] target = words [1].Split ('.');
				// For example, "click PauseMenuScript.ResumeButtonClicked" sends that message to
				// the first active holder, and a third word is parsed as an int argument. A target
				// without a dot raises IndexOutOfRangeException, which is reported below.
				Holder (target [0])?.SendMessage (target [1], words.Length > 2 ? (object)int.Parse (words [2]) : null);
				break;
			case "key":
				// The key counts as down only for the frame that ends this command, since Frame
				// clears keysDown at its end.
				Input.keysDown.Add (Enum.Parse<KeyCode> (words [1]));
				break;
			case "wait":
				// Runs one frame fewer than round(s / 0.02) here, because the final frame comes
				// after the switch. For example, wait 0.1 runs 4 frames here plus 1, and wait 0
				// runs just the final one; the loop stops early on quit.
				for (int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / 0.02f); frames > 1 && !Engine.quit; frames--) {
					Engine.Frame ();
				}
				break;
			case "enter":
			case "exit":
				// The other side is an object both named and tagged with the second word, reused
				// or created, given a BoxCollider if it has no collider. For example, "enter
				// PassengerScript Player".
				GameObject other = Engine.objects.FirstOrDefault (go => go.name == words [2] && go.tag == words [2]) ?? new GameObject (words [2]) { tag = words [2] };
				Collider collider = other.GetComponent<Collider> () ?? other.AddComponent<BoxCollider> ();
				Holder (words [1])?.SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
				break;
			case "hit":
				// The Collision carries no data, so the receiver only learns that a hit happened.
				Holder (words [1])?.SendMessage ("OnCollisionEnter", new Collision ());
				break;
			case "drag":
				// These axis values last only for this command's frame, because Frame clears the
				// axes along with the keys.
				Input.axes ["Mouse X"] = float.Parse (words [1], CultureInfo.InvariantCulture);
				Input.axes ["Mouse Y"] = float.Parse (words [2], CultureInfo.InvariantCulture);
				Pointer (EventTriggerType.Drag);
				break;
			case "enddrag":
				Pointer (EventTriggerType.EndDrag);
				break;
			case "show":
				Show ();
				break;
			default:
				Engine.Output ("error: unknown command " + words [0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Engine.Output ("error: " + line + ": " + e.Message);
		}
		// Every command, a failed one included, ends with one frame unless the game has quit.
		if (!Engine.quit) {
			Engine.Frame ();
		}
	}

	static GameObject Holder (string script) {
		// Matches the script's short type name and takes the first active holder in creation
		// order; on a miss, callers skip the message through the null-conditional.
		GameObject holder = Engine.objects.FirstOrDefault (go => go.activeInHierarchy && go.components.Any (c => c.GetType ().Name == script));
		if (holder == null) {
			Engine.Output ("error: no active object holds " + script);
		}
		return holder;
	}

	static void Pointer (EventTriggerType type) {
		// Calls every listener registered for that event type on the first active EventTrigger,
		// each with an empty PointerEventData. With no trigger, nothing happens.
		EventTrigger trigger = UnityEngine.Object.FindObjectOfType<EventTrigger> ();
		foreach (EventTrigger.Entry entry in trigger?.triggers.Where (e => e.eventID == type) ?? Enumerable.Empty<EventTrigger.Entry> ()) {
			entry.callback.listeners.ForEach (listener => listener (new PointerEventData ()));
		}
	}

	/// <summary>
	/// Prints the scene and timeScale, then each active object with its components, then the
	/// PlayerPrefs in key order, then the public static bool, int and float fields of
	/// GameplayScript's assembly, sorted by type name.
	/// </summary>
	static void Show () {
		Engine.Output ("scene " + Engine.scene);
		Engine.Output ("timeScale " + Number (Time.timeScale));
		foreach (GameObject go in Engine.objects.Where (o => o.activeInHierarchy)) {
			string path = go.name;
			// Builds a path from the root down, such as FinalPositionScript/Characters/Passenger.
			for (Transform t = go.transform.parent; t != null; t = t.parent) {
				path = t.gameObject.name + "/" + path;
			}
			List<string> parts = go.components.Where (c => !(c is Transform)).Select (Describe).ToList ();
			Vector3 pos = go.transform.position, euler = go.transform.eulerAngles;
			// A zero position or rotation is left out to keep the lines short.
			if (pos.x != 0 || pos.y != 0 || pos.z != 0) {
				parts.Add ("pos " + pos);
			}
			if (euler.x != 0 || euler.y != 0 || euler.z != 0) {
				parts.Add ("euler " + euler);
			}
			Engine.Output (path + (parts.Count > 0 ? ": " + string.Join (", ", parts) : ""));
		}
		foreach (KeyValuePair<string, object> pref in PlayerPrefs.values) {
			Engine.Output ("pref " + pref.Key + " = " + (pref.Value is float f ? Number (f) : pref.Value));
		}
		foreach (Type type in typeof (GameplayScript).Assembly.GetTypes ().OrderBy (t => t.Name)) {
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Static)) {
				if (field.FieldType == typeof (bool) || field.FieldType == typeof (int) || field.FieldType == typeof (float)) {
					object value = field.GetValue (null);
					Engine.Output ("static " + type.Name + "." + field.Name + " = " + (value is float f ? Number (f) : value));
				}
			}
		}
	}

	static string Describe (Component c) {
		// Gives the type name, then off for a disabled Behaviour, then the detail of the first
		// matching case only. For example, a parking ring prints as Image off fill 0.
		string text = c.GetType ().Name + (c is Behaviour b && !b.enabled ? " off" : "");
		if (c is Text label) {
			text += " \"" + label.text + "\"";
		} else if (c is Image image) {
			text += " fill " + Number (image.fillAmount) + (image.sprite ? " sprite " + image.sprite.name : "");
		} else if (c is Slider slider) {
			text += " " + Number (slider.value);
		} else if (c is AudioSource sound && sound.playing) {
			text += " playing";
		} else if (c is Rigidbody body) {
			Vector3 v = body.velocity;
			text += (body.isKinematic ? " kinematic" : "") + (v.x != 0 || v.y != 0 || v.z != 0 ? " velocity " + v : "");
		} else if (c is RigidbodyPause pause && pause.pause) {
			text += " paused";
		} else if (c is VehicleCameraController view) {
			// still means the camera's followVelocity is off.
			text += (view.target ? " target " + view.target.gameObject.name : "") + (view.smoothFollowSettings.followVelocity ? "" : " still");
		} else if (c is Animator animator) {
			text += string.Concat (animator.bools.Where (p => p.Value).Select (p => " " + p.Key));
		}
		return text;
	}

	static string Number (float value) {
		// At most two decimals with a point, and trailing zeros dropped: 90 prints 90, 0.5 prints
		// 0.5, and one third prints 0.33.
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
