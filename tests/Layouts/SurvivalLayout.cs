/*
 * Build recreates a Survival scene. SpawnPoint gets three empty soldier prefabs and two spawn
 * transforms, and one obelisk at x 30 gets a trigger collider, five hidden glows and an energy
 * prefab with two places. Janosik has only a collider and body, and the result canvas has a
 * SurvivalResultController. The scene name passed in goes to SurvivalScene, which is filled after
 * its spawn manager and obelisk list are set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands for a Survival_N scene: SCENE_MANAGER (SurvivalScene), SpawnPoint with three soldier
/// prefabs and two spawn places, one obelisk with five glows and two energy places, the player
/// (tag Player) and SURVIVAL_RESULT_CANVAS.
/// </summary>
public class SurvivalLayout
{
    public SurvivalScene Scene;
    public SurvivalResultController Result;
    public Obelisk Obelisk;
    public GameObject Player;

    public static SurvivalLayout Build(Enums.SceneName sceneName)
    {
        var layout = new SurvivalLayout();
        var spawn = new GameObject("SpawnPoint").AddComponent<SpawnPoint>();
        // The soldier prefabs are bare objects, so spawning them creates named objects with no
        // behaviour.
        spawn.soldier = Host.MakePrefab(new GameObject("Soldier"));
        spawn.soldierHarbald = Host.MakePrefab(new GameObject("SoldierHarbald"));
        spawn.soldierPistol = Host.MakePrefab(new GameObject("SoldierPistol"));
        spawn.spawnPoints = new List<Transform> { new GameObject("SpawnLeft").transform, new GameObject("SpawnRight").transform };

        var obelisk = layout.Obelisk = new GameObject("Obelisk", typeof(BoxCollider2D)).AddComponent<Obelisk>();
        // The obelisk is 30 units from the player at the origin, so the player is not touching its
        // trigger at the start.
        obelisk.transform.position = new Vector3(30, 0, 0);
        obelisk.GetComponent<BoxCollider2D>().isTrigger = true;
        obelisk.glow1 = Glow(); obelisk.glow2 = Glow(); obelisk.glow3 = Glow(); obelisk.glow4 = Glow(); obelisk.glow5 = Glow();
        obelisk.spawnPositions = new[] { new GameObject("EnergyPlace1").transform, new GameObject("EnergyPlace2").transform };
        obelisk.energyPrefab = Host.MakePrefab(new GameObject("Energy"));

        // The player has a collider and a body but no scripts; it is there only for tag lookups
        // and contact.
        layout.Player = new GameObject("Janosik", typeof(BoxCollider2D), typeof(Rigidbody2D)) { tag = "Player" };

        var manager = new GameObject("SCENE_MANAGER");
        SurvivalScene scene = layout.Scene = manager.AddComponent<SurvivalScene>();
        scene.sceneName = sceneName;
        scene.enemySpawnManager = spawn;
        scene.obelisks = new List<Obelisk> { obelisk };
        GameHost.Fill(scene);

        var canvas = new GameObject("SURVIVAL_RESULT_CANVAS", typeof(Canvas));
        layout.Result = canvas.AddComponent<SurvivalResultController>();
        return layout;
    }

    private static GameObject Glow()
    {
        var glow = new GameObject("Glow", typeof(SpriteRenderer), typeof(Animator));
        // Each glow's sprite starts hidden.
        glow.GetComponent<SpriteRenderer>().enabled = false;
        return glow;
    }
}
