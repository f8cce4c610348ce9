/*
 * Builds the level as a chain of additively loaded scenes laid end to end along the forward axis.
 * Start fills a shuffled queue of scene names and loads three of them. Each later createPlatform
 * call unloads a finished scene and loads the next queued name, refilling the queue when it is
 * empty. Each refill leaves out the recorded active scenes and reshuffles until no banned
 * neighbours remain. It then adds follow-on scenes and puts a start or reward scene in front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//--	platformManager.cs							--//
//--	Oct. 31, 2016								--//
//--	Manages platform spawning.					--//

public class platformManager : MonoBehaviour {
	public static platformManager platformManagerScript;
	UI UIS;

	public bool testing;
	/// <summary>
	/// Scene names the queue is drawn from; genQ shuffles this array in place.
	/// </summary>
	public string[] platforms;
	public string[] TestingPlatforms;
	/// <summary>
	/// Names of recently loaded scenes, which genQ keeps out of the next batch.
	/// </summary>
	private string activePlatform1 = string.Empty;
	private string activePlatform2 = string.Empty;
	private string activePlatform3 = string.Empty;
	public static string startingScene = string.Empty;
	public int totalPlatformsGenerated;
	bool showStart;

	private Vector3 platformCurrentPOS;

	GameObject GO;

	List<string> Q;

	AsyncOperation async;

	//---------------//
	void Awake(){
		platformManagerScript = this;
	}

	//---------------//
	void Start () {		
		UIS = UI.uiScript;

		if (testing) {
			// Swapped before the first genQ, so the testing list feeds every batch.
			platforms = TestingPlatforms;
		}

		platformCurrentPOS = new Vector3 (0, 0, 0);

		showStart = true;

		Q = new List<string>();

		genQ ();
		// Three loads are started at once, and each scene is positioned when its own load
		// completes.
		for (int i = 0; i < 3; i++) {
			createPlatform (null);
		}
	}

	//---------------//
	private void genQ(){
		ShuffleArray (platforms);
		Q.Clear ();

		for (int i = 0; i < platforms.Length; i++) {
			bool toBeAdded = true;
			if (activePlatform1 != string.Empty && activePlatform1 == platforms [i]) {
				toBeAdded = false;
			}
			if (activePlatform2 != string.Empty && activePlatform2 == platforms [i]) {
				toBeAdded = false;
			}
			if (activePlatform3 != string.Empty && activePlatform3 == platforms [i]) {
				toBeAdded = false;
			}

			if (toBeAdded == true) {
				Q.Add (platforms [i]);
			}
		}

		// A shuffle with a banned order is thrown away and the whole batch is rebuilt.
		if (hasConflicts()) {
			genQ ();
			return;
		}

		// Follow-on scenes are added after the conflict check, so the check sees only the base
		// names.
		addSpecialPlatforms ();

		// A batch built before the first load finishes leads with start_1; one built after leads
		// with reward_1.
		if (showStart) {
			Q.Insert (0, "start_1");
		} else {
			Q.Insert (0, "reward_1");
		}

	}

	//---------------//
	private bool hasConflicts(){
		// The first base scene, which ends up right after the start or reward scene, may not be
		// any of these four.
		if (Q [0] == "water_1" || Q [0] == "barrels_1" || Q [0] == "cliff_left_1" || Q [0] == "cliff_right_1") {
			return true;
		}

		// Each remaining check bans one scene directly followed by another, e.g. water_1 then
		// cliff_left_1, or barn_1 and barn_2 in either order.
		for (int i = 0; i < Q.Count; i++) {
			string currentPlatform = Q [i];
			if (currentPlatform == "sky_1" && i < Q.Count-1) {
				if (Q [i + 1] == "water_1" || Q [i + 1] == "cliff_right_1" || Q [i + 1] == "cliff_left_1") {
					return true;
				}	
			}
			if (currentPlatform == "water_1" && i < Q.Count-1) {
				if (Q [i + 1] == "cliff_right_1" || Q [i + 1] == "cliff_left_1") {
					return true;
				}	
			}
			if (currentPlatform == "cliff_right_1" && i < Q.Count-1) {
				if (Q [i + 1] == "water_1" || Q [i + 1] == "cliff_left_1") {
					return true;
				}	
			}
			if (currentPlatform == "cliff_left_1" && i < Q.Count-1) {
				if (Q [i + 1] == "water_1" || Q [i + 1] == "cliff_right_1") {
					return true;
				}	
			}

			//BARN 1 BARN 2 CONFLICT
			if (currentPlatform == "barn_1" && i < Q.Count-1 && Q[i+1] == "barn_2") {
				return true;
			}

			if (currentPlatform == "barn_2" && i < Q.Count-1 && Q[i+1] == "barn_1") {
				return true;
			}

			//BRIDGE 1 BRIDGE 2 CONFLICT
			if (currentPlatform == "bridge_1" && i < Q.Count-1 && Q[i+1] == "bridge_2") {
				return true;
			}

			if (currentPlatform == "bridge_2" && i < Q.Count-1 && Q[i+1] == "bridge_1") {
				return true;
			}
		}

		return false;
	}

	//---------------//
	private void addSpecialPlatforms(){
		// The loop next visits the inserted names, which add nothing further. Example: [sky_1,
		// water_1] becomes [sky_1, sky_2, water_1, river_start_1, river_end_1].
		for (int i = 0; i < Q.Count; i++) {
			string tmpString = Q [i];
			if (tmpString == "sky_1") {
				Q.Insert (i + 1, "sky_2");
			}
			if (tmpString == "water_1") {
				Q.Insert (i + 1, "river_start_1");
				Q.Insert (i + 2, "river_end_1");
			}
		}
	}

	//---------------//
	private void ShuffleArray<T>(T[] arr){
		// Fisher–Yates shuffle: Random.Range with ints excludes its upper bound, so r runs from 0
		// to i.
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = Random.Range (0, i + 1);
			T tmp = arr [i];
			arr [i] = arr [r];
			arr [r] = tmp;
		}
	}

	//---------------//
	public void createPlatform(GameObject oldPlatform){
		// Scenes are unloaded by the object's name, so a platform root must be named like its
		// scene.
		if (oldPlatform) {
			SceneManager.UnloadScene (oldPlatform.name);
		}

		if (Q.Count == 0) {
			genQ();
		}

		StartCoroutine (loadLevel (Q[0]));
		Q.RemoveAt (0);

	}

	//---------------//
	private IEnumerator loadLevel(string level){
		async = SceneManager.LoadSceneAsync (level, LoadSceneMode.Additive);

		while (!async.isDone) {
			yield return null;
		}

		// Looks the scene up by its name, so the scene needs an active object with exactly that
		// name.
		GameObject GO = GameObject.Find (level);
		GO.transform.position = platformCurrentPOS;
		GO.transform.rotation = Quaternion.identity;

		GO.GetComponent<platformParent> ().platform.SetActive (true);

		//SET ACTIVE PLATFORM
		if (activePlatform1 == null) {
			activePlatform1 = GO.name;
		} else if (activePlatform2 == null) {
			activePlatform2 = GO.name;	
		} else if (activePlatform3 == null) {
			activePlatform3 = GO.name;
		} else {
			activePlatform1 = activePlatform2;
			activePlatform2 = activePlatform3;
			activePlatform3 = GO.name;
		}

		// The first scene moves the next spot 18 units forward and every later one 36, so
		// positions go 0, 18, 54, 90.
		if (showStart) {
			platformCurrentPOS += (Vector3.forward * 18);
			showStart = false;
		} else {
			platformCurrentPOS += (Vector3.forward * 36);
		}

		// Only the first completed load starts the UI fade.
		if (totalPlatformsGenerated == 0) {
			UIS.StartCoroutine ("fadeOutCanvas");
		}

		totalPlatformsGenerated++;
	}
}
