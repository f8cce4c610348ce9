/*
 * Drives the game's menus, scoring, power-up timers and game-over flow, and keeps the player's
 * saved state in PlayerPrefs. Awake picks a random selected season and caches the sheep, audio and
 * challenge singletons. Start writes any missing preference defaults, applies the saved cosmetics
 * and options, hides every overlay and may open the tutorial. During play, launchPickUp starts
 * per-frame timer coroutines and updateScore tracks progress toward the high score. At the end,
 * openGameOver, evaluateGameOver and the gift and ad-reward screens tally bonus gems, save totals
 * and hand off to the challenge manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;

/// <summary>
/// Single scene controller that other scripts reach through the static uiScript field; it also
/// holds shared flags such as gamePaused and the pick-up "IsActive" booleans.
/// </summary>
public class UI : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently awakened instance, so after a scene reload it points at
    /// the new controller.
    /// </summary>
    public static UI uiScript = null;

    public bool forceSeason = false;
    public testSeasonEnum testSeason;
    public GameObject curvedWorldGO;

    sheepController SC;
    audioManager AM;
    challengeManager CM;

    /// <summary>
    /// Static, so it keeps its value across the scene reload in reloadLevel; openGameOver resets it
    /// to 0 only when the ad button is offered.
    /// </summary>
    public static int sessionDeaths;

    public bool gameStarted = false;
    public bool gamePaused = false;
    public bool suppressStart = false;
    public bool gameStartFadeInCompleted = false;
    public bool tutorialInProgress = false;

    //game restart
    public Slider gameRestartLoadingBar;
    /// <summary>
    /// Handle from LoadLevelAsync, polled each frame by reloadLevel to drive the restart loading
    /// bar.
    /// </summary>
    private AsyncOperation gameRestartAsync;
    public Button gameRestartButton;

    //Sheep mats and checks
    public GameObject sheep;
    public Material[] sheepMats;
    public GameObject[] sheepChecks;
    public GameObject[] sheepHatChecks;
    public GameObject[] sheepWheelChecks;
    public GameObject[] sheepToobChecks;
    public GameObject[] sheepUmbrellaChecks;

    //UI Canvas, Camera and Panels
    public Canvas uiCanvas;
    public Canvas uiPauseCanvas;
    public Canvas uiUnlockCanvas;
    public Canvas uiUnpauseCanvas;
    public Canvas uiGameOverCanvas;
    public Canvas uiFadeInCanvas;
    public Canvas uiTutorialCanvas;
    public Canvas uiGiftCanvas;
    public Canvas uiChallengeCanvas;
    /// <summary>
    /// Cached in Start from uiFadeInCanvas, so the fade coroutines only work after Start has run.
    /// </summary>
    CanvasGroup fadeInCanvasGroup;
    public Camera screenSpaceCam;

    public GameObject uiPausePanel;
    public GameObject uiOptionsPanel;
    public GameObject uiCloudPanel;
    public GameObject uiUnlockPanel;
    public GameObject uiUnlockSheepPanel;
    public GameObject uiUnlockHatsPanel;
    public GameObject uiUnlockWorldsPanel;
    public GameObject uiUnlockWheelsPanel;
    public GameObject uiUnlockToobsPanel;
    public GameObject uiUnlockUmbrellasPanel;
    public GameObject uiTutorialPanel1;
    public GameObject uiTutorialPanel2;
    public GameObject uiTutorialPanel3;
    public GameObject uiTutorialPanel4;
    public GameObject uiTutorialPanel5;
    public GameObject uiGiftHighScorePanel;
    public GameObject uiChallengePanel;

    public GameObject uiUnlockGemsAvailable;
    public Text uiUnlockGemCountTXT;

    public Text uiGameOverAppleCount;
    public Text uiGameOverGemCount;

    public Text uiCloudStatusTXT;
    public Slider uiCloudLoadingBar;

    //Game Over FUNCTIONALITY #1 - Bonus Gem Pie Graphics
    public GameObject uiGameOverLeftPanelBonus;
    public GameObject uiGameOverLeftPanelReward;

    //Game Over FUNCTIONALITY #2 - View Ad button
    public GameObject uiGameOverAdButton;
    public GameObject uiGameOverAdButtonBlank;
    public Text uiGameOverAdRewardGems;

    public Text uiGameOverTipTXT;


    public Animator uiGameOverAdRewardStarAC; //Game Over FUNCTIONALITY #2 - View Ad button
    public Animator uiGameOverBonusStarAC; //Game Over FUNCTIONALITY #1 - Bonus Gem Pie
    public Text uiGameOverFinalGemsTXT;
    /// <summary>
    /// Gems earned from apples this run, computed in openGameOver and subtracted back out by
    /// launchBonusGems to rebuild the pre-bonus total for the count-up.
    /// </summary>
    private int bonusGemsWon;

    // Animators
    public Animator uiUnpauseAC;

    //PICK UPS
    //==========================================//
    //         PICK UP - MAGNET COIN           //
    public GameObject pickUpMagnetGO;
    /// <summary>
    /// True while a magnet timer coroutine is running; launchPickUp checks it to avoid starting a
    /// second coroutine.
    /// </summary>
    public bool magnetPickUpIsActive = false;
    public GameObject loadingBarMagnet;
    /// <summary>
    /// Timer progress toward the pick-up duration; the running coroutine reads this field every
    /// frame, so setting it back to 0 restarts the countdown without a new coroutine.
    /// </summary>
    public float currentAmountMagnet;
    //==========================================//


    //==========================================//
    //         PICK UP - WHEELBARROW           //
    public GameObject wheelbarrow;
    public GameObject pickUpWheelbarrowGO;
    public bool wheelbarrowPickUpIsActive = false;
    public GameObject loadingBarWheelbarrow;
    public float currentAmountWheelbarrow;
    /// <summary>
    /// Freezes the wheelbarrow timer without ending it; set by wheelbarrowPickupPause while the
    /// umbrella is active.
    /// </summary>
    public bool wheelbarrowPickupPaused = false;
    //==========================================//


    ////==========================================//
    //         PICK UP - INNERTUBE           //
    public GameObject innertube;
    //==========================================//


    ////==========================================//
    //         PICK UP - APPLE X 2         //
    public GameObject pickUpAppleX2GO;
    public bool appleX2PickUpIsActive = false;
    public GameObject loadingBarAppleX2;
    public float currentAmountAppleX2;
    //==========================================//


    ////==========================================//
    //         PICK UP - UMBRELLA           //
    public GameObject umbrella;
    public GameObject pickUpUmbrellaGO;
    public bool UmbrellaPickUpIsActive = false;
    public GameObject loadingBarUmbrella;
    public float currentAmountUmbrella;
    //==========================================//



    //Options Elements
    public Slider swipeSensitivitySlider;
    public Toggle soundToggle;
    public int soundStatus;
    int tutorialStatus;
    public Toggle tutorialToggle;

    //Apples=Score + Gems=Score + High Scores
    public int appleScore = 0;
    public Text appleScoreText;
    /// <summary>
    /// Player's whole gem balance; this is the value saved under "gem_count" and loaded in
    /// initPrefs.
    /// </summary>
    public int gemScore = 0;
    public Text gemScoreText;
    /// <summary>
    /// Gems picked up during the current run only, shown on the game-over screen and cleared by
    /// gameRestart.
    /// </summary>
    public int gemCount = 0;
    //==========================================//
    private int appleToGemConversion = 50;


    /// <summary>
    /// Best score, loaded from "high_score" and compared against score in updateScore and
    /// openGameOver.
    /// </summary>
    int highScore;
    /// <summary>
    /// Latched true the first time the score reaches highScore; reset only by loadHighScorePrefs.
    /// </summary>
    bool highScoreReached;

    public Text scoreText;
    public int score = 0;
    public RectTransform scoreParentRect;
    public RectTransform scoreRect;
    public RectTransform highScoreBarRect;
    public Slider highScoreBar;
    public GameObject highScoreStar;
    public GameObject highScoreStarObj;

    public Text gameOverScore;
    public Text gameOverHighScore;
    public GameObject gameOverScoreStar;
    public GameObject gameOverScoreStarObj;

    public int cratesBusted; //challenge tracking
    public int redXsLandedOn; //challenge tracking

    public string season;
    int randomSeasonIdx;


    /// <summary>
    /// Timers advance 10 units per second of unpaused play, so this default of 100 gives about 10
    /// seconds.
    /// </summary>
    private float pickUpTimeDefault = 100;

    /// <summary>
    /// Runs before Start, so the season is chosen and the singletons are cached before initPrefs
    /// and anything in Start use them.
    /// </summary>
    void Awake(){
        uiScript = this;
        SC = sheepController.sheepControllerScript;
        AM = audioManager.AM;
        CM = challengeManager.CM;

        // With forceSeason on, the enum name is used directly; testSeasonEnum names match the
        // season strings built below.
        if( forceSeason ){
            season = testSeason.ToString();
        }else{
            // Seeds summer and fall as unlocked and selected on first launch, because the
            // selection read below needs these keys to exist before initPrefs runs in Start.
            if( !PlayerPrefs.HasKey("world_unlocked_summer") ){
                PlayerPrefs.SetInt("world_unlocked_summer", 1);
                PlayerPrefs.SetInt("world_summer_selected", 1);
                PlayerPrefs.SetInt("world_unlocked_fall", 1);
                PlayerPrefs.SetInt("world_fall_selected", 1);
            }

            // Collects every season the player has ticked; winter and sugar rush only count when
            // their unlock key exists at all, whatever its value.
            List<string> selectedSeasons = new List<string>();
            if( PlayerPrefs.GetInt("world_summer_selected") == 1){
                selectedSeasons.Add("summer");
            }
            if( PlayerPrefs.GetInt("world_fall_selected") == 1){
                selectedSeasons.Add("fall");
            }
            if( PlayerPrefs.HasKey("world_unlocked_winter") ){
                if( PlayerPrefs.GetInt("world_winter_selected") == 1){
                    selectedSeasons.Add("winter");
                }
            }
            if( PlayerPrefs.HasKey("world_unlocked_sugar_rush") ){
                if( PlayerPrefs.GetInt("world_sugar_rush_selected") == 1){
                    selectedSeasons.Add("sugar_rush");
                }
            }

            // If the player deselected every season, summer is re-selected and saved so the game
            // always has a world to load.
            if( selectedSeasons.Count == 0){
                PlayerPrefs.SetInt("world_summer_selected", 1);
                selectedSeasons.Add("summer");
                season = "summer";
            }else{
                // Integer Random.Range excludes the upper bound, so with ["summer","fall"] it
                // returns index 0 or 1 with equal chance.
                season = selectedSeasons[UnityEngine.Random.Range(0, selectedSeasons.Count)];
            }
        }

        // The screen-space camera is only needed for the high-score gift screen and is turned on
        // in openHighScoreGift.
        screenSpaceCam.gameObject.SetActive(false);
    }

	// Use this for initialization
    void Start() {
        // initPrefs must run first: it loads tutorialStatus, which tutorialLaunchCheck reads
        // further down, and fills score and cosmetics before any panel is shown.
        initPrefs();
        // Hides every overlay by disabling the Canvas component and zeroing alpha; the main HUD
        // canvas is not touched by this call and is forced visible just after.
        closeAllCanvases();

        uiCanvas.enabled = true;
        uiCanvas.GetComponent<CanvasGroup>().alpha = 1;
        uiCanvas.GetComponent<CanvasGroup>().interactable = true;

        fadeInCanvasGroup = uiFadeInCanvas.GetComponent<CanvasGroup>();

        // The canvas GameObjects are activated while their Canvas components stay disabled, so
        // each overlay is hidden but ready to be shown by flipping enabled and alpha.
        uiCanvas.gameObject.SetActive(true);
        uiPauseCanvas.gameObject.SetActive(true);
        uiUnlockCanvas.gameObject.SetActive(true);
        uiUnpauseCanvas.gameObject.SetActive(true);
        uiGameOverCanvas.gameObject.SetActive(true);
        uiFadeInCanvas.gameObject.SetActive(true);
        uiTutorialCanvas.gameObject.SetActive(true);
        uiGiftCanvas.gameObject.SetActive(true);
        uiChallengeCanvas.gameObject.SetActive(true);

        pickUpMagnetGO.SetActive(false);
        pickUpWheelbarrowGO.SetActive(false);
        pickUpAppleX2GO.SetActive(false);
        pickUpUmbrellaGO.SetActive(false);

        gameRestartLoadingBar.gameObject.SetActive(false);

        uiGameOverLeftPanelBonus.SetActive(true);
        uiGameOverLeftPanelReward.SetActive(false);
        uiGameOverAdButton.SetActive(false);
        uiGameOverAdButtonBlank.SetActive(false);


        // Only opens the tutorial when the saved option is 1; otherwise play starts with no
        // overlay.
        tutorialLaunchCheck();

    //set score to current
        scoreText.text = score.ToString();
        highScoreStar.SetActive(false);
        gameOverScoreStar.SetActive(false);

    //INIT CHALLENGES
        CM.initChallenges();

    //INIT MUSIC
        AM.initMusic();

	}



//GAME STATE DETERMINATION AND SWITCHING
//======================================================================================================================================================================
    IEnumerator fadeOutCanvas(){
        // Fades the full-screen cover out at 4 alpha per second, about 0.25 s, then hides the
        // cover, sets gameStartFadeInCompleted and shows the sheep.
        fadeInCanvasGroup.alpha = 1;
        uiFadeInCanvas.gameObject.SetActive(true);

        // Runs once per frame until alpha hits 0; if gamePaused is set, the fade still continues
        // because it does not check the flag.
        while(fadeInCanvasGroup.alpha > 0){
            fadeInCanvasGroup.alpha -= 4 * Time.deltaTime;
            // Snaps to 0 near the end so a frame's step cannot leave a faint overlay or overshoot
            // below zero.
            if( fadeInCanvasGroup.alpha <= 0.05f ){
                fadeInCanvasGroup.alpha = 0;
                uiFadeInCanvas.gameObject.SetActive(false);
            }
            yield return null;
        }
        gameStartFadeInCompleted = true;
        sheep.SetActive(true);

    }

    /// <summary>
    /// Covers the screen: waits about 0.1 s at zero alpha, then raises alpha at 4 per second until
    /// it reaches 1, snapping to 1 once past 0.95.
    /// </summary>
    IEnumerator fadeInCanvas(){
        fadeInCanvasGroup.alpha = 0;
        uiFadeInCanvas.gameObject.SetActive(true);

        float i = 0;

        //short wait prior to fade in
        while(i < 0.1f){
            // Accumulates real frame time, so the pause lasts at least 0.1 s regardless of frame
            // rate.
            i += Time.deltaTime;
            yield return null;
        }

        // With alpha at 0.96 after a step it is set to exactly 1, which ends the loop on the next
        // check.
        while(fadeInCanvasGroup.alpha < 1){
            fadeInCanvasGroup.alpha += 4 * Time.deltaTime;
            if( fadeInCanvasGroup.alpha >= 0.95f ){
                fadeInCanvasGroup.alpha = 1;
            }
            yield return null;
        }
    }
//======================================================================================================================================================================


    public void pauseGame(){
        // Stops the sheep's Animator and blocks HUD input; pick-up timers also stop while
        // gamePaused is true.
        gamePaused = true;
        SC.anim.enabled = false;
        closeAllCanvases();
        uiCanvas.GetComponent<CanvasGroup>().interactable = false;

        // The gem balance is written to disk on every pause so a kill while paused does not lose
        // gems.
        PlayerPrefs.SetInt("gem_count", gemScore); PlayerPrefs.Save();
    }

    /// <summary>
    /// Resumes music at once, but if a run is underway only starts the unpause countdown animation
    /// and leaves gamePaused true; unPauseGame has to be called afterwards to resume play.
    /// </summary>
    public void prepUnpause(){
        AM.unPauseMusic();

        closeAllCanvases();

        // Before the first run there is nothing to count down, so the game resumes immediately and
        // suppressStart is set.
        if( gameStarted ){
            uiUnpauseCanvas.enabled = true;
            uiUnpauseCanvas.GetComponent<CanvasGroup>().alpha = 1;
            uiUnpauseAC.SetBool("unPauseGame", true);
        }else{
            suppressStart = true;
            unPauseGame();
        }
    }

    /// <summary>
    /// Reverses pauseGame and resets the unpause animator flag so the countdown can play again next
    /// time.
    /// </summary>
    public void unPauseGame(){
        gamePaused = false;
        uiUnpauseAC.SetBool("unPauseGame", false);
        SC.anim.enabled = true;
        uiCanvas.GetComponent<CanvasGroup>().interactable = true;

        //Reenable the Game music
        AM.initMusic();
    }

    /// <summary>
    /// pauseGame closes every canvas first, so the pause canvas is opened after it and only the
    /// main pause panel is shown.
    /// </summary>
    public void openPause(){
        AM.pauseMusic();

        pauseGame();

        uiPauseCanvas.enabled = true;
        uiPauseCanvas.GetComponent<CanvasGroup>().alpha = 1;

        uiPausePanel.SetActive(true);
        uiOptionsPanel.SetActive(false);
        uiCloudPanel.SetActive(false);
    }



    /// <summary>
    /// Menu is shown over a paused game; suppressStart is set here and in the other menu openers.
    /// </summary>
    public void openUnlocks(){
        pauseGame();
        suppressStart = true;

        uiUnlockCanvas.enabled = true;
        uiUnlockCanvas.GetComponent<CanvasGroup>().alpha = 1;
        uiUnlockPanel.SetActive(true);
    }
    /// <summary>
    /// closeAllCanvases also hides the gem counter via hideUnlockGemsAvailable.
    /// </summary>
    public void closeUnlocks(){
        closeAllCanvases();
        unPauseGame();
    }


    /// <summary>
    /// Same pattern as openUnlocks, but for the challenge list.
    /// </summary>
    public void openChallenges(){
        pauseGame();
        suppressStart = true;

        uiChallengeCanvas.enabled = true;
        uiChallengeCanvas.GetComponent<CanvasGroup>().alpha = 1;
        uiChallengePanel.SetActive(true);
    }
    /// <summary>
    /// Resuming restores HUD input and restarts music through unPauseGame.
    /// </summary>
    public void closeChallenges(){
        closeAllCanvases();
        unPauseGame();
    }

// PICK UPS
//========================================================================================================
    public void launchPickUp(string pickUp, float pickUpTime){
        // A duration of 0 means "use the default", so launchPickUp("magnet", 0) runs for 100
        // units, about 10 seconds.
        if( pickUpTime == 0 ){
            pickUpTime = pickUpTimeDefault;
        }

        // For each kind, the first pick-up starts a coroutine; a repeat pick-up while active only
        // zeroes the shared progress field, which refills the timer. Unknown names match no branch
        // and do nothing.
        if( pickUp == "magnet" ){
            if( !magnetPickUpIsActive ){
                magnetPickUpIsActive = true;
                pickUpMagnetGO.SetActive(true);
                StartCoroutine(activateMagnet(pickUpTime));
            }
            // The running coroutine keeps its original duration; only its progress resets, e.g. at
            // 70 of 100 this returns it to 0, so another 10 seconds remain.
            currentAmountMagnet = 0;
        }


        if( pickUp == "wheelbarrow" ){
            if( !wheelbarrowPickUpIsActive ){
                wheelbarrowPickUpIsActive = true;
                pickUpWheelbarrowGO.SetActive(true);
                StartCoroutine(activateWheelbarrow(pickUpTime));
            }
            currentAmountWheelbarrow = 0;
        }

        if( pickUp == "appleX2" ){
            if( !appleX2PickUpIsActive ){
                // Apples are recoloured green only when the effect starts; activateAppleX2 sets
                // them back to red when it ends.
                coloringManager.CM.colorApples("green");
                appleX2PickUpIsActive = true;
                pickUpAppleX2GO.SetActive(true);
                StartCoroutine(activateAppleX2(pickUpTime));
            }
            currentAmountAppleX2 = 0;
        }

        if( pickUp == "umbrella" ){
            if( !UmbrellaPickUpIsActive ){
                UmbrellaPickUpIsActive = true;
                pickUpUmbrellaGO.SetActive(true);
                StartCoroutine(activateUmbrella(pickUpTime));
            }
            currentAmountUmbrella = 0;
        }

    }

    /// <summary>
    /// Turns the umbrella on for the sheep, freezes an active wheelbarrow timer, then counts
    /// progress each unpaused frame and turns the umbrella off at the end.
    /// </summary>
    IEnumerator activateUmbrella(float duration){
        SC.activateUmbrella();

        // The umbrella replaces the wheelbarrow for its duration: its timer stays frozen until
        // wheelbarrowPickupUnpause is called.
        if( wheelbarrowPickUpIsActive ){
            wheelbarrowPickupPause();
        }

        currentAmountUmbrella = 0;
        // Progress grows 10 per second and fills the loading bar as progress/duration, e.g. 50 of
        // 100 shows half full.
        while( currentAmountUmbrella < duration){
            if( !gamePaused ){
                currentAmountUmbrella += 10*Time.deltaTime;
                loadingBarUmbrella.GetComponent<Image>().fillAmount = currentAmountUmbrella/duration;
            }
            yield return null;
        }
        // Clearing the flag lets the next umbrella pick-up start a fresh coroutine.
        UmbrellaPickUpIsActive = false;
        pickUpUmbrellaGO.SetActive(false);
        SC.deactivateUmbrella();
    }

    /// <summary>
    /// Same timer loop as the umbrella: activates the magnet on the sheep and deactivates it when
    /// progress reaches the duration.
    /// </summary>
    IEnumerator activateMagnet(float duration){
        SC.activateMagnet();

        currentAmountMagnet = 0;
        // Each frame is skipped while gamePaused, so the effect lasts a fixed amount of unpaused
        // play time.
        while( currentAmountMagnet < duration){
            if( !gamePaused ){
                currentAmountMagnet += 10*Time.deltaTime;
                loadingBarMagnet.GetComponent<Image>().fillAmount = currentAmountMagnet/duration;
            }
            yield return null;
        }
        magnetPickUpIsActive = false;
        pickUpMagnetGO.SetActive(false);
        SC.deactivateMagnet();
    }

    /// <summary>
    /// Like the magnet timer, but also halted by wheelbarrowPickupPaused so an umbrella pick-up can
    /// suspend it.
    /// </summary>
    IEnumerator activateWheelbarrow(float duration){
        SC.activateWheelbarrow();

        currentAmountWheelbarrow = 0;
        while( currentAmountWheelbarrow < duration){
            // Both flags must be false for time to count; a timer at 40 stays at 40 while either
            // is set.
            if( !gamePaused && !wheelbarrowPickupPaused ){
                currentAmountWheelbarrow += 10*Time.deltaTime;
                loadingBarWheelbarrow.GetComponent<Image>().fillAmount = currentAmountWheelbarrow/duration;
            }
            yield return null;
        }
        wheelbarrowPickUpIsActive = false;
        SC.deactivateWheelbarrow();
        pickUpWheelbarrowGO.SetActive(false);
    }

    /// <summary>
    /// Hides the wheelbarrow and its HUD icon but leaves wheelbarrowPickUpIsActive true, so a new
    /// wheelbarrow pick-up only resets progress.
    /// </summary>
    public void wheelbarrowPickupPause(){
        wheelbarrowPickupPaused = true;
        SC.deactivateWheelbarrow();
        pickUpWheelbarrowGO.SetActive(false);
    }

    /// <summary>
    /// Restores the wheelbarrow and icon and lets the suspended coroutine continue from where it
    /// stopped.
    /// </summary>
    public void wheelbarrowPickupUnpause(){
        wheelbarrowPickupPaused = false;
        SC.activateWheelbarrow();
        pickUpWheelbarrowGO.SetActive(true);
    }

    /// <summary>
    /// Only runs the timer; the doubling effect itself is read from appleX2PickUpIsActive by other
    /// code.
    /// </summary>
    IEnumerator activateAppleX2(float duration){

        currentAmountAppleX2 = 0;
        while( currentAmountAppleX2 < duration){
            if( !gamePaused ){
                currentAmountAppleX2 += 10*Time.deltaTime;
                loadingBarAppleX2.GetComponent<Image>().fillAmount = currentAmountAppleX2/duration;
            }
            yield return null;
        }
        appleX2PickUpIsActive = false;
        pickUpAppleX2GO.SetActive(false);
        // Resets apple colour after the flag is cleared.
        coloringManager.CM.colorApples("red");
    }
//========================================================================================================

//========================================================================================================
	public void openOptions(){
        // openPause also calls pauseGame, then this swaps the pause panel for the options panel.
        pauseGame();
        openPause();

        uiPausePanel.SetActive(false);
        uiOptionsPanel.SetActive(true);
        uiCloudPanel.SetActive(false);
	}

	/// <summary>
	/// Applies the slider value to the sheep controller and saves sound, tutorial and swipe
	/// settings; the toggles only change the fields until this is called.
	/// </summary>
	public void closeOptions(){
        float swipeSense = swipeSensitivitySlider.value;
        // Writes the slider value back to itself and to SC.minSwipeDist, the same path initPrefs
        // uses on launch.
        loadSwipeSensitivityPrefs(swipeSense);

        PlayerPrefs.SetInt("options_sound", soundStatus);
        PlayerPrefs.SetInt("options_tutorial", tutorialStatus);
        PlayerPrefs.SetFloat("options_swipe_sense", swipeSense);
        PlayerPrefs.Save();

        openPause();
	}
//========================================================================================================


//========================================================================================================
    public void openCloud(){
        // Opens the cloud panel in the pause canvas with its status text cleared and loading bar
        // hidden.
        pauseGame();
        openPause();

        // Clears leftover status from an earlier visit before the panel is shown.
        uiCloudStatusTXT.text = string.Empty;
        uiCloudLoadingBar.gameObject.SetActive(false);

        uiPausePanel.SetActive(false);
        uiOptionsPanel.SetActive(false);
        uiCloudPanel.SetActive(true);
    }

    /// <summary>
    /// Returns to the main pause panel; openPause hides the cloud panel again.
    /// </summary>
    public void closeCloud(){
        openPause();
    }
//========================================================================================================

    private void closeAllCanvases(){
        // Hides each overlay canvas and every sub-panel, leaving the HUD canvas and fade canvas as
        // they were.
        uiPauseCanvas.enabled = false;
        uiPauseCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiUnlockCanvas.enabled = false;
        uiUnlockCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiUnpauseCanvas.enabled = false;
        uiUnpauseCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiGameOverCanvas.enabled = false;
        uiGameOverCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiTutorialCanvas.enabled = false;
        uiTutorialCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiGiftCanvas.enabled = false;
        uiGiftCanvas.GetComponent<CanvasGroup>().alpha = 0;

        uiChallengeCanvas.enabled = false;
        uiChallengeCanvas.GetComponent<CanvasGroup>().alpha = 0;


        // Panels are reset too so the next opener starts from a known state instead of whatever
        // sub-panel was last visible.
        uiPausePanel.SetActive(false);
        uiOptionsPanel.SetActive(false);
        uiCloudPanel.SetActive(false);
        uiUnlockPanel.SetActive(false);
        uiUnlockSheepPanel.SetActive(false);
        uiUnlockHatsPanel.SetActive(false);
        uiUnlockWorldsPanel.SetActive(false);
        uiUnlockWheelsPanel.SetActive(false);
        uiUnlockToobsPanel.SetActive(false);
        uiUnlockUmbrellasPanel.SetActive(false);
        uiTutorialPanel1.SetActive(false);
        uiTutorialPanel2.SetActive(false);
        uiTutorialPanel3.SetActive(false);
        uiTutorialPanel4.SetActive(false);
        uiTutorialPanel5.SetActive(false);
        uiGiftHighScorePanel.SetActive(false);
        uiChallengePanel.SetActive(false);

        // Also hides the gem balance shown on unlock sub-panels.
        hideUnlockGemsAvailable();
    }

    /// <summary>
    /// Swaps the unlock hub for one category panel and shows the gem balance; an unrecognised name
    /// leaves every category hidden but still hides the hub.
    /// </summary>
    public void openUnlockPanel(string thePanel){
        closeUnlockPanels();
        uiUnlockPanel.SetActive(false);

        // Each name is tested separately, and only one can match for a given string.
        if( thePanel == "sheep"){
            uiUnlockSheepPanel.SetActive(true);
        }

        if( thePanel == "hats"){
            uiUnlockHatsPanel.SetActive(true);
        }

        if( thePanel == "wheels"){
            uiUnlockWheelsPanel.SetActive(true);
        }

        if( thePanel == "toobs"){
            uiUnlockToobsPanel.SetActive(true);
        }

        if( thePanel == "umbrellas"){
            uiUnlockUmbrellasPanel.SetActive(true);
        }

        if( thePanel == "worlds"){
            uiUnlockWorldsPanel.SetActive(true);
        }

        // Refreshes the balance text each time a category opens so it reflects purchases made
        // since.
        showUnlockGemsAvailable();
    }

    /// <summary>
    /// Returns from a category to the unlock hub and hides the gem balance.
    /// </summary>
    public void closeUnlockPanels(){
        uiUnlockSheepPanel.SetActive(false);
        uiUnlockHatsPanel.SetActive(false);
        uiUnlockWorldsPanel.SetActive(false);
        uiUnlockWheelsPanel.SetActive(false);
        uiUnlockToobsPanel.SetActive(false);
        uiUnlockUmbrellasPanel.SetActive(false);

        uiUnlockPanel.SetActive(true);

        hideUnlockGemsAvailable();
    }

//========================================================================================================
    void initPrefs(){
        // Writes defaults only for missing keys, so existing saves are never overwritten; a new
        // player starts with 200 gems.
        if( !PlayerPrefs.HasKey("gem_count") ){
            PlayerPrefs.SetInt("gem_count", 200);
        }

        if( !PlayerPrefs.HasKey("highest_apples_in_single_game") ){
            PlayerPrefs.SetInt("highest_apples_in_single_game", 0);
        }
        if( !PlayerPrefs.HasKey("highest_gems_in_single_game") ){
            PlayerPrefs.SetInt("highest_gems_in_single_game", 0);
        }
        if( !PlayerPrefs.HasKey("high_score") ){
            PlayerPrefs.SetInt("high_score", 0);
        }
        if( !PlayerPrefs.HasKey("options_sound") ){
            PlayerPrefs.SetInt("options_sound", 1);
        }
        if( !PlayerPrefs.HasKey("options_swipe_sense") ){
            // Default swipe threshold; it ends up in SC.minSwipeDist through
            // loadSwipeSensitivityPrefs.
            PlayerPrefs.SetFloat("options_swipe_sense", 25 );
        }
        if( !PlayerPrefs.HasKey("options_tutorial") ){
            PlayerPrefs.SetInt("options_tutorial", 1);
        }

        if( !PlayerPrefs.HasKey("sheep_color") ){
            PlayerPrefs.SetString("sheep_color", "white");
        }
        if( !PlayerPrefs.HasKey("sheep_unlocked_white") ){
            PlayerPrefs.SetInt("sheep_unlocked_white", 1);
        }



        if( !PlayerPrefs.HasKey("selected_hat") ){
             PlayerPrefs.SetString("selected_hat", "flatty");
        }
        if( !PlayerPrefs.HasKey("hat_unlocked_flatty") ){
            PlayerPrefs.SetInt("hat_unlocked_flatty", 1);
        }

        if( !PlayerPrefs.HasKey("world_unlocked_summer") ){
            PlayerPrefs.SetInt("world_unlocked_summer", 1);
        }
        if( !PlayerPrefs.HasKey("world_summer_selected") ){
            PlayerPrefs.SetInt("world_summer_selected", 1);
        }
        if( !PlayerPrefs.HasKey("world_unlocked_fall") ){
            PlayerPrefs.SetInt("world_unlocked_fall", 1);
        }
        if( !PlayerPrefs.HasKey("world_fall_selected") ){
            PlayerPrefs.SetInt("world_fall_selected", 1);
        }

        if( !PlayerPrefs.HasKey("selected_wheels") ){
             PlayerPrefs.SetString("selected_wheels", "yellow");
        }
        if( !PlayerPrefs.HasKey("wheels_unlocked_yellow") ){
            PlayerPrefs.SetInt("wheels_unlocked_yellow", 1);
        }

        if( !PlayerPrefs.HasKey("selected_toob") ){
             PlayerPrefs.SetString("selected_toob", "orange");
        }
        if( !PlayerPrefs.HasKey("toob_unlocked_orange") ){
            PlayerPrefs.SetInt("toob_unlocked_orange", 1);
        }

        if( !PlayerPrefs.HasKey("selected_umbrella") ){
             PlayerPrefs.SetString("selected_umbrella", "green");
        }
        if( !PlayerPrefs.HasKey("umbrella_unlocked_green") ){
            PlayerPrefs.SetInt("umbrella_unlocked_green", 1);
        }


        // Saving once after all defaults means every GetInt and GetString below finds a stored
        // value.
        PlayerPrefs.Save();


        // Each saved value is read back and pushed into its UI control or game object through the
        // matching load method.
        int highScoreTemp = PlayerPrefs.GetInt("high_score");
        loadHighScorePrefs(highScoreTemp);


        soundStatus = PlayerPrefs.GetInt("options_sound");
            loadSoundPrefs(soundStatus);

        tutorialStatus = PlayerPrefs.GetInt("options_tutorial");
            loadTutorialPrefs(tutorialStatus);

        float optSwipeSense = PlayerPrefs.GetFloat("options_swipe_sense");
            loadSwipeSensitivityPrefs(optSwipeSense);


        string sheepColor = PlayerPrefs.GetString("sheep_color");
            loadSheepMat(sheepColor);

        string sheepHat = PlayerPrefs.GetString("selected_hat");
            loadSheepHat(sheepHat);

        string sheepWheels = PlayerPrefs.GetString("selected_wheels");
            loadSheepWheels(sheepWheels);

        string sheepToob = PlayerPrefs.GetString("selected_toob");
            loadSheepToob(sheepToob);

        string sheepUmbrella = PlayerPrefs.GetString("selected_umbrella");
            loadSheepUmbrella(sheepUmbrella);


        // Adding 0 just refreshes the apple text with the current score.
        addAppleScore(0);
        // Adds the saved balance to gemScore rather than assigning it, so the result is the saved
        // count plus the field's starting value.
        addGemScore(PlayerPrefs.GetInt("gem_count", 0));

        // Enables the cosmetic, world and colouring scripts only after every default key has been
        // saved.
        enableKeyScripts();
    }

    /// <summary>
    /// Stores the loaded best score, shows or hides the progress bar, and clears the reached flag
    /// for a new run.
    /// </summary>
    public void loadHighScorePrefs(int savedHighScore){
        highScore = savedHighScore;
        handleHighScoreBarStatus();
        highScoreReached = false;
    }

    /// <summary>
    /// Only 1 turns the toggle on; any other stored value turns it off.
    /// </summary>
    public void loadTutorialPrefs(int tutorialStatus){
        if( tutorialStatus == 1 ){
            tutorialToggle.isOn = true;
        }else{
            tutorialToggle.isOn = false;
        }
    }

    /// <summary>
    /// Only 0 turns sound off; any other stored value counts as on.
    /// </summary>
    public void loadSoundPrefs(int soundStatus){
        if( soundStatus == 0){
            soundToggle.isOn = false;
        }else{
            soundToggle.isOn = true;
        }
    }

    /// <summary>
    /// Keeps the slider and the sheep controller's swipe threshold at the same value.
    /// </summary>
    public void loadSwipeSensitivityPrefs(float swipeSense){
        swipeSensitivitySlider.value=swipeSense;
        SC.minSwipeDist = swipeSense;
    }

    /// <summary>
    /// Applies a sheep material by name, ticks the matching check mark, and saves the choice;
    /// "random" picks uniformly among materials whose "sheep_unlocked_" key equals 1.
    /// </summary>
    public void loadSheepMat(string sheepColor){
        // The random branch needs at least one unlocked material, e.g. "white", which initPrefs
        // always marks unlocked.
        if( sheepColor == "random"){
            List<Material> sheepMatsUnlocked = new List<Material>();
            for (int i=0;i<sheepMats.Length;i++){
                if( PlayerPrefs.HasKey("sheep_unlocked_"+sheepMats[i].name) ){
                    if( PlayerPrefs.GetInt("sheep_unlocked_"+sheepMats[i].name) == 1 ){
                        sheepMatsUnlocked.Add(sheepMats[i]);
                    }
                }
            }
            // Integer Random.Range with Count 3 returns 0, 1 or 2, one of the unlocked materials.
            sheep.GetComponent<Renderer>().material = sheepMatsUnlocked[ UnityEngine.Random.Range(0, sheepMatsUnlocked.Count) ];
        }else{
            //for loop through sheepMats
            for (int i=0;i<sheepMats.Length;i++){
                // Matches on Material.name; if no material has that name the sheep keeps its
                // current material.
                if( sheepMats[i].name == sheepColor){
                    sheep.GetComponent<Renderer>().material = sheepMats[i];
                }
            }
        }

        // Exactly the object named colour + "Check" is shown, e.g. "whiteCheck"; with "random"
        // only a "randomCheck" object would match.
        for (int i=0;i<sheepChecks.Length;i++){
            if( sheepChecks[i].gameObject.name == sheepColor+"Check"){
                sheepChecks[i].gameObject.SetActive(true);
            }else{
                sheepChecks[i].gameObject.SetActive(false);
            }
        }


        // The literal choice is stored, so "random" is saved as "random" and re-rolled on each
        // launch.
        PlayerPrefs.SetString("sheep_color", sheepColor);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Passes the hat name to the sheep controller, ticks the "Check" object with that name prefix,
    /// and saves it.
    /// </summary>
    public void loadSheepHat(string theHat){
        SC.activateHat(theHat);

        // Same check-mark rule as loadSheepMat: one match on, every other off.
        for (int i=0;i<sheepHatChecks.Length;i++){
            if( sheepHatChecks[i].gameObject.name == theHat+"Check"){
                sheepHatChecks[i].gameObject.SetActive(true);
            }else{
                sheepHatChecks[i].gameObject.SetActive(false);
            }
        }


        PlayerPrefs.SetString("selected_hat", theHat);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Recolours the wheelbarrow through its component, updates check marks and saves the choice.
    /// </summary>
    public void loadSheepWheels(string theWheels){
        wheelbarrow.GetComponent<wheelbarrow>().colorWheelbarrow(theWheels);

        for (int i=0;i<sheepWheelChecks.Length;i++){
            if( sheepWheelChecks[i].gameObject.name == theWheels+"Check"){
                sheepWheelChecks[i].gameObject.SetActive(true);
            }else{
                sheepWheelChecks[i].gameObject.SetActive(false);
            }
        }


        PlayerPrefs.SetString("selected_wheels", theWheels);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Recolours the inner tube, updates check marks and saves the choice.
    /// </summary>
    public void loadSheepToob(string theToob){
        innertube.GetComponent<innertube>().colorInnertube(theToob);

        for (int i=0;i<sheepToobChecks.Length;i++){
            if( sheepToobChecks[i].gameObject.name == theToob+"Check"){
                sheepToobChecks[i].gameObject.SetActive(true);
            }else{
                sheepToobChecks[i].gameObject.SetActive(false);
            }
        }


        PlayerPrefs.SetString("selected_toob", theToob);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Recolours the umbrella, updates check marks and saves the choice.
    /// </summary>
    public void loadSheepUmbrella(string theUmbrella){
        umbrella.GetComponent<umbrella>().colorUmbrella(theUmbrella);

        for (int i=0;i<sheepUmbrellaChecks.Length;i++){
            if( sheepUmbrellaChecks[i].gameObject.name == theUmbrella+"Check"){
                sheepUmbrellaChecks[i].gameObject.SetActive(true);
            }else{
                sheepUmbrellaChecks[i].gameObject.SetActive(false);
            }
        }


        PlayerPrefs.SetString("selected_umbrella", theUmbrella);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Turns on every cosmetic and world component found in the scene, then the curved-world object
    /// and the colouring manager.
    /// </summary>
    void enableKeyScripts(){
        classSheep[] sheepClasses = FindObjectsOfType(typeof(classSheep)) as classSheep[];
        foreach (classSheep s in sheepClasses){
            s.enabled = true;
        }
    //hats
        classHat[] hatClasses = FindObjectsOfType(typeof(classHat)) as classHat[];
        foreach (classHat s in hatClasses){
            s.enabled = true;
        }
    //worlds
        classWorld[] worldClasses = FindObjectsOfType(typeof(classWorld)) as classWorld[];
        foreach (classWorld s in worldClasses){
            s.enabled = true;
        }
    //wheels
        classWheels[] wheelsClasses = FindObjectsOfType(typeof(classWheels)) as classWheels[];
        foreach (classWheels s in wheelsClasses){
            s.enabled = true;
        }
    //toob
        classToob[] toobClasses = FindObjectsOfType(typeof(classToob)) as classToob[];
        foreach (classToob s in toobClasses){
            s.enabled = true;
        }
    //umbrella
        classUmbrella[] umbrellaClasses = FindObjectsOfType(typeof(classUmbrella)) as classUmbrella[];
        foreach (classUmbrella s in umbrellaClasses){
            s.enabled = true;
        }


    //------------------------------------------------------------------------
        curvedWorldGO.SetActive(true);

        // The colouring manager is reached through its static CM instance, not the challenge
        // manager field.
        coloringManager.CM.enabled = true;
    }

    /// <summary>
    /// Only records the toggle state; it is saved and applied when closeOptions runs.
    /// </summary>
    public void optionsToggleSound(){
        if( soundToggle.isOn ){
            soundStatus = 1;
        }else{
            soundStatus = 0;
        }
    }

    /// <summary>
    /// Stored in the field and saved by closeOptions; tutorial_close also writes it directly.
    /// </summary>
    public void optionsToggleTutorial(){
        if( tutorialToggle.isOn ){
            tutorialStatus = 1;
        }else{
            tutorialStatus = 0;
        }
    }
//========================================================================================================

//TUTORIAL FUNCTIONS
//========================================================================================================
    private void tutorialLaunchCheck(){
        // Shows the first of the five tutorial panels and marks the tutorial as in progress.
        if( tutorialStatus == 1 ){
            tutorialInProgress = true;
            uiTutorialCanvas.enabled = true;
            uiTutorialCanvas.GetComponent<CanvasGroup>().alpha = 1;
            uiTutorialPanel1.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all five panels, then shows the one numbered 1 to 5; any other number leaves all
    /// hidden.
    /// </summary>
    public void tutorial_switch_panel(int thePanel){
        uiTutorialPanel1.SetActive(false);
        uiTutorialPanel2.SetActive(false);
        uiTutorialPanel3.SetActive(false);
        uiTutorialPanel4.SetActive(false);
        uiTutorialPanel5.SetActive(false);

        // Panels are numbered from 1, matching uiTutorialPanel1 through uiTutorialPanel5.
        switch (thePanel){
            case 1:
                uiTutorialPanel1.SetActive(true);
                break;
            case 2:
                uiTutorialPanel2.SetActive(true);
                break;
            case 3:
                uiTutorialPanel3.SetActive(true);
                break;
            case 4:
                uiTutorialPanel4.SetActive(true);
                break;
            case 5:
                uiTutorialPanel5.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides the tutorial, unticks its option and records that it should not open on the next
    /// launch.
    /// </summary>
    public void tutorial_close(){
        uiTutorialCanvas.enabled = false;
        uiTutorialCanvas.GetComponent<CanvasGroup>().alpha = 0;

        tutorialStatus = 0;
        tutorialToggle.isOn = false;

        // Saved straight away rather than waiting for closeOptions, so the tutorial stays off even
        // if options are never opened.
        PlayerPrefs.SetInt("options_tutorial", 0); PlayerPrefs.Save();
        tutorialInProgress = false;
        suppressStart = true;
    }
//========================================================================================================

    void OnApplicationPause(bool pauseState) {
        // Called when the app goes to the background; the gem balance is saved so it survives the
        // OS killing the process.
        if( pauseState == true) {
            PlayerPrefs.SetInt("gem_count", gemScore); PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Saves gems, signs out of the Play Games session if one is active, then quits.
    /// </summary>
    public void quitGame(){
        PlayerPrefs.SetInt("gem_count", gemScore); PlayerPrefs.Save();

        // Signing out is skipped for unauthenticated users, so the cast to PlayGamesPlatform only
        // happens when a user is signed in.
        if (Social.localUser.authenticated) {
            ((PlayGamesPlatform) Social.Active).SignOut();
        }

        Application.Quit();
    }


    /// <summary>
    /// Copies appleScore into its HUD text.
    /// </summary>
    public void updateAppleScore(){
        appleScoreText.text = appleScore.ToString();
    }
//========================================================================================================
    public void addAppleScore(int scoreValue){
        // Negative values lower the score; passing 0 only refreshes the text.
        this.appleScore += scoreValue;
        updateAppleScore();
    }

    public void updateGemScore(){
        gemScoreText.text = gemScore.ToString();
    }
//========================================================================================================
    public void addGemScore(int scoreValue){
        // Used for pickups, bonuses and ad rewards alike; it changes only the field and HUD, and
        // callers save "gem_count" themselves.
        this.gemScore += scoreValue;
        updateGemScore();
    }

    /// <summary>
    /// Shows the balance as it stands at the moment of the call.
    /// </summary>
    public void showUnlockGemsAvailable(){
        uiUnlockGemsAvailable.SetActive(true);
        uiUnlockGemCountTXT.text = gemScore.ToString();
    }

    public void hideUnlockGemsAvailable(){
        uiUnlockGemsAvailable.SetActive(false);
    }
//==========================//
//      GAME OVER           //
//==========================//

    public void openGameOver(){
        // Fills the game-over screen, decides between the ad button and a tip, adds the apple
        // bonus to the balance and saves it, then starts the count-up animation after 0.3 s.
        uiGameOverCanvas.enabled = true;
        uiGameOverCanvas.GetComponent<CanvasGroup>().alpha = 1;

        uiGameOverLeftPanelBonus.SetActive(true);
        uiGameOverLeftPanelReward.SetActive(false);



        uiGameOverAppleCount.text = appleScore.ToString();
        uiGameOverGemCount.text = gemCount.ToString();

        gameOverScore.text = score.ToString();

        // A new best replaces highScore; otherwise it is re-read from disk, so the screen shows
        // the stored best.
        if( score > highScore){
            highScore = score;
        }else{
            highScore = PlayerPrefs.GetInt("high_score");
        }
        gameOverHighScore.text = highScore.ToString();
        if( highScoreReached ){
            gameOverScoreStar.SetActive(true);
            gameOverScoreStarObj.GetComponent<Animator>().SetTrigger("doShine");
        }

        // The ad button needs a ready ad, at least 3 deaths this session and a coin flip: integer
        // Random.Range(1,3) returns 1 or 2.
        if( UnityAdManager.ADS.isAdReady() && sessionDeaths > 2 && UnityEngine.Random.Range(1,3) == 2 ){
            uiGameOverAdButton.SetActive(true);
            uiGameOverAdButtonBlank.SetActive(false);
            sessionDeaths = 0;
        }else{
            uiGameOverAdButton.SetActive(false);
            uiGameOverAdButtonBlank.SetActive(true);

            uiGenGameOverTip();
        }

        // Set before the bonus is added, so the total starts at the pre-bonus balance and
        // launchBonusGems counts it up.
        uiGameOverFinalGemsTXT.text = gemScore.ToString();

        // Integer division drops the remainder: 137 apples give 137/50 = 2 bonus gems.
        bonusGemsWon = appleScore/appleToGemConversion;
        addGemScore(bonusGemsWon);

        PlayerPrefs.SetInt("gem_count", gemScore);
        PlayerPrefs.SetInt("high_score", highScore);
        PlayerPrefs.Save();

        // Invoke is used so the animation starts 0.3 s after the screen appears.
        Invoke("startGameOverGemBonus", 0.3f);
    }

    /// <summary>
    /// Method target for the delayed Invoke in openGameOver.
    /// </summary>
    private void startGameOverGemBonus(){
        StartCoroutine(launchBonusGems());
    }

    /// <summary>
    /// Counts the apple total down to 0 in frame-sized steps while showing gems earned so far, then
    /// stops the loop sound and plays a gem sound if any bonus was earned.
    /// </summary>
    private IEnumerator launchBonusGems(){
        AM.playFXloop("appleCountDown");
        int bonusGemAppleCount = appleScore;
        // Rebuilds the balance before the bonus; openGameOver already added bonusGemsWon to
        // gemScore.
        int gemFinalTick = gemScore - bonusGemsWon;
        int gemBonusTick = 0;
        int gemCountIterate;
        // Step size grows with the total so large scores finish quickly: 137 apples step by 10 and
        // take 14 frames (127, 117, ..., 7, then 0).
        if( bonusGemAppleCount > 2500){
            gemCountIterate = 50;
        }else if( bonusGemAppleCount > 500){
            gemCountIterate = 25;
        }else if( bonusGemAppleCount > 100){
            gemCountIterate = 10;
        }else if( bonusGemAppleCount > 50){
            gemCountIterate = 5;
        }else if( bonusGemAppleCount > 25){
            gemCountIterate = 2;
        }else{
            gemCountIterate = 1;
        }
        // The last step clamps to 0 rather than going negative, e.g. 7 apples left with a step of
        // 10.
        while( bonusGemAppleCount > 0 ){
            if( bonusGemAppleCount > gemCountIterate){
                bonusGemAppleCount -= gemCountIterate;
            }else{
                bonusGemAppleCount = 0;
            }

            if( bonusGemAppleCount <= 0 ){
                uiGameOverAppleCount.text = "0";
            }else{
                uiGameOverAppleCount.text = bonusGemAppleCount.ToString();
            }

            // Gems earned so far are the apples counted off divided by 50; at 37 of 137 counted
            // this is 0, at 137 it is 2.
            gemBonusTick = (appleScore-bonusGemAppleCount)/appleToGemConversion;
            if( gemBonusTick >= 1 ){
                uiGameOverGemCount.text = (gemCount + gemBonusTick).ToString();
                uiGameOverFinalGemsTXT.text = (gemFinalTick + gemBonusTick).ToString();
                uiGameOverBonusStarAC.SetBool("spinning", true);
            }

            yield return null;
        }
        AM.stopFXloop();
        // gemBonusTick holds the value from the final frame, so the sound plays only when at least
        // one bonus gem was earned.
        if( gemBonusTick >= 1 ){
            AM.playSound("gem");
        }

    }

    /// <summary>
    /// Hides the restart button, shows the loading bar, clears this run's apple and gem counts,
    /// then reloads the current level asynchronously.
    /// </summary>
    public void gameRestart(){
        gameRestartButton.gameObject.SetActive(false);
        gameRestartLoadingBar.gameObject.SetActive(true);
        appleScore = 0;
        updateAppleScore();
        gemCount = 0;

        StartCoroutine(reloadLevel());
    }

    /// <summary>
    /// Reloads the active scene and mirrors load progress into the slider each frame until done.
    /// </summary>
    IEnumerator reloadLevel(){
        gameRestartAsync = Application.LoadLevelAsync (Application.loadedLevel);
        while (!gameRestartAsync.isDone){
            gameRestartLoadingBar.value = gameRestartAsync.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Swaps the bonus panel for the reward panel, replaces the ad button with the blank one and a
    /// tip, then grants and saves the reward before animating it.
    /// </summary>
    public void openAdReward(){
        uiGameOverLeftPanelBonus.SetActive(false);
        uiGameOverLeftPanelReward.SetActive(true);
        uiGameOverAdButton.SetActive(false);
        uiGameOverAdButtonBlank.SetActive(true);

        uiGenGameOverTip();

        // Integer Random.Range excludes its upper bound, so the reward is 25 to 50 gems.
        int adGemReward = UnityEngine.Random.Range(25,51);
        addGemScore(adGemReward);

        PlayerPrefs.SetInt("gem_count", gemScore);
        PlayerPrefs.Save();

        StartCoroutine(startAdGemReward(adGemReward));
    }
    /// <summary>
    /// Counts from 0 up to the reward one gem per frame while the total climbs from the pre-reward
    /// balance, e.g. a 30-gem reward on 230 shows 200 to 230 over 31 frames.
    /// </summary>
    private IEnumerator startAdGemReward(int gemAward){
        int gemsAwardTick = 0;
        int gemFinalTick = gemScore - gemAward;

        uiGameOverAdRewardStarAC.SetBool("spinning", true);
        AM.playFXloop("appleCountDown");
        // The comparison includes gemAward, so the final frame shows the full reward and the new
        // balance.
        while( gemsAwardTick <= gemAward ){
            uiGameOverAdRewardGems.text = gemsAwardTick.ToString();
            uiGameOverFinalGemsTXT.text = gemFinalTick.ToString();
            gemsAwardTick++;
            gemFinalTick++;
            yield return null;
        }
        AM.stopFXloop();
        AM.playSound("gem");
    }

//==============================================//


    public enum testSeasonEnum{
        /// <summary>
        /// Values for the inspector's season override; their names are used verbatim as season
        /// strings.
        /// </summary>
        summer,
        fall,
        winter,
        sugar_rush
    }

//========================================================================================================
    public void evaluateGameOver(){
        // Updates each challenge's progress first, then either shows the high-score gift or goes
        // straight to challenge unlocks.
        CM.increment_screaming_eagle();
        CM.increment_apple_happy();
        CM.increment_gem_hunter();
        CM.increment_crate_hound();
        CM.increment_trooper();

        // Both paths reach presentChallengeUnlocks; the gift path gets there through
        // closeHighScoreGift.
        if( highScoreReached ){
            CM.increment_high_score_champ();
            openHighScoreGift();
        }else{
            CM.presentChallengeUnlocks();
        }
    }
//========================================================================================================


//========================================================================================================
    private void handleHighScoreBarStatus(){
        // With no saved best there is nothing to race against, so the bar and star stay hidden.
        if( highScore <= 0 ){
            highScoreBar.gameObject.SetActive(false);
            highScoreStar.SetActive(false);
        }else{
            highScoreBar.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Hides every overlay and the HUD, then shows the gift panel with its own camera and an intro
    /// sound.
    /// </summary>
    public void openHighScoreGift(){
        closeAllCanvases();
        uiCanvas.enabled = false;

        uiCanvas.GetComponent<CanvasGroup>().alpha = 0;
        uiCanvas.GetComponent<CanvasGroup>().interactable = false;

        uiGiftCanvas.enabled = true;
        uiGiftCanvas.GetComponent<CanvasGroup>().alpha = 1;
        uiGiftHighScorePanel.SetActive(true);

        // Turned off again in closeHighScoreGift.
        screenSpaceCam.gameObject.SetActive(true);
        audioManager.AM.playSound("openGiftIntro");
    }

    /// <summary>
    /// Hides the gift camera and continues to the challenge unlocks.
    /// </summary>
    public void closeHighScoreGift(){
        screenSpaceCam.gameObject.SetActive(false);
        CM.presentChallengeUnlocks();
    }

    /// <summary>
    /// Shows the new score, widens the score container if the text has outgrown it, and advances
    /// the high-score bar until the best is reached.
    /// </summary>
    public void updateScore(int scoreTemp){
        this.score = scoreTemp;
        scoreText.text = score.ToString();

        // Containers only grow: if the text is narrower than its parent nothing changes.
        float canvasWidth = scoreParentRect.rect.width;
        float textWidth = scoreRect.rect.width;
        if( textWidth > canvasWidth ){
            scoreParentRect.sizeDelta = new Vector2(textWidth, 00);
            highScoreBarRect.sizeDelta = new Vector2(textWidth, 50);
        }

        // Skipped when no best exists, which also avoids dividing by a zero highScore.
        if( !highScoreReached && highScore > 0 ){
            float highScorePercent = (float)score/(float)highScore;
            highScoreBar.value = highScorePercent;
            // Fires once: e.g. 200 against a best of 200 gives 1.0, so reaching or tying the best
            // counts, hides the bar, turns the score red and plays the star and sound.
            if( !highScoreReached && highScorePercent >= 1){
                highScoreReached = true; //do this only once
                highScoreBar.gameObject.SetActive(false);
                scoreText.color = new Color32(235, 15, 15, 255);
                highScoreStar.SetActive(true);
                highScoreStarObj.GetComponent<Animator>().SetTrigger("doShine");
                audioManager.AM.playSound("newHighScore");
            }
        }
    }
//========================================================================================================

    //generate a game over tip
    private void uiGenGameOverTip(){

        // Rebuilt on each call; the last tip embeds the current apple-to-gem conversion value.
        List<string> uiGameOverTipArr = new List<string>();
        uiGameOverTipArr.Add("George is invincible when in his wheelbarrow!");
        uiGameOverTipArr.Add("Score twice the apples with the 2X Apple pick-up!");
        uiGameOverTipArr.Add("George's favorite sandwich is Ham & Cheese.");
        uiGameOverTipArr.Add("George learned to dance at the Hoedown Festival.");
        uiGameOverTipArr.Add("Scarecrows do not scare George. Usually.");
        uiGameOverTipArr.Add("Use the Cloud Save feature in Options to play on other devices.");
        uiGameOverTipArr.Add("Great treasure awaits in the fragile crates.");
        uiGameOverTipArr.Add("George became an aerial acrobat in the circus.");
        uiGameOverTipArr.Add("Building snowmen is a pastime George cherishes.");
        uiGameOverTipArr.Add("Jump off the dock at just the right moment!");
        uiGameOverTipArr.Add("George will drop from his umbrella if you swipe down.");
        uiGameOverTipArr.Add("George first learned of the Giant Blue Gem in History class.");
        uiGameOverTipArr.Add("On Saturdays, George is a professional cornfield navigator.");
        uiGameOverTipArr.Add("You can turn the tutorial back on in the Options menu.");
        uiGameOverTipArr.Add("George is a two-time blackberry pie eating state champ.");
        uiGameOverTipArr.Add("Set a new high score and George will receive a gift!");
        uiGameOverTipArr.Add("Complete challenges to open special unlock rewards!");
        uiGameOverTipArr.Add("Get a bonus gem for every "+appleToGemConversion+" apples George collects!");
        // Each of the 18 tips is equally likely, and the same tip can repeat on consecutive
        // game-overs.
        uiGameOverTipTXT.text = uiGameOverTipArr[UnityEngine.Random.Range(0, uiGameOverTipArr.Count)];
    }
}
