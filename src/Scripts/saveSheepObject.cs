/*
 * Serializable snapshot of the player's progress, built from the UI's current gem score and from
 * PlayerPrefs for everything else. Unlock flags are 1 or 0. Each group's default item is always 1,
 * and any other item is 1 when its PlayerPrefs key exists, whatever value that key holds.
 * Counters, options and selections are copied as stored.
 */
using UnityEngine;

//--	saveSheepObject.cs							--//
//--	Nov. 10, 2016								--//
//--	Manages all of the player's customize items.--//

[System.Serializable]
public class saveSheepObject {
	/// <summary>
	/// Taken from UI.uiScript.gemScore rather than PlayerPrefs, so the UI must exist when this
	/// object is built.
	/// </summary>
	public int gem_count;
	/// <summary>
	/// Best score across games, copied from the high_score key.
	/// </summary>
	public int high_score;
	/// <summary>
	/// Option values copied as stored; a missing key reads as 0.
	/// </summary>
	public int options_sound;
	public int options_tutorial;
	public float options_swipe_sense;
	/// <summary>
	/// Names of the chosen sheep colour and items, copied as stored strings.
	/// </summary>
	public string sheep_color;
	public string selected_hat;
	public string selected_wheels;
	public string selected_toob;
	public string selected_umbrella;

	/// <summary>
	/// Single-game bests, read from keys of the same names.
	/// </summary>
	public int highest_apples_in_single_game;
	public int highest_gems_in_single_game;

	/// <summary>
	/// 1 when the sheep is unlocked. White is always 1; every other sheep depends only on whether
	/// its key exists.
	/// </summary>
	public int sheep_unlocked_white;
	public int sheep_unlocked_black;
	public int sheep_unlocked_slydog;
	public int sheep_unlocked_varsity;
	public int sheep_unlocked_superg;
	public int sheep_unlocked_spotty;
	public int sheep_unlocked_digi;
	public int sheep_unlocked_decoy;
	public int sheep_unlocked_spidey;
	public int sheep_unlocked_panthera;
	public int sheep_unlocked_midnight;
	public int sheep_unlocked_thebat;
	public int sheep_unlocked_weaver;
	public int sheep_unlocked_grey;
	public int sheep_unlocked_lofty;
	public int sheep_unlocked_random;

	/// <summary>
	/// Flatty is always 1; the rest are 1 only when their key exists.
	/// </summary>
	public int hat_unlocked_flatty;
	public int hat_unlocked_tallboy;
	public int hat_unlocked_berserker;
	public int hat_unlocked_beanie;
	public int hat_unlocked_emperor;
	public int hat_unlocked_bubba;
	public int hat_unlocked_drifter;
	public int hat_unlocked_carrera;
	public int hat_unlocked_bonanza;
	public int hat_unlocked_spartan;
	public int hat_unlocked_cattleman;
	public int hat_unlocked_trucker;
	public int hat_unlocked_hugger;
	public int hat_unlocked_random;

	/// <summary>
	/// Summer and fall are always unlocked, while winter and sugar rush depend on their keys. The
	/// selected fields hold the stored ints.
	/// </summary>
	public int world_unlocked_summer;
	public int world_unlocked_fall;
	public int world_unlocked_winter;
	public int world_unlocked_sugar_rush;
	public int world_summer_selected;
	public int world_fall_selected;
	public int world_winter_selected;
	public int world_sugar_rush_selected;

	/// <summary>
	/// Yellow wheels, orange toob and green umbrella are the always-unlocked items of their groups.
	/// </summary>
	public int wheels_unlocked_yellow;
	public int wheels_unlocked_purple;
	public int wheels_unlocked_red;
	public int wheels_unlocked_blue;
	public int wheels_unlocked_green;
	public int wheels_unlocked_grey;
	public int wheels_unlocked_random;

	public int toob_unlocked_orange;
	public int toob_unlocked_blue;
	public int toob_unlocked_pink;
	public int toob_unlocked_green;
	public int toob_unlocked_yellow;
	public int toob_unlocked_red;
	public int toob_unlocked_random;

