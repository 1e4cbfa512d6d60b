/*
 * Static helpers that send Unity Analytics custom events. SimpleEvent sends a bare named event.
 * The level start, level complete and runner exit events read counters from PlayerPrefs and add
 * the minutes since the app started. The public strings are event names for passing to
 * SimpleEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class MyAnalytics : MonoBehaviour {

	public static string EVENT_SHOW_DONATES_CLICKED = "Click_show_donates";
	public static string EVENT_DONATE_CLICKED = "Click_donate";
	public static string EVENT_DONATE2_CLICKED = "Click_donate2";
	public static string EVENT_DONATE3_CLICKED = "Click_donate3";
	public static string EVENT_RATE_APP_CLICKED = "Click_rate_app";
	public static string EVENT_LOGO_CLICKED = "Click_logo";

	public static string EVENT_JANOSIK_CLICKED = "Click_janosik";
	public static string EVENT_DONATE_SUCCESSFULL = "donate_succesfull";
	public static string EVENT_SETTING_CLICKED = "Click_settings";
	public static string EVENT_ACHIEVEMENTS_CLICKED = "Click_achievements";
	public static string EVENT_LEADERBOARDS_CLICKED = "Click_leaderboards";
	public static string EVENT_INFO_CLICKED = "Click_info";
	public static string EVENT_SHOW_CREDITS = "Show_Credits";

	public static string EVENT_RATE_POPUP = "Click_Rate_Popup";
	public static string EVENT_RATE_OK = "Click_Rate_OK";
	public static string EVENT_RATE_LATER = "Click_Rate_Later";



	/// <summary>
	/// Logs the name, then sends it as a custom event with no parameters.
	/// </summary>
	public static void SimpleEvent(string eventName)
	{
		Debug.Log ("SimpleEvent: " + eventName);

		Analytics.CustomEvent(eventName);
	}

	//ANALYTICS
	public static void LevelStarted () {

		int actualLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);

		float totalPlayingMinutesBeforeQuit = PlayerPrefs.GetFloat (UserDataManager.TOTAL_PLAYING_MINUTES);

		// Minutes since the app started: 150 s of real time gives 2.5. Unlike timeSinceLevelLoad,
		// this value is not reset by scene loads.
		float playeTimeTotalMinutes = Time.realtimeSinceStartup / 60;

		Analytics.CustomEvent("level_start", new Dictionary<string, object>
			{
				{"level_index", actualLevelIndex},
				{"actual_minutes_ingame", playeTimeTotalMinutes},
				{"total_playing_minutes_before_quit", totalPlayingMinutesBeforeQuit}
			});
	}

	/// <summary>
	/// LevelCompletedController calls this right after it adds the level's playing minutes. It
	/// reads the per-level deaths, restarts, minutes, lives bought and videos watched for the
	/// selected index; PlayerPrefs returns 0 for any key never written.
	/// </summary>
	public static void LevelCompleted () {

		int actualLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);

		UserDataManager userDataManager = UserDataManager.getInstance ();

		float playeTimeTotalMinutes = Time.realtimeSinceStartup / 60; 

		int deathsCount = PlayerPrefs.GetInt (userDataManager.getKeyLevelDeaths (actualLevelIndex));
		int restartsCount = PlayerPrefs.GetInt (userDataManager.getKeyLevelRestarts (actualLevelIndex));
		float playingMinutes = PlayerPrefs.GetFloat (userDataManager.getKeyLevelPlayingMinutes (actualLevelIndex));

		float totalPlayingMinutesBeforeQuit = PlayerPrefs.GetFloat (UserDataManager.TOTAL_PLAYING_MINUTES);

		int livesBought = PlayerPrefs.GetInt (userDataManager.getKeyLevelLefeBought (actualLevelIndex));
		int videoWatched = PlayerPrefs.GetInt (userDataManager.getKeyLevelVideoWatched (actualLevelIndex));

		int gameStartedCount = PlayerPrefs.GetInt (UserDataManager.KEY_GAME_STARTED_COUNT);

		Debug.Log ("Level Complete: " +
			"levelIndex: " + actualLevelIndex +
			"deathsCount: " + deathsCount +
			"restartsCount: " + restartsCount +
			"playingMinutes: " + playingMinutes +
			"livesBought: " + livesBought +
			"videoWatched: " + videoWatched +
			"gameStartedCount: " + gameStartedCount +
			"totalPlayingMinutes: " + totalPlayingMinutesBeforeQuit
		);


		// The dictionary keys become the event's parameter names, so renaming one changes the name
		// under which that value is reported.
		Analytics.CustomEvent("level_complete", new Dictionary<string, object>
			{
				{"level_index", actualLevelIndex},

				{"deaths_count", deathsCount},
				{"restarts_count", restartsCount},
				{"playing_minutes", playingMinutes},
				{"lives_bought", livesBought},
				{"video_watched", videoWatched},
				{"game_started_total", gameStartedCount},
			
				{"actual_minutes_ingame", playeTimeTotalMinutes},

				{"total_playing_minutes_before_quit", totalPlayingMinutesBeforeQuit}

			});
	}

	/// <summary>
	/// Sends the runner mode's best distance and its two try counters, along with the same two
	/// minute values the other events send.
	/// </summary>
	public static void OnRunnerExit () {

		int maxDistanceTraveled = PlayerPrefs.GetInt (UserDataManager.KEY_MAX_DISTANCE_TRAVELED);
		int tryingCount = PlayerPrefs.GetInt (UserDataManager.KEY_RUNNER_COUNTER_TRYING);
		int totalCounter = PlayerPrefs.GetInt (UserDataManager.KEY_RUNNER_COUNTER_TOTAL);

		float totalPlayingMinutesBeforeQuit = PlayerPrefs.GetFloat (UserDataManager.TOTAL_PLAYING_MINUTES);

		float playeTimeTotalMinutes = Time.realtimeSinceStartup / 60;


		Analytics.CustomEvent("runner_exit", new Dictionary<string, object>
			{
				{"max_distance", maxDistanceTraveled},
				{"trying_count", tryingCount},
				{"total_count", totalCounter},
				{"actual_minutes_ingame", playeTimeTotalMinutes},
				{"total_playing_minutes_before_quit", totalPlayingMinutesBeforeQuit}
			});

	}
}
