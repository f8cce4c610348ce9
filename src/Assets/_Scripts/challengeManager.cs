/*
 * Tracks seven challenges whose progress lives in PlayerPrefs and whose rewards are a world, hats
 * and sheep. initChallenges reads each saved value, caps it at its maximum, fills the matching
 * slider and check mark, and flags the reward as challenge-unlocked once the maximum is reached.
 * The public increment methods add one game's results to the saved values and, when a challenge
 * reaches its maximum while its reward is still unflagged, queue the challenge's name.
 * presentChallengeUnlocks then shows one panel per queued name, closeChallengePanel moves on to
 * the next, and an empty queue leads to the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class challengeManager : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake so other scripts can reach this instance; a second instance would
	/// overwrite it.
	/// </summary>
	public static challengeManager CM;
	/// <summary>
	/// Entries are child names of challengeCanvas without the "Panel" suffix, and the entry at
	/// index 0 is the one currently shown.
	/// </summary>
	public System.Collections.Generic.List<string> challengesUnlockedQ;				// stores the challenges the player just unlocked and queues them up for presentations.

	public Canvas challengeCanvas;													// this canvas stores the challenge gift boxes

	/// <summary>
	/// Each group of three is the gift panel under challengeCanvas, the progress row that must hold
	/// checkBG/check and progressSlider children, and the reward object whose component receives
	/// challengeUnlocked.
	/// </summary>
	public GameObject		screamingEaglePanel;
	public GameObject		screamingEagle;
	public GameObject		sugarRushWorld;

	public GameObject		highScoreChampPanel;
	public GameObject		highScoreChamp;
	public GameObject		cattlemanHat;

	public GameObject		appleHappyPanel;
	public GameObject		appleHappy;
	public GameObject		truckerHat;

	public GameObject		gemHunterPanel;
	public GameObject		gemHunter;
	public GameObject		huggerHat;

	public GameObject		crateHoundPanel;
	public GameObject		crateHound;
	public GameObject		weaverSheep;

	public GameObject		trooperPanel;
	public GameObject		trooper;
	public GameObject		greySheep;

	public GameObject		blueGiantPanel;
	public GameObject		blueGiant;
	public GameObject		loftySheep;

	/// <summary>
	/// Total red Xs landed on, summed over games by increment_screaming_eagle; each maximum here is
	/// also its slider's maxValue and the cap for saved progress.
	/// </summary>
	public int				ch_screaming_eagle_progress_max			= 15;
	/// <summary>
	/// Counted as one per call to increment_high_score_champ.
	/// </summary>
	public int				ch_high_score_champ_progress_max		= 10;
	public int				ch_apple_happy_progress_max				= 400;		// number of single-game apples needed to unlock this achievement
	public int				ch_gem_hunter_progress_max				= 25;		// number of single-game gems needed to unlock this achievement
	public int				ch_crate_hound_progress_max				= 150;		// number of total crates busted needed to unlock this achievement
	public int				ch_trooper_progress_max					= 30;		// number of times trooper mode needed to unlock this achievement
	public int				ch_blue_giant_progress_max				= 1;		// number of times wobble needs to be collected to unlock this achievement


	/// <summary>
	/// Hiding the canvas and every panel at start-up keeps anything from showing until
	/// presentChallengeUnlocks has a queued entry.
	/// </summary>
	void Awake() {
		CM = this;
		challengesUnlockedQ = new System.Collections.Generic.List<string>();
		disableChallengeCanvas();
		closeAllPanels();
	}

	private void disableChallengeCanvas() {
		challengeCanvas.enabled = false;
		// Alpha and interactable are set to the hidden state that presentChallengeUnlocks
		// reverses.
		challengeCanvas.GetComponent<CanvasGroup>().alpha = 0;
		challengeCanvas.GetComponent<CanvasGroup>().interactable = false;
	}

	private void closeAllPanels() {
		screamingEaglePanel.SetActive(false);
		highScoreChampPanel.SetActive(false);
		appleHappyPanel.SetActive(false);
		gemHunterPanel.SetActive(false);
		crateHoundPanel.SetActive(false);
		trooperPanel.SetActive(false);
		blueGiantPanel.SetActive(false);
	}

	/// <summary>
	/// Refreshes all seven rows and reward flags from PlayerPrefs; Save flushes the values the load
	/// methods wrote back, so each count-based key exists afterward even on a first run.
	/// </summary>
	public void initChallenges() {
		loadScreamingEagle();
		loadHighScoreChamp();
		loadAppleHappy();
		loadGemHunter();
		loadCrateHound();
		loadTrooper();
		loadBlueGiant();
		PlayerPrefs.Save();
	}

	private void qUnlockedChallenge(string theChallenge) {
		challengesUnlockedQ.Add(theChallenge);
	}

	/// <summary>
	/// Shows only the head of the queue; the rest wait until closeChallengePanel removes it and
	/// calls back here.
	/// </summary>
	public void presentChallengeUnlocks() {

		if (challengesUnlockedQ.Count > 0) {

			challengeCanvas.enabled = true;
			challengeCanvas.GetComponent<CanvasGroup>().alpha = 1;
			challengeCanvas.GetComponent<CanvasGroup>().interactable = true;
			// Hiding every panel first keeps the previous entry's panel from staying visible under
			// the new one.
			closeAllPanels();

			string theChallenge = challengesUnlockedQ[0];
			// The queued name plus "Panel" must match a direct child of the canvas, e.g.
			// "gemHunter" finds "gemHunterPanel"; if no child matches, Find returns null and the
			// .gameObject access throws.
			GameObject thePanel = challengeCanvas.transform.Find (theChallenge + "Panel").gameObject;

			thePanel.SetActive(true);
			audioManager.AM.playSound ("openGiftIntro");

		}
		else {
			// With nothing left to show, control passes to the game-over screen.
			UI.uiScript.openGameOver();
		}
	}

	/// <summary>
	/// Only valid while a panel is showing: RemoveAt(0) on an empty queue throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void closeChallengePanel() {
		challengesUnlockedQ.RemoveAt (0);
		presentChallengeUnlocks();
	}

	/// <summary>
	/// Count-based loader: a missing key means 0, a value at or above the maximum is clamped and
	/// unlocks the reward, and the capped value is written back and shown on the slider.
	/// </summary>
	private void loadScreamingEagle() {
		// check and update the scream challenge

		int ch_screaming_eagle_progress = 0;
		GameObject checkGO = screamingEagle.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_screaming_eagle_progress_slider = screamingEagle.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_screaming_eagle_progress_slider.maxValue = ch_screaming_eagle_progress_max;

		// load the saved progress
		if (PlayerPrefs.HasKey ("ch_screaming_eagle_progress")) {
			ch_screaming_eagle_progress = PlayerPrefs.GetInt ("ch_screaming_eagle_progress");
		}

		// Example: a saved 18 against a maximum of 15 becomes 15, sugarRushWorld is flagged and
		// refreshed, and the check mark is shown.
		if (ch_screaming_eagle_progress >= ch_screaming_eagle_progress_max) {
			ch_screaming_eagle_progress = ch_screaming_eagle_progress_max;
			classWorld theWorld = sugarRushWorld.GetComponent<classWorld>();
			theWorld.challengeUnlocked = true;
			theWorld.updateWorldStatus ();

			checkGO.SetActive(true);
		}
		else {
			checkGO.SetActive(false);
		}

		// Writing back stores the clamped value and creates the key when it was missing.
		PlayerPrefs.SetInt ("ch_screaming_eagle_progress", ch_screaming_eagle_progress);
		ch_screaming_eagle_progress_slider.value = ch_screaming_eagle_progress;
	}

	/// <summary>
	/// Skipped once the world is flagged; GetInt returns 0 when the key is absent. Example: saved
	/// 12 plus 5 red Xs this game gives 17, which is clamped to 15 and queues "screamingEagle".
	/// </summary>
	public void increment_screaming_eagle() {
		if (sugarRushWorld.GetComponent<classWorld>().challengeUnlocked == false) {
			int ch_screaming_eagle_progress = PlayerPrefs.GetInt ("ch_screaming_eagle_progress");
			ch_screaming_eagle_progress = ch_screaming_eagle_progress + UI.uiScript.redXsLandedOn;
			
			if (ch_screaming_eagle_progress >= ch_screaming_eagle_progress_max) {
				ch_screaming_eagle_progress = ch_screaming_eagle_progress_max;
				qUnlockedChallenge("screamingEagle");
			}
			PlayerPrefs.SetInt ("ch_screaming_eagle_progress", ch_screaming_eagle_progress);
		}
	}
		
	private void loadHighScoreChamp() {
		// check and update the hat challenge
		
		int ch_high_score_champ_progress = 0;
		GameObject checkGO = highScoreChamp.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_high_score_champ_progress_slider = highScoreChamp.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_high_score_champ_progress_slider.maxValue = ch_high_score_champ_progress_max;
		
		// load the saved progress
		if (PlayerPrefs.HasKey ("ch_high_score_champ_progress")) {
			ch_high_score_champ_progress = PlayerPrefs.GetInt ("ch_high_score_champ_progress");
		}
		
		// Reaching the maximum flags cattlemanHat and calls updateHatStatus, so its button
		// switches from the challenge message to a purchase offer.
		if (ch_high_score_champ_progress >= ch_high_score_champ_progress_max) {
			ch_high_score_champ_progress = ch_high_score_champ_progress_max;
			classHat theHat = cattlemanHat.GetComponent<classHat>();
			theHat.challengeUnlocked = true;
			theHat.updateHatStatus ();
			
			checkGO.SetActive(true);
		}
		else {
			checkGO.SetActive(false);
		}
		
		PlayerPrefs.SetInt ("ch_high_score_champ_progress", ch_high_score_champ_progress);
		ch_high_score_champ_progress_slider.value = ch_high_score_champ_progress;
	}
	
	/// <summary>
	/// Adds one per call instead of a game stat; with the default maximum, a saved 9 becomes 10 and
	/// queues "highScoreChamp".
	/// </summary>
	public void increment_high_score_champ() {
		if (cattlemanHat.GetComponent<classHat>().challengeUnlocked == false) {
			int ch_high_score_champ_progress = PlayerPrefs.GetInt ("ch_high_score_champ_progress");
			ch_high_score_champ_progress++;
			
			if (ch_high_score_champ_progress >= ch_high_score_champ_progress_max) {
				ch_high_score_champ_progress = ch_high_score_champ_progress_max;
				qUnlockedChallenge("highScoreChamp");
			}
			PlayerPrefs.SetInt ("ch_high_score_champ_progress", ch_high_score_champ_progress);
		}
	}


	/// <summary>
	/// Progress is the best single-game apple count, not a running total, so the slider shows only
	/// full or empty. Example: a best of 250 against 400 leaves the slider at 0 and the check
	/// hidden.
	/// </summary>
	private void loadAppleHappy() {
		// check and update the hat challenge
		int ch_apple_happy_progress = 0;
		GameObject checkGO = appleHappy.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_apple_happy_progress_slider = appleHappy.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_apple_happy_progress_slider.maxValue = ch_apple_happy_progress_max;
		
		// load the saved progress
		ch_apple_happy_progress = PlayerPrefs.GetInt ("highest_apples_in_single_game");
		
		if (ch_apple_happy_progress >= ch_apple_happy_progress_max) {
			classHat theHat = truckerHat.GetComponent<classHat>();
			theHat.challengeUnlocked = true;
			theHat.updateHatStatus ();
			
			checkGO.SetActive(true);
			ch_apple_happy_progress_slider.value = ch_apple_happy_progress_max;
		}
		else {
			checkGO.SetActive(false);
			ch_apple_happy_progress_slider.value = 0;
		}
	}
	
	/// <summary>
	/// Records a new single-game best, then queues the challenge when this game's appleScore alone
	/// reaches the maximum and truckerHat is not yet flagged; the flag itself is set in
	/// loadAppleHappy, not here.
	/// </summary>
	public void increment_apple_happy() {
		if (UI.uiScript.appleScore > PlayerPrefs.GetInt("highest_apples_in_single_game")) {
			PlayerPrefs.SetInt("highest_apples_in_single_game", UI.uiScript.appleScore);			
		}
		
		if ( (truckerHat.GetComponent<classHat>().challengeUnlocked == false) && (UI.uiScript.appleScore >= ch_apple_happy_progress_max) ) {
			qUnlockedChallenge("appleHappy");
		}
	}



	/// <summary>
	/// Works like loadAppleHappy, reading the best single-game gem count and showing the slider
	/// only as full or empty.
	/// </summary>
	private void loadGemHunter() {
		// check and update the hat challenge
		int ch_gem_hunter_progress = 0;
		GameObject checkGO = gemHunter.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_gem_hunter_progress_slider = gemHunter.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_gem_hunter_progress_slider.maxValue = ch_gem_hunter_progress_max;
		
		// load the saved progress
		ch_gem_hunter_progress = PlayerPrefs.GetInt ("highest_gems_in_single_game");
		
		if (ch_gem_hunter_progress >= ch_gem_hunter_progress_max) {
			classHat theHat = huggerHat.GetComponent<classHat>();
			theHat.challengeUnlocked = true;
			theHat.updateHatStatus ();
			
			checkGO.SetActive(true);
			ch_gem_hunter_progress_slider.value = ch_gem_hunter_progress_max;
		}
		else {
			checkGO.SetActive(false);
			ch_gem_hunter_progress_slider.value = 0;
		}
	}
	
	/// <summary>
	/// Example: 30 gems this game beats a stored best of 20, so 30 is saved, and since 30 is at
	/// least 25, "gemHunter" is queued if huggerHat is not flagged.
	/// </summary>
	public void increment_gem_hunter() {
		if (UI.uiScript.gemCount > PlayerPrefs.GetInt("highest_gems_in_single_game")) {
			PlayerPrefs.SetInt("highest_gems_in_single_game", UI.uiScript.gemCount);			
		}
		
		if ( (huggerHat.GetComponent<classHat>().challengeUnlocked == false) && (UI.uiScript.gemCount >= ch_gem_hunter_progress_max) ) {
			qUnlockedChallenge("gemHunter");
		}
	}


	/// <summary>
	/// Running total of crates across games; reaching the maximum flags weaverSheep and refreshes
	/// it through updateSheepStatus.
	/// </summary>
	private void loadCrateHound() {
		// check and update the sheep challenge
		
		int ch_crate_hound_progress = 0;
		GameObject checkGO = crateHound.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_crate_hound_progress_slider = crateHound.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_crate_hound_progress_slider.maxValue = ch_crate_hound_progress_max;
		
		// load the saved progress
		if (PlayerPrefs.HasKey ("ch_crate_hound_progress")) {
			ch_crate_hound_progress = PlayerPrefs.GetInt ("ch_crate_hound_progress");
		}
		
		if (ch_crate_hound_progress >= ch_crate_hound_progress_max) {
			ch_crate_hound_progress = ch_crate_hound_progress_max;
			classSheep theSheep = weaverSheep.GetComponent<classSheep>();
			theSheep.challengeUnlocked = true;
			theSheep.updateSheepStatus ();
			
			checkGO.SetActive(true);
		}
		else {
			checkGO.SetActive(false);
		}
		PlayerPrefs.SetInt ("ch_crate_hound_progress", ch_crate_hound_progress);
		ch_crate_hound_progress_slider.value = ch_crate_hound_progress;
	}


	
	/// <summary>
	/// Example: saved 140 plus 20 crates busted gives 160, which is clamped to 150 and queues
	/// "crateHound".
	/// </summary>
	public void increment_crate_hound() {
		if (weaverSheep.GetComponent<classSheep>().challengeUnlocked == false) {
			int ch_crate_hound_progress = PlayerPrefs.GetInt ("ch_crate_hound_progress");
			ch_crate_hound_progress = ch_crate_hound_progress + UI.uiScript.cratesBusted;
			
			if (ch_crate_hound_progress >= ch_crate_hound_progress_max) {
				ch_crate_hound_progress = ch_crate_hound_progress_max;
				qUnlockedChallenge("crateHound");
			}
			PlayerPrefs.SetInt ("ch_crate_hound_progress", ch_crate_hound_progress);
		}
	}


	/// <summary>
	/// Same count-based pattern, rewarding greySheep.
	/// </summary>
	private void loadTrooper() {
		// check and update the sheep challenge
		
		int ch_trooper_progress = 0;
		GameObject checkGO = trooper.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_trooper_progress_slider = trooper.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_trooper_progress_slider.maxValue = ch_trooper_progress_max;
		
		// load the saved progress
		if (PlayerPrefs.HasKey ("ch_trooper_progress")) {
			ch_trooper_progress = PlayerPrefs.GetInt ("ch_trooper_progress");
		}
		
		if (ch_trooper_progress >= ch_trooper_progress_max) {
			ch_trooper_progress = ch_trooper_progress_max;
			classSheep theSheep = greySheep.GetComponent<classSheep>();
			theSheep.challengeUnlocked = true;
			theSheep.updateSheepStatus ();
			
			checkGO.SetActive(true);
		}
		else {
			checkGO.SetActive(false);
		}
		PlayerPrefs.SetInt ("ch_trooper_progress", ch_trooper_progress);
		ch_trooper_progress_slider.value = ch_trooper_progress;
	}

	/// <summary>
	/// Adds one per call; the saved value is capped at the maximum.
	/// </summary>
	public void increment_trooper() {
		if (greySheep.GetComponent<classSheep>().challengeUnlocked == false) {
			int ch_trooper_progress = PlayerPrefs.GetInt ("ch_trooper_progress");
			ch_trooper_progress ++;
			
			if (ch_trooper_progress >= ch_trooper_progress_max) {
				ch_trooper_progress = ch_trooper_progress_max;
				qUnlockedChallenge("trooper");
			}
			PlayerPrefs.SetInt ("ch_trooper_progress", ch_trooper_progress);
		}
	}
	
	/// <summary>
	/// With a maximum of 1, any saved value of 1 or more completes this challenge and flags
	/// loftySheep.
	/// </summary>
	private void loadBlueGiant() {
		// check and update the sheep challenge
		
		int ch_blue_giant_progress = 0;
		GameObject checkGO = blueGiant.transform.Find ("checkBG").transform.Find ("check").gameObject;
		Slider ch_blue_giant_progress_slider = blueGiant.transform.Find ("progressSlider").GetComponent<Slider>();
		ch_blue_giant_progress_slider.maxValue = ch_blue_giant_progress_max;
		
		// load the saved progress
		if (PlayerPrefs.HasKey ("ch_blue_giant_progress")) {
			ch_blue_giant_progress = PlayerPrefs.GetInt ("ch_blue_giant_progress");
		}
		
		if (ch_blue_giant_progress >= ch_blue_giant_progress_max) {
			ch_blue_giant_progress = ch_blue_giant_progress_max;
			classSheep theSheep = loftySheep.GetComponent<classSheep>();
			theSheep.challengeUnlocked = true;
			theSheep.updateSheepStatus ();
			
			checkGO.SetActive(true);
		}
		else {
			checkGO.SetActive(false);
		}
		PlayerPrefs.SetInt ("ch_blue_giant_progress", ch_blue_giant_progress);
		ch_blue_giant_progress_slider.value = ch_blue_giant_progress;
	}
	

	/// <summary>
	/// With the default maximum of 1, the first call while loftySheep is unflagged queues
	/// "blueGiant".
	/// </summary>
	public void increment_blue_giant() {
		if (loftySheep.GetComponent<classSheep>().challengeUnlocked == false) {
			int ch_blue_giant_progress = PlayerPrefs.GetInt ("ch_blue_giant_progress");
			ch_blue_giant_progress ++;
			
			if (ch_blue_giant_progress >= ch_blue_giant_progress_max) {
				ch_blue_giant_progress = ch_blue_giant_progress_max;
				qUnlockedChallenge("blueGiant");
			}
			PlayerPrefs.SetInt ("ch_blue_giant_progress", ch_blue_giant_progress);
		}
	}

}