	public int umbrella_unlocked_green;
	public int umbrella_unlocked_pink;
	public int umbrella_unlocked_blue;
	public int umbrella_unlocked_yellow;
	public int umbrella_unlocked_orange;
	public int umbrella_unlocked_red;
	public int umbrella_unlocked_random;

	/// <summary>
	/// Progress counters for five challenges, copied as stored ints.
	/// </summary>
	public int ch_screaming_eagle_progress;
	public int ch_high_score_champ_progress;
	public int ch_crate_hound_progress;
	public int ch_trooper_progress;
	public int ch_blue_giant_progress;

	/// <summary>
	/// Every field is filled on construction, so a new instance reflects PlayerPrefs and the UI at
	/// that moment.
	/// </summary>
	public saveSheepObject(){
		
		//PLAYER TRACKING
		gem_count = UI.uiScript.gemScore;

		// GetInt gives 0 for a missing key, so a player with nothing saved gets zero bests.
		highest_apples_in_single_game = PlayerPrefs.GetInt ("highest_apples_in_single_game");
		highest_gems_in_single_game = PlayerPrefs.GetInt ("highest_gems_in_single_game");
		high_score = PlayerPrefs.GetInt("high_score");

		options_sound = PlayerPrefs.GetInt("options_sound");
		options_tutorial = PlayerPrefs.GetInt("options_tutorial");
		// GetFloat likewise gives 0 when the swipe sense was never saved.
		options_swipe_sense = PlayerPrefs.GetFloat("options_swipe_sense");

		sheep_color = PlayerPrefs.GetString("sheep_color");
		selected_hat = PlayerPrefs.GetString("selected_hat");
		selected_wheels = PlayerPrefs.GetString("selected_wheels");
		selected_toob = PlayerPrefs.GetString("selected_toob");
		selected_umbrella = PlayerPrefs.GetString("selected_umbrella");

		//TO BE SAVED SHEEP
		sheep_unlocked_white = 1;
		// HasKey only tests presence, so a key stored with 0 still unlocks the item.
		if (PlayerPrefs.HasKey("sheep_unlocked_black")) {
			sheep_unlocked_black = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_slydog")) {
			sheep_unlocked_slydog = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_varsity")) {
			sheep_unlocked_varsity = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_superg")) {
			sheep_unlocked_superg = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_spotty")) {
			sheep_unlocked_spotty = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_digi")) {
			sheep_unlocked_digi = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_decoy")) {
			sheep_unlocked_decoy = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_spidey")) {
			sheep_unlocked_spidey = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_panthera")) {
			sheep_unlocked_panthera = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_midnight")) {
			sheep_unlocked_midnight = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_thebat")) {
			sheep_unlocked_thebat = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_weaver")) {
			sheep_unlocked_weaver = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_grey")) {
			sheep_unlocked_grey = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_lofty")) {
			sheep_unlocked_lofty = 1;
		}
		if (PlayerPrefs.HasKey("sheep_unlocked_random")) {
			sheep_unlocked_random = 1;
		}

		//SAVE HATS
		hat_unlocked_flatty = 1;
		// Same presence test as the sheep: a hat counts as unlocked once its key has been written
		// with any value.
		if (PlayerPrefs.HasKey("hat_unlocked_tallboy")) {
			hat_unlocked_tallboy = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_berserker")) {
			hat_unlocked_berserker = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_beanie")) {
			hat_unlocked_beanie = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_emperor")) {
			hat_unlocked_emperor = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_bubba")) {
			hat_unlocked_bubba = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_drifter")) {
			hat_unlocked_drifter = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_carrera")) {
			hat_unlocked_carrera = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_bonanza")) {
			hat_unlocked_bonanza = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_spartan")) {
			hat_unlocked_spartan = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_cattleman")) {
			hat_unlocked_cattleman = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_trucker")) {
			hat_unlocked_trucker = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_hugger")) {
			hat_unlocked_hugger = 1;
		}
		if (PlayerPrefs.HasKey("hat_unlocked_random")) {
			hat_unlocked_random = 1;
		}

		//SAVE WORLDS
		world_unlocked_summer = 1;
		// Summer and fall selections are read every time, since both worlds count as unlocked.
		world_summer_selected = PlayerPrefs.GetInt ("world_summer_selected");
		world_unlocked_fall = 1;
		world_fall_selected = PlayerPrefs.GetInt ("world_fall_selected");

		// A locked world's selected field is left at its default 0 without reading its key.
		if (PlayerPrefs.HasKey("world_unlocked_winter")) {
			world_unlocked_winter = 1;
			world_winter_selected = PlayerPrefs.GetInt ("world_winter_selected");
		}
		if (PlayerPrefs.HasKey("world_unlocked_sugar_rush")) {
			world_unlocked_sugar_rush = 1;
			world_sugar_rush_selected = PlayerPrefs.GetInt ("world_sugar_rush_selected");
		}

		//SAVE WHEELS
		wheels_unlocked_yellow = 1;

		// Wheels follow the presence rule, and only yellow is set without a check.
		if (PlayerPrefs.HasKey("wheels_unlocked_purple")) {
			wheels_unlocked_purple = 1;
		}
		if (PlayerPrefs.HasKey("wheels_unlocked_red")) {
			wheels_unlocked_red = 1;
		}
		if (PlayerPrefs.HasKey("wheels_unlocked_blue")) {
			wheels_unlocked_blue = 1;
		}
		if (PlayerPrefs.HasKey("wheels_unlocked_green")) {
			wheels_unlocked_green = 1;
		}
		if (PlayerPrefs.HasKey("wheels_unlocked_grey")) {
			wheels_unlocked_grey = 1;
		}
		if (PlayerPrefs.HasKey("wheels_unlocked_random")) {
			wheels_unlocked_random = 1;
		}

		//SAVE TOOB
		toob_unlocked_orange = 1;

		// Toobs follow the same rule, with orange set without a check.
		if (PlayerPrefs.HasKey("toob_unlocked_blue")) {
			toob_unlocked_blue = 1;
		}
		if (PlayerPrefs.HasKey("toob_unlocked_pink")) {
			toob_unlocked_pink = 1;
		}
		if (PlayerPrefs.HasKey("toob_unlocked_green")) {
			toob_unlocked_green = 1;
		}
		if (PlayerPrefs.HasKey("toob_unlocked_yellow")) {
			toob_unlocked_yellow = 1;
		}
		if (PlayerPrefs.HasKey("toob_unlocked_red")) {
			toob_unlocked_red = 1;
		}
		if (PlayerPrefs.HasKey("toob_unlocked_random")) {
			toob_unlocked_random = 1;
		}

		//SAVE UMBRELLA
		umbrella_unlocked_green = 1;

		// Umbrellas likewise, with green set without a check.
		if (PlayerPrefs.HasKey("umbrella_unlocked_pink")) {
			umbrella_unlocked_pink = 1;
		}
		if (PlayerPrefs.HasKey("umbrella_unlocked_blue")) {
			umbrella_unlocked_blue = 1;
		}
		if (PlayerPrefs.HasKey("umbrella_unlocked_yellow")) {
			umbrella_unlocked_yellow = 1;
		}
		if (PlayerPrefs.HasKey("umbrella_unlocked_orange")) {
			umbrella_unlocked_orange = 1;
		}
		if (PlayerPrefs.HasKey("umbrella_unlocked_red")) {
			umbrella_unlocked_red = 1;
		}
		if (PlayerPrefs.HasKey("umbrella_unlocked_random")) {
			umbrella_unlocked_random = 1;
		}

		//CHALLENGES
		ch_screaming_eagle_progress = PlayerPrefs.GetInt ("ch_screaming_eagle_progress"); //0
		ch_high_score_champ_progress = PlayerPrefs.GetInt ("ch_high_score_champ_progress"); //1
		ch_crate_hound_progress = PlayerPrefs.GetInt ("ch_crate_hound_progress"); //2
		ch_trooper_progress = PlayerPrefs.GetInt ("ch_trooper_progress"); //3
		ch_blue_giant_progress = PlayerPrefs.GetInt ("ch_blue_giant_progress"); //4
	}
}
