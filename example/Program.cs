using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part, loads the first scene of the build and runs the game for a few
/// seconds of game time, then prints what the main menu shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefsFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        GameHost.Setup();
        PlayerPrefs.UseFile(prefsFile);
        SceneManager.LoadScene(0);
        Host.Run(3f);
        PlayerPrefs.Save();

        MainMenu menu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
        Debug.Log("Scene: " + SceneManager.GetActiveScene().name);
        Debug.Log("Coins: " + menu.coinsText.text);
        Debug.Log("Version: " + menu.versionNumberText.text);
        Debug.Log("Language: " + menu.languageText.text);
        Debug.Log("Modes: " + menu.mode1Text.text + ", " + menu.mode2Text.text + ", " + menu.mode3Text.text);
        Debug.Log("Launch count: " + PlayerPrefs.GetInt(UserDataManager.KEY_GAME_STARTED_COUNT));
        Debug.Log("Errors: " + Host.Errors.Count);
    }
}
