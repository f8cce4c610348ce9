/*
 * Plays a random music clip unless sound is off in saved options, then on request loads a scene in
 * the background with a progress bar and fades a canvas in before switching. loadLevelAsync starts
 * the chain. StartLoad holds activation until loading is done. fadeInCanvas then lowers the music,
 * raises the canvas alpha and only then releases activation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class start : MonoBehaviour {

    public AudioClip[] musicClips;

    // buttons
    public Button playButton;

     public Slider loadingBar;

     public Canvas uiFadeInCanvas;

	 private AsyncOperation async = null; 

     private bool doneLoading = false;

     AudioSource musicSource;

	void Awake () {

        // target frame rate moved to all scenes
        Application.targetFrameRate = 60;

        // do music
        musicSource = GetComponent<AudioSource>();
        
    }

	void Start () {

        bool doMusic = true;

        // A missing key counts as sound on, and only a stored 0 mutes the music.
        if (PlayerPrefs.HasKey("options_sound"))
        {
            int optionsSound = PlayerPrefs.GetInt("options_sound");
            if (optionsSound == 0)
            {
                doMusic = false;
            }
        }

        if (doMusic){           
            int randInt = Random.Range(0, musicClips.Length); // 0-length, not length -1
            musicSource.clip = musicClips[randInt];
            musicSource.volume = 0.8f;
            musicSource.Play();
        }

    }

	public void loadLevelAsync(int level)
	{
        playButton.gameObject.SetActive(false);
        loadingBar.gameObject.SetActive(true);

		StartCoroutine(StartLoad(level));

	}

	// load the level in the background
	IEnumerator StartLoad(int level)
	{
		async = SceneManager.LoadSceneAsync( level);

        //Boolean to allow loaded scene to start when ready!
		async.allowSceneActivation = false;

        while (!doneLoading){

            loadingBar.value = async.progress;

            // With activation held, load progress stops at 0.9, so that value marks loading as
            // done.
            if (async.progress >= 0.9f)
            {
                loadingBar.value = 1;
                doneLoading = true;
            }

            yield return null;

        }

        StartCoroutine(fadeInCanvas());
	}

    // cutesy fadeOut effect
    IEnumerator fadeInCanvas()
    {
        CanvasGroup fadeInCanvasGroup = uiFadeInCanvas.GetComponent<CanvasGroup>();
        while(fadeInCanvasGroup.alpha < 1){

            // Volume drops 0.1 per frame rather than per second, so from 0.8 it reaches zero in
            // about eight frames.
            musicSource.volume -= 0.1f;
            fadeInCanvasGroup.alpha += 4 * Time.deltaTime;

            if(fadeInCanvasGroup.alpha >= 0.95f){
                fadeInCanvasGroup.alpha = 1;
            }

            yield return null;
        }

     async.allowSceneActivation = true;

    }
	
}
