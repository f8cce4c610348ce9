/*
 * Central sound player, reached through the static AM field. It expects three AudioSources on the
 * same object, in this order: effects, music, looping effects. Start picks a random music track,
 * starts it paused, and schedules a random ambient clip. initMusic, pauseMusic and unPauseMusic
 * then gate the music and loop sources by the UI's soundStatus, where 0 means muted. playSound
 * maps a name to a clip and volume and plays it as a one-shot, throttling apple sounds. playFXloop
 * swaps the clip on the single loop source.
 */
using UnityEngine;

public class audioManager : MonoBehaviour {

	public static audioManager AM;
	sheepController SC;
	UI UIS;
	
	public AudioClip[] musicClips;
	public AudioClip buttonClick;
	public AudioClip unlocked;
	public AudioClip apple;
	public AudioClip gem;
	public AudioClip crate;
	public AudioClip jump;
	public AudioClip aerialJump;
	public AudioClip pickup;
	public AudioClip dead;
	
	public AudioClip umbrellaStart;

	public AudioClip waterLoop;
	public AudioClip appleCountDown;
	
	public AudioClip splashBig;
	public AudioClip newHighScore;
	public AudioClip openGiftIntro;

	public AudioClip[] farmAnimals;
	
	public AudioClip[] randomAmbient;
	

	AudioSource[] audioSources;
	AudioSource fxSource;
	AudioSource musicSource;
	AudioSource fxLoopSource;

	AudioClip soundTarget;
	/// <summary>
	/// Shared scratch volume, overwritten by each play call before it is used.
	/// </summary>
	float vol = 0.9f;
	float startForward;

	float lastApplePlayed;
	float currentTime;
	
	void Awake () {
		AM = this;
		audioSources = GetComponents<AudioSource>();
		//source 0 is FX
		fxSource = audioSources[0];

		//source 1 is music
		musicSource = audioSources[1];

		//source 2 is FX loops
		fxLoopSource = audioSources[2];
		
		// Because this is seeded with the wake time, an apple sound within 0.05 s of startup is
		// skipped.
		lastApplePlayed = Time.time;
		currentTime = Time.time;

	}

	void Start(){
		// Taken in Start, after every Awake has run, so the UI and sheep controller statics are
		// expected to be set by then.
		SC = sheepController.sheepControllerScript;
		UIS = UI.uiScript;
		
		//start music - paused to allow faster start up by user
		int randomClipSelect = Random.Range(0, musicClips.Length);
		musicSource.clip = musicClips[randomClipSelect];
		musicSource.volume = 0.8f;
		// Calling Play then Pause cues the track at its start without sound. initMusic or
		// unPauseMusic later resumes it.
		musicSource.Play();
		musicSource.Pause();

		// The delay and the repeat interval are each drawn once. The ambient timing is therefore
		// fixed for this object's life, for example first at 14 s and then every 21 s.
		InvokeRepeating("playRandomAmbientSound", Random.Range(10.0f, 25.0f), Random.Range(10.0f, 25.0f));
	}
	
	//called by start menu to prevent audio loading issues
	public void initMusic(){
		if(UIS.soundStatus == 0){
			musicSource.Pause();
		}else{
			musicSource.UnPause();
		}
	}
	
	
	void playRandomAmbientSound(){
		// Ambient sounds are skipped while muted, while paused, or after the sheep dies, but the
		// repeating invoke keeps running.
		if(UIS.soundStatus == 0 || UIS.gamePaused || SC.sheepDead)return;
		vol = Random.Range(0.15f, 0.3f);
		float pitch = Random.Range(0.7f, 1.5f);
		fxSource.PlayOneShot(randomAmbient[Random.Range(0, randomAmbient.Length)], vol);
	}

	public void playSound(string theSound){

		// Default volume for clips whose case sets none, such as pickup and umbrellaStart.
		vol = 0.9f;
		
		if(UIS.soundStatus == 0){
			return;
		}
		
		switch(theSound){
		case "apple":
			soundTarget = apple;
			vol = Random.Range(0.5f, 0.9f);
			break;
		case "buttonClick":
			soundTarget = buttonClick;
			vol = 1.0f;
			break;
		case "unlocked":
			soundTarget = unlocked;
			vol = 1.0f;
			break;
		case "gem":
			soundTarget = gem;
			vol = 1.0f;
			break;
		case "crate":
			soundTarget = crate;
			vol = 1.0f;
			break;
		case "jump":
			soundTarget = jump;
			vol = Random.Range(0.6f, 0.9f);
			break;
		case "aerialJump":
			soundTarget = aerialJump;
			vol = Random.Range(0.3f, 0.4f);
			break;
		case "pickup":
			soundTarget = pickup;
			break;
		case "dead":
			soundTarget = dead;
			vol = 1.0f;
			break;
		case "umbrellaStart":
			soundTarget = umbrellaStart;
			break;
		case "farmAnimals":
			// Integer Random.Range excludes the upper bound, so any index in the array can be
			// picked.
			soundTarget = farmAnimals[Random.Range(0, farmAnimals.Length)];
			vol = Random.Range(0.8f, 1.0f);
			break;
		case "splashBig":
			soundTarget = splashBig;
			vol = 1.0f;
			break;
		case "newHighScore":
			soundTarget = newHighScore;
			vol = 0.5f;
			break;
		case "openGiftIntro":
			soundTarget = openGiftIntro;
			vol = 0.9f;
			break;
		}

		//play many sounds - but ease the number of apples played in.
		if(theSound == "apple"){
			playAppleSound(soundTarget, vol);
		}else{
			//other sounds are played as ONE SHOT
			fxSource.PlayOneShot(soundTarget, vol);
		}

	}
	
	void playAppleSound(AudioClip soundTarget, float vol){
		currentTime = Time.time;
		//allow lots of apple noises, but ease how 'full on' the sound becomes.
		if(currentTime-lastApplePlayed > 0.05f){			
			fxSource.PlayOneShot(soundTarget, vol);
			lastApplePlayed = currentTime;
		}
	}
	
	//called when game is paused
	public void pauseMusic(){
		// Pausing is not gated by soundStatus, so it silences both sources whether or not sound is
		// on.
		musicSource.Pause();
		
		//loop fx
		fxLoopSource.Pause();
	}
	
	//called when game is unpaused - or when level starts
	public void unPauseMusic(){
		if(UIS.soundStatus == 0){
			return;
		}
		musicSource.UnPause();
		
		//loop fx
		fxLoopSource.UnPause();
	}
	

	//fx loops
	public void playFXloop(string theSound){
		vol = 0.9f;
		// startForward is the playback offset in seconds. Only waterLoop skips its first second.
		startForward = 0.0f;
		
		if(UIS.soundStatus == 0){
			return;
		}
		
		switch(theSound){
		case "waterLoop":
			soundTarget = waterLoop;
			startForward = 1.0f;
			vol = 0.4f;
			break;
		case "appleCountDown":
			soundTarget = appleCountDown;
			break;
		}
		
		// The loop source holds one clip, so starting a loop replaces any loop already playing.
		fxLoopSource.clip = soundTarget;
		fxLoopSource.time = startForward;
		fxLoopSource.volume = vol;
		fxLoopSource.Play();
		
	}

	public void stopFXloop(){
		// Stops the loop source outright. A later playFXloop call is needed to hear a loop again.
		fxLoopSource.Stop();
	}

}
