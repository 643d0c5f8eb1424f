/*
 * Drives the bus selection screen: left and right arrows step a 1-based index currentBus through
 * the buses, swapping which bus model and info panel is shown, and BusStatus turns that index into
 * either an unlocked view or a lock with a price. Ownership and cash live in PlayerPrefs under
 * keys such as "Bus{n}Status" and "UserCash", so buying, rewards and unlock-all all write there
 * and then refresh the labels. Select stores the choice in "SelectedBus", shows a loading panel
 * and, two seconds later, loads either the stunt-mode scene or the level scene chosen by
 * "SelectedMode", reporting progress on the slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BusSelectionScriptNew : MonoBehaviour {

	public Text cashText;
	public GameObject BuyButton;
	public GameObject Locked;

	/// <summary>
	/// Price per lockable bus, indexed by bus number minus 2 because bus 1 is free: bus 3 costs
	/// busPrices[1].
	/// </summary>
	public int[] busPrices;

	/// <summary>
	/// Level number read when a bus is selected; WaitforLoadLevels builds the scene name from it.
	/// </summary>
	private int currentlevel;

	public Text BusPriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;


	public GameObject RewardFailed;
	public GameObject RewardSuccess;
	public GameObject PurchaseSuccess;

	public GameObject WatchVideoDialog;

	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject VideoButton;


	public GameObject Bus5;
	public GameObject Bus6;
	public GameObject Bus7;
	public GameObject Bus8;
	public GameObject Bus9;

	public GameObject busInfo5;
	public GameObject busInfo6;
	public GameObject busInfo7;
	public GameObject busInfo8;
	public GameObject busInfo9;

	/// <summary>
	/// 1-based carousel position; the shown model is offset from it, so position 1 shows Bus5 and
	/// position 2 shows Bus6.
	/// </summary>
	private int currentBus;
	private int videoNetwork;


	public GameObject unlockAll;
	public GameObject Loading;
	public Slider slider;

	/// <summary>
	/// Static handle set in Awake so other scripts reach the screen through it; the last instance
	/// to wake replaces any earlier one.
	/// </summary>
	public static BusSelectionScriptNew instance;
	void Awake()
	{		
		instance = this;
		currentBus = 1;
	}
	/// <summary>
	/// Hides the unlock-all offer whenever the screen is enabled after unlockAllButtonClicked has
	/// stored "purchase" as 1.
	/// </summary>
	void OnEnable(){
		if( PlayerPrefs.GetInt("purchase") == 1){
			unlockAll.SetActive (false);
		}
	}
	void Start () {
		if (!GameConstants.soomlaInit) {
			GameConstants.soomlaInit = true;		
		}

		// Restores normal time in case it was left at 0; the two-second Invoke in
		// SelectButtonClicked runs on scaled time and would not fire otherwise.
		Time.timeScale = 1;
		HideAllBuses ();
		HideAllInfo ();
		busInfo5.SetActive (true);


		Bus5.SetActive (true);


		cashText.text = " "+PlayerPrefs.GetInt ("UserCash");

	}
	/// <summary>
	/// Marks buses 2 to 6 as owned and stores "purchase" as 1, so OnEnable keeps the unlock-all
	/// offer hidden on later visits.
	/// </summary>
	public void unlockAllButtonClicked(){
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		PlayerPrefs.SetInt ("Bus6Status", 1);
		PlayerPrefs.SetInt ("purchase", 1);
		PurchaseSuccess.SetActive (false);
		unlockAll.SetActive (false);
	}
	/// <summary>
	/// Writes the same ownership keys as unlockAllButtonClicked but not "purchase"; it shows the
	/// success panel and calls BusStatus, so the lock and price of the bus now on screen go away at
	/// once.
	/// </summary>
	public void UnLockEveryThing(){
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		PlayerPrefs.SetInt ("Bus6Status", 1);


		PurchaseSuccess.SetActive (true);
		BusStatus (currentBus);
		if(unlockAll){
			unlockAll.SetActive (false);
		}
		else if(unlockAll != null){
			GameObject.Find ("unlockall").SetActive (false);
		}

	}

	void HideAllInfo(){
		busInfo5.SetActive (false);
		busInfo6.SetActive (false);
		busInfo7.SetActive (false);
		busInfo8.SetActive (false);
		busInfo9.SetActive (false);
	}
	/// <summary>
	/// Each frame, hides the left arrow at position 1 and the right arrow at position 5, and shows
	/// them at every other position.
	/// </summary>
	void Update () {

		if (currentBus == 1) {
			leftButton.SetActive (false);
		} 
		else {
			leftButton.SetActive (true);
		}
		if (currentBus == 5) {
			rightButton.SetActive (false);
		} else {
			rightButton.SetActive (true);
		}


	}
	public void BackButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		ShowAd ();
		Application.LoadLevel ("ModeSelection");
	}
	/// <summary>
	/// Shows the bus one step back, then decrements the index; for example, at position 3 it shows
	/// Bus6 with its info panel and moves to position 2.
	/// </summary>
	public void LeftButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		if (currentBus == 1) {

		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus5.SetActive (true);
			HideAllInfo ();
			busInfo5.SetActive (true);
		} else if (currentBus == 3) {
			HideAllBuses ();
			Bus6.SetActive (true);
			HideAllInfo ();
			busInfo6.SetActive (true);

		} else if (currentBus == 4) {
			HideAllBuses ();
			Bus7.SetActive (true);
			HideAllInfo ();
			busInfo7.SetActive (true);
		} else if (currentBus == 5) {
			HideAllBuses ();

			Bus8.SetActive (true);
			HideAllInfo ();
			busInfo8.SetActive (true);
		} else if (currentBus == 6) {
			HideAllBuses ();
			Bus9.SetActive (true);
			HideAllInfo ();
			busInfo9.SetActive (true);
		} 

		if (currentBus == 1) {
			currentBus = 6;

		} else {
			currentBus -= 1;
		}
		// Refreshes the lock, buy button and price for the new position.
		BusStatus (currentBus);
	}
	void HideAllBuses(){
		Bus5.SetActive (false);
		Bus6.SetActive (false);
		Bus7.SetActive (false);
		Bus8.SetActive (false);
		Bus9.SetActive (false);

	}
	/// <summary>
	/// Shows the next bus, then increments the index; for example, at position 1 it shows Bus6 with
	/// its info panel and moves to position 2. The model switch covers positions 1 to 4, while
	/// position 5 only wraps the index back to 1.
	/// </summary>
	public void RightButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		if (currentBus == 1) {
			HideAllBuses ();
			Bus6.SetActive (true);
			HideAllInfo ();
			busInfo6.SetActive (true);


		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus7.SetActive (true);

			HideAllInfo ();
			busInfo7.SetActive (true);
		} else if (currentBus == 3) {
			HideAllBuses ();

			Bus8.SetActive (true);
			HideAllInfo ();
			busInfo8.SetActive (true);

		} else if (currentBus == 4) {
			HideAllBuses ();
			Bus9.SetActive (true);

			HideAllInfo ();
			busInfo9.SetActive (true);
		} 

		if (currentBus == 5) {
			currentBus = 1;

		} else {
			currentBus += 1;
		}
		BusStatus (currentBus);
	}
	void Cheat(){
		for(int i =1;i<=5;i++){
			PlayerPrefs.SetInt ("Bus"+i+"Status",1);
		}
		
	}
	/// <summary>
	/// Bus 1 is always unlocked. Other buses read "Bus{n}Status": 0 shows the lock, buy button and
	/// price (bus 4 shows busPrices[2] followed by "coins"), 1 clears them, and any other stored
	/// value leaves the view unchanged.
	/// </summary>
	void BusStatus(int busNumber){
		if (busNumber != 1) {
			int hasBus = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (hasBus == 0) {
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				BusPriceText.text = busPrices [busNumber - 2] + "coins";



			} else if (hasBus == 1) {
				
				HideLockAndResetPriceAfterInApp ();



			}
		} else if (busNumber == 1) {
			HideLockAndResetPriceAfterInApp ();


		}

	}

	/// <summary>
	/// Clears the lock overlay, buy button and price label for an owned bus; each one is touched
	/// only while its reference is still a live Unity object.
	/// </summary>
	private void HideLockAndResetPriceAfterInApp(){

		if (Locked) {
			Locked.SetActive (false);
		} else if (Locked != null) {
			GameObject.Find ("locked").SetActive (false);
		}
		if (BuyButton) {
			BuyButton.SetActive (false);
		} else if(BuyButton != null){
			GameObject.Find ("Buy").SetActive (false);
		}
		if (BusPriceText) {
			BusPriceText.text = string.Empty;
		} else if (BusPriceText != null) {
			GameObject.Find ("BusPrice").GetComponent<Text> ().text = string.Empty;
		}
			
	}



	/// <summary>
	/// Needs currentBus of 2 or more, because it indexes busPrices[currentBus - 2]. With enough
	/// cash it opens the confirm dialog, otherwise the not-enough-cash dialog; in both cases the
	/// lock, buy and arrow buttons are hidden while the dialog is up.
	/// </summary>
	public void BuyButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();

		int userCash = PlayerPrefs.GetInt ("UserCash");
		if (userCash >= busPrices [currentBus - 2]) {
			BuyDialog.SetActive (true);
			HideLockedButtons ();
		
		} else {
			NotEnoughCashDialog.SetActive (true);

			HideLockedButtons ();
		}
	}
	void HideLockedButtons(){
		BuyButton.SetActive (false);
		Locked.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
	}
	/// <summary>
	/// Restores what HideLockedButtons hid when a dialog is dismissed without buying.
	/// </summary>
	void ShowLockedButtons(){
		BuyButton.SetActive (true);
		Locked.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
	}

	public void OkButtonNotEnoughCash(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	
		NotEnoughCashDialog.SetActive (false);
		ShowLockedButtons ();
	}
	public void NoButtonClickedBuyDialog(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	
		BuyDialog.SetActive (false);
		ShowLockedButtons ();
	}
	/// <summary>
	/// Confirms a purchase without checking cash again, since BuyDialog only opens from
	/// BuyButtonClicked after the price check. The lock and buy button stay hidden from that check,
	/// which matches the now owned bus. For example, 500 cash and a price of 300 leave 200 stored
	/// and shown.
	/// </summary>
	public void YesButtonClickedBuyDialog(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	

		BuyDialog.SetActive (false);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		PlayerPrefs.SetInt ("Bus" + currentBus + "Status", 1);
		int userCash = PlayerPrefs.GetInt ("UserCash");
		userCash = userCash - busPrices [currentBus - 2];
		PlayerPrefs.SetInt ("UserCash", userCash);
		cashText.text = userCash + string.Empty;
	}
	public void nextButtonClicked(){

	}
	/// <summary>
	/// Bus 1 or an owned bus is stored as "SelectedBus", and the scene load starts two seconds
	/// after the loading panel appears; a locked bus goes to the buy flow instead.
	/// </summary>
	public void SelectButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	
		int hasBus = PlayerPrefs.GetInt ("Bus" + currentBus + "Status");
		if (hasBus == 1 || currentBus == 1) {
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			currentlevel = PlayerPrefs.GetInt ("CurrentLevel");
			Loading.SetActive (true);

			Invoke ("loadGamaplay", 2f);

		} else {
			BuyButtonClicked ();
		}

	}

	public void watchVideoClick(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	
		WatchVideoDialog.SetActive (true);

	}
	/// <summary>
	/// Also called from BackButtonClicked, so leaving the screen plays the click sound a second
	/// time before the ad.
	/// </summary>
	public void ShowAd(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	
		WatchVideoDialog.SetActive (false);
		// Integer Random.Range excludes the upper bound, so videoNetwork is 1 or 2 and each ad
		// network is picked half the time.
		videoNetwork = Random.Range (1, 3);
		if (videoNetwork == 1) {
			UnityAdsHelper.instance.ShowRewardedAd ();
		}
		if (videoNetwork == 2) {
			AdmobScript.instance.ShowVideo ();
		}

	}


	/// <summary>
	/// Adds 50 to the stored cash and refreshes the label; for example, 120 becomes 170.
	/// </summary>
	public void givereward(){
		int userCash = PlayerPrefs.GetInt ("UserCash");
		userCash = userCash +50;
		PlayerPrefs.SetInt ("UserCash", userCash);
		cashText.text = userCash + string.Empty;


	}
	///Load Gameplay with load screen
	public void loadGamaplay(){
		AdmobScript.instance.HideBannerView ();
		// Picks the scene by "SelectedMode": 1 loads the stunt mode scene, 2 loads the level
		// scene, and any other value loads nothing, which leaves the loading panel up.
		int modeSelected = PlayerPrefs.GetInt("SelectedMode");

		if (modeSelected == 1) {
			StartCoroutine (WaitforLoadCityStuntMode ());
		} else if (modeSelected == 2) {
			StartCoroutine( WaitforLoadLevels());

		}

	}

	/// <summary>
	/// Loads the stunt mode scene in the background and, once per frame until it is done, maps its
	/// 0 to 1 progress onto the slider as 0 to 100.
	/// </summary>
	IEnumerator WaitforLoadCityStuntMode(){
		AsyncOperation async = SceneManager.LoadSceneAsync ("CityStuntMode");


		async.allowSceneActivation = true;
		while (!async.isDone) {
			slider.value = async.progress * 100;
			yield return null;

		}
	}
	/// <summary>
	/// Same loop for "Level" plus currentlevel, so currentlevel 4 loads "Level4";
	/// SelectButtonClicked must have read currentlevel first.
	/// </summary>
	IEnumerator WaitforLoadLevels(){
		
		AsyncOperation async = SceneManager.LoadSceneAsync ("Level"+currentlevel);

		async.allowSceneActivation = true;
		while (!async.isDone) {
			slider.value = async.progress * 100;
			yield return null;

		}
	}
}
