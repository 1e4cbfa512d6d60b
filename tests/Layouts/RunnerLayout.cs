/*
 * Build recreates the runner scene. It makes the HUD texts and images looked up by name,
 * SCENE_MANAGER with InfiniteRunnerScene and its coin, energy and obstacle prefabs, the horse with
 * its axe, glows and help boxes, and the result canvas with coin and distance counters. Fields are
 * assigned directly, and each component goes to GameHost.Fill only after its fields are set.
 * Obstacle, HelpBox, Counter and Child are small builders used only by Build; the prefabs they
 * make come from Host.MakePrefab and are kept in both the scene fields and the public layout
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands for RunnerScene: SCENE_MANAGER (InfiniteRunnerScene, EnergyGUIController) with obstacle
/// prefabs 10 units long, HorsePlayer (RunnerController), the HUD and the result canvas.
/// Coins and energy are placed at y 3, above the horse's path.
/// </summary>
public class RunnerLayout
{
    public InfiniteRunnerScene Scene;
    public RunnerController Horse;
    public RunnerResultController Result;
    public GameObject Coin, Energy;

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, which makes GetComponent
    /// throw here.
    /// </summary>
    public static Text Hud(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    public static RunnerLayout Build()
    {
        var layout = new RunnerLayout();
        foreach (string text in new[] { "DIFFICULTY_TEXT", "GOLD_COUNTER", "METRES_COUNTER", "ENERGY_COUNTER" })
            new GameObject(text, typeof(Text));
        // Produces CONTROLS_MATRIX_1 to _4, _GLOW, _progress and _whole.
        foreach (string image in new[] { "1", "2", "3", "4", "GLOW", "progress", "whole" })
            new GameObject("CONTROLS_MATRIX_" + image, typeof(Image));
        new GameObject("GOLD_ICON", typeof(Image), typeof(Animator));
        new GameObject("GoldCollecterPoint").transform.position = new Vector3(0, 10, 0);

        var manager = new GameObject("SCENE_MANAGER");
        InfiniteRunnerScene scene = layout.Scene = manager.AddComponent<InfiniteRunnerScene>();
        manager.AddComponent<EnergyGUIController>();
        scene.obstacleCreationPoint = new GameObject("ObstacleCreationPoint").transform;
        var coin = new GameObject("Coin", typeof(GoldPickup), typeof(BoxCollider2D));
        GameHost.Fill(coin.GetComponent<GoldPickup>());
        // The chained assignment stores the same prefab in the scene field and in layout.Coin.
        scene.coinPrefab = layout.Coin = Host.MakePrefab(coin);
        var energy = new GameObject("Energy", typeof(Energy), typeof(BoxCollider2D));
        GameHost.Fill(energy.GetComponent<Energy>());
        scene.energyPrefab = layout.Energy = Host.MakePrefab(energy);
        // Only the empty and decoration obstacles get an energy place; the easy, medium and hard
        // ones have none.
        scene.obstacleEmpty = Obstacle(Enums.RunnerObstacleDifficulty.Empty, true);
        scene.obstaclesDeco = new List<GameObject> { Obstacle(Enums.RunnerObstacleDifficulty.Decoration, true) };
        scene.obstaclesEasy = new List<GameObject> { Obstacle(Enums.RunnerObstacleDifficulty.Easy, false) };
        scene.obstaclesMedium = new List<GameObject> { Obstacle(Enums.RunnerObstacleDifficulty.Meduim, false) };
        scene.obstaclesHard = new List<GameObject> { Obstacle(Enums.RunnerObstacleDifficulty.Hard, false) };
        GameHost.Fill(scene);

        var horse = new GameObject("HorsePlayer", typeof(Rigidbody2D), typeof(BoxCollider2D)) { tag = "HorsePlayer" };
        RunnerController runner = layout.Horse = horse.AddComponent<RunnerController>();
        // The axe spawns 1 unit ahead of the horse. FlyingAxeTarget, 8 units ahead, is kept in no
        // field and is present only as a child.
        runner.axeSpawnPoint = Child(horse, "AxeSpawnPoint", new Vector3(1, 0, 0)).transform;
        Child(horse, "FlyingAxeTarget", new Vector3(8, 0, 0));
        runner.weapon = new GameObject("Weapon", typeof(SpriteRenderer));
        // The glow is a child of the weapon, so it moves with it and shares its active state.
        new GameObject("WeaponGlow").transform.SetParent(runner.weapon.transform);
        runner.axeGlow = new GameObject("AxeGlow", typeof(SpriteRenderer));
        runner.beltGlow = new GameObject("BeltGlow", typeof(SpriteRenderer));
        runner.bodyGlow = new GameObject("BodyGlow", typeof(SpriteRenderer));
        // The three help boxes are prefabs, not live objects.
        runner.runnerHelpBox = HelpBox("Magic");
        runner.runnerHelpBox2 = HelpBox("Jump");
        runner.runnerHelpBox3 = HelpBox("Energy");
        var axe = new GameObject("FlyingAxe", typeof(SpriteRenderer), typeof(FlyingAxe));
        GameHost.Fill(axe.GetComponent<FlyingAxe>());
        runner.axeGlowPrefab = Host.MakePrefab(axe);
        GameHost.Fill(runner);

        var canvas = new GameObject("RUNNER_RESULT_CANVAS");
        RunnerResultController result = layout.Result = canvas.AddComponent<RunnerResultController>();
        result.canvas = canvas.AddComponent<Canvas>();
        result.background = new GameObject("Background", typeof(Image));
        // Each counter's Text is on the same object as the counter, so the text fields read what
        // the counters write.
        result.counterCoinsEarned = Counter("CoinsEarned", Enums.Counters.RUNNER_COINS);
        result.coinsEarnedText = result.counterCoinsEarned.GetComponent<Text>();
        result.counterDistance = Counter("DistanceTraveled", Enums.Counters.RUNNER_DISTANCE);
        result.distanceTraveledText = result.counterDistance.GetComponent<Text>();
        GameHost.Fill(result);
        return layout;
    }

    /// <summary>An obstacle prefab: the next one starts 10 units on, its last part is at 4, five coin places.</summary>
    private static GameObject Obstacle(Enums.RunnerObstacleDifficulty difficulty, bool withEnergy)
    {
        var obstacle = new GameObject(difficulty.ToString()).AddComponent<RunnerObstacle>();
        obstacle.difficulty = difficulty;
        // With Next at local x 10, each obstacle is 10 units long. Coin places run from x 5 to 9
        // at y 3, and the energy place is at (2, 3).
        obstacle.nextObstacleCreationPoint = Child(obstacle.gameObject, "Next", new Vector3(10, 0, 0)).transform;
        obstacle.lastVisiblePartPos = Child(obstacle.gameObject, "LastVisible", new Vector3(4, 0, 0)).transform;
        obstacle.coinsPosition = new List<Transform>();
        for (int i = 0; i < 5; i++) obstacle.coinsPosition.Add(Child(obstacle.gameObject, "CoinPlace", new Vector3(5 + i, 3, 0)).transform);
        obstacle.decorationsPosition = new List<Transform>();
        if (withEnergy) obstacle.energyPosition = Child(obstacle.gameObject, "EnergyPlace", new Vector3(2, 3, 0)).transform;
        return Host.MakePrefab(obstacle.gameObject);
    }

    private static GameObject HelpBox(string name)
    {
        var help = new GameObject("HelpBox" + name).AddComponent<RunnerHelp>();
        help.background = Child(help.gameObject, "Background", Vector3.zero);
        help.textObject = Child(help.gameObject, "Text", Vector3.zero);
        help.helpText = help.textObject.AddComponent<Text>();
        help.textEN = name + " help";
        // Both parts start inactive in the prefab.
        help.background.SetActive(false);
        help.textObject.SetActive(false);
        return Host.MakePrefab(help.gameObject);
    }

    private static Counter Counter(string name, Enums.Counters type)
    {
        // The Text is created with the object, before Counter is added, so Counter can find it.
        var counter = new GameObject(name, typeof(Text)).AddComponent<Counter>();
        counter.counterType = type;
        return counter;
    }

    /// <summary>
    /// Unlike CampaignLayout.Child, this returns the GameObject rather than its Transform.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }
}
