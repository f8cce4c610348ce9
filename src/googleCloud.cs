using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;
using UnityEngine.Advertisements;


	/// <summary>
	/// Saves and loads one cloud file through Google Play Games. A load merges the cloud data into
	/// PlayerPrefs and then restarts the current level.
	/// </summary>
	public class googleCloud : MonoBehaviour {


		//STATUS
		private UI UIS;
		private challengeManager CM;

		//TXT
		public Text statusTXT;

		//TIME
		private TimeSpan playedTime;
		/// <summary>
		/// Marks the start of play time not yet counted in the cloud. It is reset after each
		/// successful save, so a session is never added twice.
		/// </summary>
		private DateTime gameStart;

		//OBJS
		public Slider gameRestartLoadingBar;

        /// <summary>
        /// Chooses what SavedGameOpened does. True commits a new save and false reads the stored
        /// one. Both cloud actions share that callback, so this is set before any open request.
        /// </summary>
        private bool mSaving = true;

		private AsyncOperation gameRestartAsync;


		void Start(){

			UIS = UI.uiScript;
			// CM supplies the progress caps used when merging challenge progress.
			CM = challengeManager.CM;

			//--- GPGS INITIALIZATION ---

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

			//Initializes GPGS with saved games enabled.
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			//Activates GPGS as the main Unity social platform
			GooglePlayGames.PlayGamesPlatform.Activate();

			//--- GPGS CLOUD SAVING --- 

            //This clears out the UI text for the current log-in status and method we're using.
			statusTXT.text = string.Empty;
			// Hidden until reloadLevel starts, so it appears only during a restart.
			gameRestartLoadingBar.gameObject.SetActive(false);

			gameStart = DateTime.Now;

		}//start




		//Save the game to GPGS
		public void cloudSaveGame ()
		{

			//This clears out the UI text for the current log-in status and method we're using.
			statusTXT.text = string.Empty;

			//We're saving.
			mSaving = true;

			//Check if the user is authenticated and if so, save the current game state.
			if(Social.localUser.authenticated){

				//Open the save file on the GPGS cloud; the callback writes the data.
				statusTXT.text = "Saving...";
				((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("GESautoSave", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);


			}else{
				//Log the user in first.
				Social.localUser.Authenticate((bool success) => {
					// Runs after the login attempt finishes. On success it opens the same file the
					// authenticated path uses.
					if (success) {
						//Open the save file on the GPGS cloud; the callback writes the data.
						((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("GESautoSave", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
					}else{
						//If we failed to verify the account, we update the status text to show we failed.
						statusTXT.text = "Log-in Failed.";
					}

				});
			}
		}//cloudSave





		//Load the game from GPGS
		public void cloudLoadGame ()
		{

			//This clears out the UI text for the current log-in status and method we're using.
			statusTXT.text = string.Empty;

			//We're loading
			mSaving = false;


			//Check if the user is authenticated and if so, load the game state from the cloud.
			if(Social.localUser.authenticated){

				//This opens the saved game called GESautoSave, reading from the network rather than the cache,
				//resolving conflicts by the longest play time, and then a callback reads it in.
				statusTXT.text = "Loading...";
				((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("GESautoSave", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);


			}else{
				//Log the user in first.
				Social.localUser.Authenticate((bool success) => {
					if (success) {
						//This opens the saved game called GESautoSave, reading from the network rather than the cache,
						//resolving conflicts by the longest play time, and then a callback reads it in.
						((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("GESautoSave", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
					}else{
						//If we failed to verify the account, we update the status text to show we failed.
						statusTXT.text = "Log-in Failed.";
					}

				});
			}
		}//cloudLoad





		//This method gets called when the save game has been opened in the cloud.
		public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
		{

			//If we successfully found the save file in the cloud, we determine if we're saving to the cloud, or loading the data from it into our game.

			if(status == SavedGameRequestStatus.Success){
				// mSaving is read here rather than when the request was made, so its value at
				// callback time decides the action.
				if(mSaving){


					//Builds a new save object
					saveSheepObject saveSheep = new saveSheepObject();


					//Standard binary formatter and stream creation.
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream ms = new MemoryStream();

					//Our bf, or binaryFormatter, serializes our save object into ms, the memoryStream.
					bf.Serialize(ms, saveSheep);

					//Now we actually store that data in an array type we can store online without issue, a byte array.
					byte[] savedData = ms.ToArray() ;

					// ToArray returns a copy, so closing the stream does not affect savedData.
					ms.Close() ;


					//We figure out our played time and store it in a timeSpan variable
					playedTime = DateTime.Now.Subtract(gameStart);

					//We also grab our total time played, including just now, and store it as a TimeSpan variable too.
					TimeSpan totTime = game.TotalTimePlayed;
					// The opened file's total plus this session's time becomes the new total.
					// Example: 2h stored plus 15m now gives 2h15m. UseLongestPlaytime compares
					// this stored value on later opens.
					TimeSpan newTotalTimePlayed = playedTime + totTime;


					SavedGameMetadataUpdate updateForMetadata = new SavedGameMetadataUpdate.Builder()

					//We store the total time played and a description of our saved game.
					.WithUpdatedPlayedTime(newTotalTimePlayed)
					.WithUpdatedDescription("Saved: " + DateTime.Now)

				   		//After it's all put in there's the option to build it all out.
						.Build();


					//Commit the data to the opened save file in the cloud.
					((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updateForMetadata, savedData, SavedGameWritten);


				}else{

					//Read the opened save file's data and process it when it loads.
					((GooglePlayGames.PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
				}
			}else{
				//If we failed to grab the saved game, we change the status text and tell the user, because we have a fail case here.
				statusTXT.text = "Error opening game save.";
			}
		}//savedGameOpened




		//Changes the status text to indicate its result status.
		public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
		{
			// Only a confirmed write moves gameStart forward. After a failure, the unsaved time is
			// counted again on the next save.
			if(status == SavedGameRequestStatus.Success){
				//If we saved the file successfully, we change the status text to show this method ran just fine.
				statusTXT.text = "Saved!";
				//The time played so far is in the cloud now, so count on from here.
				gameStart = DateTime.Now;
			}else{
				//We failed in the slightest, and we show this with a message.
				statusTXT.text = "Error saving game.";
			}
		}





		//Checks the status of the load, and processes it as neccessary whether it succeded or failed.
		public void SavedGameLoaded (SavedGameRequestStatus status, byte[] data)
		{

			// A failed read leaves local data untouched.
			if(status == SavedGameRequestStatus.Success){
				//If we succeeded in grabbing the saved data, we run the method that processes the data that got passed in from the SavedGame.ReadBinaryData call
				//in the SavedGameOpened method.
				ProcessCloudData(data);
			}else{
				//We update the status text to show we failed the process - we couldn't read the loaded data.
				statusTXT.text = "Error reading cloud save.";
			}
		}





		//Processes our found save file from the cloud and merges it into the local PlayerPrefs.
		public void ProcessCloudData(byte[] cloudData){

			// Null means the file held no data. Returning here leaves PlayerPrefs untouched and
			// skips the reload.
			if(cloudData == null){
				//Let the user know we couldn't find a save file.
				statusTXT.text = "No Saves Found.";

				return;

			}

			//Standard memoryStream and binaryformatter serialization and deserialization setup.
			MemoryStream ms = new MemoryStream ();
			BinaryFormatter bf = new BinaryFormatter ();

			//Passes our cloudData into the memory stream
			ms.Write(cloudData, 0, cloudData.Length);
			// After Write the position sits at the end of the stream. Rewinding lets Deserialize
			// read from the first byte.
			ms.Seek(0, SeekOrigin.Begin);

			//We read our save object back out of the stream here.
			saveSheepObject newSheep = (saveSheepObject)bf.Deserialize (ms);

			ms.Close ();




			//Currencies & High Scores
			//Gem Count
			int newGemC = newSheep.gem_count;

			// Cloud and local values merge by keeping the larger, so a load never lowers a count.
			// GetInt returns 0 for a missing key, so any positive cloud value is written. Example:
			// local 50, cloud 30 keeps 50; local 50, cloud 80 stores 80.
			if(newGemC > PlayerPrefs.GetInt("gem_count")){
				PlayerPrefs.SetInt("gem_count", newGemC);

			}//if


			//highest_apples_in_single_game
			int newAppleC = newSheep.highest_apples_in_single_game;

			if(newAppleC > PlayerPrefs.GetInt("highest_apples_in_single_game")){
				PlayerPrefs.SetInt("highest_apples_in_single_game", newAppleC);

			}//if


			//highest_gems_in_single_game
			int newGemSingleC = newSheep.highest_gems_in_single_game;

			if(newGemSingleC > PlayerPrefs.GetInt("highest_gems_in_single_game")){
				PlayerPrefs.SetInt("highest_gems_in_single_game", newGemSingleC);

			}//if


			//high_score
			int newHighS = newSheep.high_score;

            if (newHighS > PlayerPrefs.GetInt("high_score"))
            {
                PlayerPrefs.SetInt("high_score", newHighS);

            }//if




			//Options
			PlayerPrefs.SetInt("options_sound", newSheep.options_sound);
			// These options, like the selected sheep and items below, take the cloud value
			// outright with no comparison, replacing local choices.
			PlayerPrefs.SetInt("options_tutorial", newSheep.options_tutorial);
			PlayerPrefs.SetFloat("options_swipe_sense", newSheep.options_swipe_sense);





			//Active Sheep & Accessories
			//Sheep
			PlayerPrefs.SetString("sheep_color", newSheep.sheep_color);

			//Hats
			PlayerPrefs.SetString("selected_hat", newSheep.selected_hat);

			//Wheels
			PlayerPrefs.SetString("selected_wheels", newSheep.selected_wheels);

			//Toobs
			PlayerPrefs.SetString("selected_toob", newSheep.selected_toob);

			//Umbrella
			PlayerPrefs.SetString("selected_umbrella", newSheep.selected_umbrella);




			//Check Unlocks & Progression & World & Challenges
            
            //Sheep Unlocks
            //White, you always start with this anyway.
            PlayerPrefs.SetInt("sheep_unlocked_white", 1);

			//Black
			if(PlayerPrefs.GetInt("sheep_unlocked_black") == 1 || newSheep.sheep_unlocked_black == 1){
				// Unlocks merge as a logical OR. Anything unlocked on either side stays unlocked,
				// and nothing is ever re-locked here.
				PlayerPrefs.SetInt("sheep_unlocked_black", 1);

			}//if


            //grey2, slydog
			if(PlayerPrefs.GetInt("sheep_unlocked_slydog") == 1 || newSheep.sheep_unlocked_slydog == 1){
				PlayerPrefs.SetInt("sheep_unlocked_slydog", 1);

			}//if

			//grey3, varsity
			if(PlayerPrefs.GetInt("sheep_unlocked_varsity") == 1 || newSheep.sheep_unlocked_varsity == 1){
				PlayerPrefs.SetInt("sheep_unlocked_varsity", 1);

			}//if

			//grey4, superg
			if(PlayerPrefs.GetInt("sheep_unlocked_superg") == 1 || newSheep.sheep_unlocked_superg == 1){
				PlayerPrefs.SetInt("sheep_unlocked_superg", 1);

			}//if

			//grey5, spotty
			if(PlayerPrefs.GetInt("sheep_unlocked_spotty") == 1 || newSheep.sheep_unlocked_spotty == 1){
				PlayerPrefs.SetInt("sheep_unlocked_spotty", 1);

			}//if

			//grey6, digi
			if(PlayerPrefs.GetInt("sheep_unlocked_digi") == 1 || newSheep.sheep_unlocked_digi == 1){
				PlayerPrefs.SetInt("sheep_unlocked_digi", 1);

			}//if

			//grey7, decoy
			if(PlayerPrefs.GetInt("sheep_unlocked_decoy") == 1 || newSheep.sheep_unlocked_decoy == 1){
				PlayerPrefs.SetInt("sheep_unlocked_decoy", 1);

			}//if

			//grey8, spidey
			if(PlayerPrefs.GetInt("sheep_unlocked_spidey") == 1 || newSheep.sheep_unlocked_spidey == 1){
				PlayerPrefs.SetInt("sheep_unlocked_spidey", 1);

			}//if

			//grey9, panthera
			if(PlayerPrefs.GetInt("sheep_unlocked_panthera") == 1 || newSheep.sheep_unlocked_panthera == 1){
				PlayerPrefs.SetInt("sheep_unlocked_panthera", 1);

			}//if

			//grey10, midnight
			if(PlayerPrefs.GetInt("sheep_unlocked_midnight") == 1 || newSheep.sheep_unlocked_midnight == 1){
				PlayerPrefs.SetInt("sheep_unlocked_midnight", 1);

			}//if

			//grey11, thebat
			if(PlayerPrefs.GetInt("sheep_unlocked_thebat") == 1 || newSheep.sheep_unlocked_thebat == 1){
				PlayerPrefs.SetInt("sheep_unlocked_thebat", 1);

			}//if

			//grey12, weaver
			if(PlayerPrefs.GetInt("sheep_unlocked_weaver") == 1 || newSheep.sheep_unlocked_weaver == 1){
				PlayerPrefs.SetInt("sheep_unlocked_weaver", 1);

			}//if

			//grey13, grey
			if(PlayerPrefs.GetInt("sheep_unlocked_grey") == 1 || newSheep.sheep_unlocked_grey == 1){
				PlayerPrefs.SetInt("sheep_unlocked_grey", 1);

			}//if

			//grey14, lofty
			if(PlayerPrefs.GetInt("sheep_unlocked_lofty") == 1 || newSheep.sheep_unlocked_lofty == 1){
				PlayerPrefs.SetInt("sheep_unlocked_lofty", 1);

			}//if

			//grey15, random
			if(PlayerPrefs.GetInt("sheep_unlocked_random") == 1 || newSheep.sheep_unlocked_random == 1){
				PlayerPrefs.SetInt("sheep_unlocked_random", 1);

			}//if





			//Hat Unlocks
            //Flatty, you always start with this anyways.
            PlayerPrefs.SetInt("hat_unlocked_flatty", 1);

            //Tallboy
            if (PlayerPrefs.GetInt("hat_unlocked_tallboy") == 1 || newSheep.hat_unlocked_tallboy == 1){
                PlayerPrefs.SetInt("hat_unlocked_tallboy", 1);

            }//if

            //Berserker
            if (PlayerPrefs.GetInt("hat_unlocked_berserker") == 1 || newSheep.hat_unlocked_berserker == 1){
                PlayerPrefs.SetInt("hat_unlocked_berserker", 1);

            }//if

            //Beanie
            if (PlayerPrefs.GetInt("hat_unlocked_beanie") == 1 || newSheep.hat_unlocked_beanie == 1){
                PlayerPrefs.SetInt("hat_unlocked_beanie", 1);

            }//if

			//Emperor
			if(PlayerPrefs.GetInt("hat_unlocked_emperor") == 1 || newSheep.hat_unlocked_emperor == 1){
				PlayerPrefs.SetInt("hat_unlocked_emperor", 1);

			}//if

			//Bubba
			if(PlayerPrefs.GetInt("hat_unlocked_bubba") == 1 || newSheep.hat_unlocked_bubba == 1){
				PlayerPrefs.SetInt("hat_unlocked_bubba", 1);

			}//if

			//Drifter
			if(PlayerPrefs.GetInt("hat_unlocked_drifter") == 1 || newSheep.hat_unlocked_drifter == 1){
				PlayerPrefs.SetInt("hat_unlocked_drifter", 1);

			}//if

			//Carrera
			if(PlayerPrefs.GetInt("hat_unlocked_carrera") == 1 || newSheep.hat_unlocked_carrera == 1){
				PlayerPrefs.SetInt("hat_unlocked_carrera", 1);

			}//if

			//Bonanza
			if(PlayerPrefs.GetInt("hat_unlocked_bonanza") == 1 || newSheep.hat_unlocked_bonanza == 1){
				PlayerPrefs.SetInt("hat_unlocked_bonanza", 1);

			}//if

			//Spartan
			if(PlayerPrefs.GetInt("hat_unlocked_spartan") == 1 || newSheep.hat_unlocked_spartan == 1){
				PlayerPrefs.SetInt("hat_unlocked_spartan", 1);

			}//if

			//Cattleman
			if(PlayerPrefs.GetInt("hat_unlocked_cattleman") == 1 || newSheep.hat_unlocked_cattleman == 1){
				PlayerPrefs.SetInt("hat_unlocked_cattleman", 1);

			}//if

			//Trucker
			if(PlayerPrefs.GetInt("hat_unlocked_trucker") == 1 || newSheep.hat_unlocked_trucker == 1){
				PlayerPrefs.SetInt("hat_unlocked_trucker", 1);

			}//if

			//Hugger
			if(PlayerPrefs.GetInt("hat_unlocked_hugger") == 1 || newSheep.hat_unlocked_hugger == 1){
				PlayerPrefs.SetInt("hat_unlocked_hugger", 1);

			}//if
            
			//Random Contract Mystery Hat
			if(PlayerPrefs.GetInt("hat_unlocked_random") == 1 || newSheep.hat_unlocked_random == 1){
				PlayerPrefs.SetInt("hat_unlocked_random", 1);

			}//if





			//World Progression

			//Summer
			//Always unlocked.
			PlayerPrefs.SetInt("world_unlocked_summer", 1);
			// Always-unlocked worlds still copy their selection flag from the cloud without
			// comparison.
			PlayerPrefs.SetInt("world_summer_selected", newSheep.world_summer_selected);


			//Fall
			//Always unlocked.
			PlayerPrefs.SetInt("world_unlocked_fall", 1);
			PlayerPrefs.SetInt("world_fall_selected", newSheep.world_fall_selected);


			//Winter
			if(PlayerPrefs.GetInt("world_unlocked_winter") == 1 || newSheep.world_unlocked_winter == 1){
				PlayerPrefs.SetInt("world_unlocked_winter", 1);

				//If this variable doesn't exist, we create it.
				if(!PlayerPrefs.HasKey("world_winter_selected")){

					// The cloud's selection flag is copied only when the key already exists
					// locally. A newly unlocked world starts selected.
					PlayerPrefs.SetInt("world_winter_selected", 1);

				}else{

					PlayerPrefs.SetInt("world_winter_selected", newSheep.world_winter_selected);

				}//if

				//if it doesn't return true, make sure the variable is deleted.
			}else if(PlayerPrefs.HasKey("world_winter_selected")){
				// When neither side has the world unlocked, its selection key is removed, so a
				// locked world carries no selection flag.
				PlayerPrefs.DeleteKey("world_winter_selected");

			}//if



			//Sugar Rush
			if(PlayerPrefs.GetInt("world_unlocked_sugar_rush") == 1 || newSheep.world_unlocked_sugar_rush == 1){
				PlayerPrefs.SetInt("world_unlocked_sugar_rush", 1);

				//If this variable doesn't exist, we create it.
				if(!PlayerPrefs.HasKey("world_sugar_rush_selected")){

					PlayerPrefs.SetInt("world_sugar_rush_selected", 1);

				}else{

					PlayerPrefs.SetInt("world_sugar_rush_selected", newSheep.world_sugar_rush_selected);

				}//if

				//if it doesn't return true, make sure the variable is deleted.
			}else if(PlayerPrefs.HasKey("world_sugar_rush_selected")){
				PlayerPrefs.DeleteKey("world_sugar_rush_selected");

			}//if






			//Wheel Colors and Theme Unlocks

			//Yellow
			//Always unlocked.
			PlayerPrefs.SetInt("wheels_unlocked_yellow", 1);


			//Purple
			if(PlayerPrefs.GetInt("wheels_unlocked_purple") == 1 || newSheep.wheels_unlocked_purple == 1){
				PlayerPrefs.SetInt("wheels_unlocked_purple", 1);

			}//if


			//Red1, red
			if(PlayerPrefs.GetInt("wheels_unlocked_red") == 1 || newSheep.wheels_unlocked_red == 1){
				PlayerPrefs.SetInt("wheels_unlocked_red", 1);

			}//if


			//Blue1, blue
			if(PlayerPrefs.GetInt("wheels_unlocked_blue") == 1 || newSheep.wheels_unlocked_blue == 1){
				PlayerPrefs.SetInt("wheels_unlocked_blue", 1);

			}//if


			//Green1, green
			if(PlayerPrefs.GetInt("wheels_unlocked_green") == 1 || newSheep.wheels_unlocked_green == 1){
				PlayerPrefs.SetInt("wheels_unlocked_green", 1);

			}//if


			//Grey1, grey
			if(PlayerPrefs.GetInt("wheels_unlocked_grey") == 1 || newSheep.wheels_unlocked_grey == 1){
				PlayerPrefs.SetInt("wheels_unlocked_grey", 1);

			}//if


			//Random Contract Mystery Wheels
			if(PlayerPrefs.GetInt("wheels_unlocked_random") == 1 || newSheep.wheels_unlocked_random == 1){
				PlayerPrefs.SetInt("wheels_unlocked_random", 1);

			}//if






			//Toob Theme Unlocks
			//Orange
			//Always unlocked.
			PlayerPrefs.SetInt("toob_unlocked_orange", 1);


			//Blue
			if(PlayerPrefs.GetInt("toob_unlocked_blue") == 1 || newSheep.toob_unlocked_blue == 1){
				PlayerPrefs.SetInt("toob_unlocked_blue", 1);

			}//if


			//Pink
			if(PlayerPrefs.GetInt("toob_unlocked_pink") == 1 || newSheep.toob_unlocked_pink == 1){
				PlayerPrefs.SetInt("toob_unlocked_pink", 1);

			}//if


			//Green
			if(PlayerPrefs.GetInt("toob_unlocked_green") == 1 || newSheep.toob_unlocked_green == 1){
				PlayerPrefs.SetInt("toob_unlocked_green", 1);

			}//if


			//Yellow
			if(PlayerPrefs.GetInt("toob_unlocked_yellow") == 1 || newSheep.toob_unlocked_yellow == 1){
				PlayerPrefs.SetInt("toob_unlocked_yellow", 1);

			}//if


			//Red
			if(PlayerPrefs.GetInt("toob_unlocked_red") == 1 || newSheep.toob_unlocked_red == 1){
				PlayerPrefs.SetInt("toob_unlocked_red", 1);

			}//if


			//RandomContract
			if(PlayerPrefs.GetInt("toob_unlocked_random") == 1 || newSheep.toob_unlocked_random == 1){
				PlayerPrefs.SetInt("toob_unlocked_random", 1);

			}//if






			//Umbrella Unlocks
			//Green
			//Always unlocked.
			PlayerPrefs.SetInt("umbrella_unlocked_green", 1);


			//Pink
			if(PlayerPrefs.GetInt("umbrella_unlocked_pink") == 1 || newSheep.umbrella_unlocked_pink == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_pink", 1);

			}//if


			//Blue
			if(PlayerPrefs.GetInt("umbrella_unlocked_blue") == 1 || newSheep.umbrella_unlocked_blue == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_blue", 1);

			}//if


			//Yellow
			if(PlayerPrefs.GetInt("umbrella_unlocked_yellow") == 1 || newSheep.umbrella_unlocked_yellow == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_yellow", 1);

			}//if


			//Orange
			if(PlayerPrefs.GetInt("umbrella_unlocked_orange") == 1 || newSheep.umbrella_unlocked_orange == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_orange", 1);

			}//if


			//Red
			if(PlayerPrefs.GetInt("umbrella_unlocked_red") == 1 || newSheep.umbrella_unlocked_red == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_red", 1);

			}//if


			//RandomContract
			if(PlayerPrefs.GetInt("umbrella_unlocked_random") == 1 || newSheep.umbrella_unlocked_random == 1){
				PlayerPrefs.SetInt("umbrella_unlocked_random", 1);

			}//if





			//Challenges Progress
			//screaming_eagle
			if(PlayerPrefs.GetInt("ch_screaming_eagle_progress") >= CM.ch_screaming_eagle_progress_max || newSheep.ch_screaming_eagle_progress >= CM.ch_screaming_eagle_progress_max){
				// If either side has reached the cap, store exactly the cap. Otherwise keep the
				// larger. Example with a cap of 10: local 4, cloud 12 stores 10; local 4, cloud 7
				// stores 7.
				PlayerPrefs.SetInt("ch_screaming_eagle_progress", CM.ch_screaming_eagle_progress_max);

			}else{
				PlayerPrefs.SetInt("ch_screaming_eagle_progress", Mathf.Max(PlayerPrefs.GetInt("ch_screaming_eagle_progress"), newSheep.ch_screaming_eagle_progress));

			}//if


			//high_score_champ
			if(PlayerPrefs.GetInt("ch_high_score_champ_progress") >= CM.ch_high_score_champ_progress_max || newSheep.ch_high_score_champ_progress >= CM.ch_high_score_champ_progress_max){
				PlayerPrefs.SetInt("ch_high_score_champ_progress", CM.ch_high_score_champ_progress_max);

			}else{
				PlayerPrefs.SetInt("ch_high_score_champ_progress", Mathf.Max(PlayerPrefs.GetInt("ch_high_score_champ_progress"), newSheep.ch_high_score_champ_progress));

			}//if


			//crate_hound
			if(PlayerPrefs.GetInt("ch_crate_hound_progress") >= CM.ch_crate_hound_progress_max || newSheep.ch_crate_hound_progress >= CM.ch_crate_hound_progress_max){
				PlayerPrefs.SetInt("ch_crate_hound_progress", CM.ch_crate_hound_progress_max);

			}else{
				PlayerPrefs.SetInt("ch_crate_hound_progress", Mathf.Max(PlayerPrefs.GetInt("ch_crate_hound_progress"), newSheep.ch_crate_hound_progress));

			}//if


			//trooper
			if(PlayerPrefs.GetInt("ch_trooper_progress") >= CM.ch_trooper_progress_max || newSheep.ch_trooper_progress >= CM.ch_trooper_progress_max){
				PlayerPrefs.SetInt("ch_trooper_progress", CM.ch_trooper_progress_max);

			}else{
				PlayerPrefs.SetInt("ch_trooper_progress", Mathf.Max(PlayerPrefs.GetInt("ch_trooper_progress"), newSheep.ch_trooper_progress));

			}//if


			//blue_giant
			if(PlayerPrefs.GetInt("ch_blue_giant_progress") >= CM.ch_blue_giant_progress_max || newSheep.ch_blue_giant_progress >= CM.ch_blue_giant_progress_max){
				PlayerPrefs.SetInt("ch_blue_giant_progress", CM.ch_blue_giant_progress_max);

			}else{
				PlayerPrefs.SetInt("ch_blue_giant_progress", Mathf.Max(PlayerPrefs.GetInt("ch_blue_giant_progress"), newSheep.ch_blue_giant_progress));

			}//if






			//Save all of these changes we've applied via PlayerPrefs and then restart the game after the resources have cleared.
			PlayerPrefs.Save();
			// Save first so the reloaded scene reads the merged values from PlayerPrefs.
			StartCoroutine(reloadLevel());


		}//processCloudData




		//Reload game level after we load data in.
		IEnumerator reloadLevel()
		{
			//Clear the status text and show the loading bar.
			statusTXT.text = String.Empty;
			// Shown here and hidden again in Start after the level reloads.
			gameRestartLoadingBar.gameObject.SetActive(true);

			//Reload the current level so it picks up the saved progress.
			gameRestartAsync = Application.LoadLevelAsync(Application.loadedLevel);


			//Update the loading bar until the level has finished loading.
			while (!gameRestartAsync.isDone)
			{
				// AsyncOperation.progress runs from 0 to 1 while the level loads.
				gameRestartLoadingBar.value = gameRestartAsync.progress;
				// Waits one frame per check so the bar can redraw.
				yield return null;
			}//while


		}//reloadLevel



	}//class
