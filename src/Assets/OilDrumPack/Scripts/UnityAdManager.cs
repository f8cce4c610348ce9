/*
 * Wraps Unity Ads for a single "rewardedVideo" placement. It initializes the service on wake,
 * offers a readiness check and a show call, and sends the playback result either to the UI's
 * reward screen or to a reload of the current scene. The static ADS field holds the most recently
 * woken instance, so other scripts reach the ads through it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;




public class UnityAdManager : MonoBehaviour
{


	public static UnityAdManager ADS;
	[SerializeField] string gameID = "YOUR_UNITY_ADS_GAME_ID";




	void Awake () {
		ADS = this;
		Advertisement.Initialize(gameID, false);
	}

	public bool isAdReady() {
		if (Advertisement.IsReady("rewardedVideo")) {
			return true;
		} else {
			return false;
		}
	}

	public void ShowAd() {
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;

		if (Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo", options);
		}
	}
	



	// Deal with the Results of the Ad
	private void AdCallbackhandler(ShowResult result) {
		// A finished video opens the reward screen. A skipped or failed video reloads the
		// currently loaded scene by index instead of giving the reward.
		switch (result) {
		case ShowResult.Finished:
			UI.uiScript.openAdReward();
			break;
		case ShowResult.Skipped:
			Application.LoadLevel(Application.loadedLevel);
			break;
		case ShowResult.Failed:
			Application.LoadLevel(Application.loadedLevel);
			break;
		}
	}

	IEnumerator WaitForAd() {
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}
}
