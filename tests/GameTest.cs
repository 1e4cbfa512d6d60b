using GooglePlayGames;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: no scene objects, the host's prefabs and build order, empty
/// PlayerPrefs, a seeded Random and no recorded URLs, events or Play Games state.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        GameHost.Setup();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        Application.OpenedUrls.Clear();
        Analytics.RecordedEvents.Clear();
        PlayGamesPlatform.ResetForTests();
    }

    /// <summary>Loads a scene as the game does and runs the frame that applies it.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step();
    }
}
