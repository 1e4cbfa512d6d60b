/*
 * Builds the scenes around a level, registered in GameHost.Scenes by LevelFlowTests. Each method
 * creates the objects its controller needs and sets the fields the tests read, then passes the
 * controller to GameHost.Fill. Level puts the failed, completed and pause controllers on Canvas
 * objects, so tests can check Canvas.enabled to see whether each popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scenes around a campaign level: level selection, loading, character
/// customization, cutscene, and a level holding only its scene manager and the failed, completed
/// and pause popups.
/// </summary>
public static class LevelFlowLayout
{
    public static void LevelSelection()
    {
        var scene = new GameObject("LevelSelection").AddComponent<LevelSelectionScene>();
        // Twenty entries give valid indices 0 to 19; LevelFlowTests expects a saved index of 25 to
        // show "Forest 20". Each entry has a name in English, Slovak and Polish.
        scene.levelsData = new LevelData[20];
        for (int i = 0; i < 20; i++)
        {
            scene.levelsData[i] = new LevelData { levelName = "Forest " + (i + 1), levelNameSK = "Les " + (i + 1), levelNamePL = "Las " + (i + 1), playable = true };
        }
        // These are the colours the selection test compares against coins reached and not reached.
        scene.coinColorNormal = Color.yellow;
        scene.coinColorDisabled = Color.black;
        GameHost.Fill(scene);
    }

    public static void Loading()
    {
        GameHost.Fill(new GameObject("Loading").AddComponent<Loading>());
    }

    public static void Character()
    {
        GameHost.Fill(new GameObject("SCENE_MANAGER").AddComponent<CharacterCustomizationScene>());
        var skill = new GameObject("AxeSpeed").AddComponent<SkillController>();
        skill.skillType = Enums.Skill.AXE_SPEED;
        skill.plusButton = new GameObject("Plus", typeof(Button));
        skill.minusButton = new GameObject("Minus", typeof(Button));
        GameHost.Fill(skill);
    }

    public static void Cutscene()
    {
        GameHost.Fill(new GameObject("Cutscene").AddComponent<CutsceneSceneManager>());
    }

    /// <summary>A blue level whose 5 stars need more than 20 coins.</summary>
    public static void Level()
    {
        var data = new GameObject("SCENE_MANAGER").AddComponent<CampaignLevelData>();
        data.levelColor = Enums.BackgroundTheme.Blue;
        // With a target of 20 coins, the star test expects 2 coins → 0 stars, 3 → 1, 6 → 2, 11 →
        // 3, 16 → 4 and 20 → 5.
        data.minEarnedCoinsFor5Stars = 20;

        GameHost.Fill(new GameObject("LevelFailed", typeof(Canvas)).AddComponent<LevelFailedController>());

        var completed = new GameObject("LevelCompleted", typeof(Canvas)).AddComponent<LevelCompletedController>();
        completed.totalCoinsCounter = new GameObject("TotalCoins", typeof(Text)).AddComponent<Counter>();
        // The counter starts from the text "x 0"; the completion test reads it later as "x 112".
        completed.totalCoinsCounter.GetComponent<Text>().text = "x 0";
        GameHost.Fill(completed);

        var pause = new GameObject("Pause", typeof(Canvas)).AddComponent<PauseController>();
        pause.background = new GameObject("PauseBackground", typeof(Image));
        pause.cheatButton = new GameObject("CheatButton");
        // Starts inactive, so the pause test's check that it becomes active shows that the saved
        // cheat flag turns it on.
        pause.cheatButton.SetActive(false);
        GameHost.Fill(pause);
    }
}
