/*
 * Builds a campaign level in code on top of a loaded scene. Open creates the three managers, loads
 * the scene, constructs the layout, steps once so components run their startup, and then calls
 * enableInput. The constructor creates the HUD graphics keyed by name in Hud, the start checkpoint
 * with SCENE_MANAGER, a ground strip on layer 8, and the player with child transforms for checks,
 * weapon and spawn points. It then creates the prefabs for blood, bullets, the flying axe, coins
 * and a moneybag, giving each component to GameHost.Fill once its fields are set. Static helpers
 * place objects, children, prefabs and spawners; Soldier and Wire reuse the instance's prefabs and
 * HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A campaign level as its scene holds it: the main camera, the HUD objects found by name, the
/// on-screen Controls, SCENE_MANAGER (CampaignLevelData, EnergyGUIController) with the start
/// checkpoint, ground, GoldCollecterPoint and Janosik (tag Player) with PlayerMovement, its ground
/// checks, axe, FlyingAxeTarget, prefabs and the moneybag spawner villagers use.
/// </summary>
public class CampaignLayout
{
    /// <summary>
    /// The player's layer masks derive from this value: ground 1 &lt;&lt; 8 = 256, obstacle 1
    /// &lt;&lt; 9 = 512, pushable 1 &lt;&lt; 10 = 1024.
    /// </summary>
    public const int GroundLayer = 8;
    /// <summary>
    /// Each name becomes an Image on an object that also has an Animator; the Text names are added
    /// separately in the constructor.
    /// </summary>
    static readonly string[] ImageNames = { "CONTROLS_LEFT", "CONTROLS_RIGHT", "CONTROLS_UP", "CONTROLS_FIRE", "CONTROLS_ATTACK",
        "CONTROLS_ACTION", "CONTROLS_FIRE_PROGRESS", "CONTROLS_MATRIX_1", "CONTROLS_MATRIX_2", "CONTROLS_MATRIX_3", "CONTROLS_MATRIX_4",
        "CONTROLS_MATRIX_GLOW", "CONTROLS_MATRIX_progress", "CONTROLS_MATRIX_whole", "GOLD_ICON", "LIFES_ICON", "ENERGY_ICON",
        "AMMO_1", "AMMO_2", "AMMO_3", "AMMO_4", "AMMO_5" };

    /// <summary>
    /// Holds both Images and Texts by name. Reading a name through the wrong accessor (Text or
    /// Image) throws InvalidCastException, and an unknown name throws KeyNotFoundException.
    /// </summary>
    public readonly Dictionary<string, Graphic> Hud = new Dictionary<string, Graphic>();
    public PlayerMovement Player;
    public Rigidbody2D Body;
    public Collider2D Weapon;
    public Controls Controls;
    public CheckpointGillotine Checkpoint;
    public GameObject Ground, Coin, Blood, Bullet;

    /// <summary>
    /// Loads the scene with the managers already running (as they are when coming from the menu),
    /// builds the level on it, runs its first frame and the intro's enableInput animation event.
    /// </summary>
    public static CampaignLayout Open(string scene, Enums.BackgroundTheme color = Enums.BackgroundTheme.Orange)
    {
        GameManager.getInstance();
        GameDataManager.getInstance();
        SoundManager.getInstance();
        // Unity completes LoadScene on the following frame, so the step comes first; objects
        // created before it would belong to the outgoing scene.
        SceneManager.LoadScene(scene);
        Host.Step();
        var level = new CampaignLayout(color);
        // A second step runs the startup of the components just created, so enableInput acts on a
        // started player.
        Host.Step();
        level.Player.enableInput();
        return level;
    }

    CampaignLayout(Enums.BackgroundTheme color)
    {
        new GameObject("Main Camera", typeof(Camera), typeof(CameraZoom)) { tag = "MainCamera" };
        foreach (string name in ImageNames) Hud[name] = new GameObject(name, typeof(Animator)).AddComponent<Image>();
        foreach (string name in new[] { "GOLD_COUNTER", "LIFES_COUNT", "ENERGY_COUNTER" }) Hud[name] = new GameObject(name, typeof(Animator)).AddComponent<Text>();
        Controls = new GameObject("CONTROLS").AddComponent<Controls>();
        new GameObject("GoldCollecterPoint").transform.position = new Vector3(0, 10);

        // Put places the checkpoint at x -2, behind the player at 0. Its RespawnPosition child
        // sits at the checkpoint's origin, which makes the respawn point (-2, 0.5).
        Checkpoint = Put("StartCheckpoint", -2, typeof(Animator)).AddComponent<CheckpointGillotine>();
        Checkpoint.respawnPosition = Child(Checkpoint.gameObject, "RespawnPosition", 0, 0);
        GameHost.Fill(Checkpoint);
        var manager = new GameObject("SCENE_MANAGER", typeof(EnergyGUIController));
        var data = manager.AddComponent<CampaignLevelData>();
        data.initialCheckpoint = Checkpoint;
        data.levelColor = color;

        // The ground is centred at y -0.5 and is 1 thick, so its top is at y 0. The player at y
        // 0.5 with a default 1×1 box rests on it, and the ground checks at local y -0.5 touch that
        // surface.
        Ground = new GameObject("Ground") { layer = GroundLayer };
        Ground.transform.position = new Vector3(0, -0.5f);
        Ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        var janosik = new GameObject("Janosik") { tag = "Player" };
        janosik.transform.position = new Vector3(0, 0.5f);
        Body = janosik.AddComponent<Rigidbody2D>();
        janosik.AddComponent<BoxCollider2D>();
        Player = janosik.AddComponent<PlayerMovement>();
        Player.groundCheck = Child(janosik, "GroundCheck", 0, -0.5f);
        Player.groundCheck2 = Child(janosik, "GroundCheck2", -0.3f, -0.5f);
        Player.groundCheck3 = Child(janosik, "GroundCheck3", 0.3f, -0.5f);
        Player.obstacleCheck = Child(janosik, "ObstacleCheck", 0.6f, 0);
        Player.pushableCheck = Child(janosik, "PushableCheck", 0.6f, 0);
        Player.flyingAxeTarget = Child(janosik, "FlyingAxeTarget", 0, 0);
        // Layers 9 and 10 are given no objects here, so obstacle and pushable objects must be put
        // on them by the tests that need them.
        Player.whatIsGround = 1 << GroundLayer;
        Player.whatIsObstacle = 1 << (GroundLayer + 1);
        Player.whatIsPushable = 1 << (GroundLayer + 2);
        // The axe child sits half a unit ahead of the player. It carries the PlayerWeapon tag and
        // a trigger box, which Weapon exposes to tests.
        Player.weapon = Child(janosik, "Valaska", 0.5f, 0).gameObject;
        Player.weapon.tag = "PlayerWeapon";
        Player.weapon.AddComponent<SpriteRenderer>();
        Weapon = Player.weapon.AddComponent<BoxCollider2D>();
        Weapon.isTrigger = true;
        Child(Player.weapon, "ValaskaShine", 0, 0);
        Player.weaponGlow = new GameObject("WeaponGlow", typeof(SpriteRenderer));
        Player.beltGlow = new GameObject("BeltGlow", typeof(SpriteRenderer));
        Player.bodyGlow = new GameObject("BodyGlow", typeof(SpriteRenderer));

        // The blood prefab spawns one drop prefab; the same Blood and Bullet prefabs are handed to
        // every soldier in Soldier.
        Blood = Prefab("Blood", typeof(BloodEffect));
        Blood.GetComponent<BloodEffect>().bloodSprites = new List<GameObject> { Prefab("BloodDrop", typeof(Rigidbody2D)) };
        GameHost.Fill(Blood.GetComponent<BloodEffect>());
        Player.bloodEffect = Blood;
        Bullet = Prefab("Bullet", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Bullet));
        Bullet.tag = "Bullet";
        GameHost.Fill(Bullet.GetComponent<Bullet>());
        Player.bulletPrefab = Bullet;
        Player.bulletSpawnPosition = Child(janosik, "BulletSpawn", 1.2f, 0.5f);
        var axe = Prefab("FlyingAxe", typeof(SpriteRenderer), typeof(FlyingAxe));
        axe.tag = "PlayerFlyingWeapon";
        GameHost.Fill(axe.GetComponent<FlyingAxe>());
        Player.axeGlowPrefab = axe;
        // The coin prefab must exist before the moneybag's spawner refers to it. The chain runs
        // player → moneybag → coin, one copy each.
        Coin = Prefab("Coin", typeof(Rigidbody2D), typeof(GoldPickup));
        Coin.AddComponent<BoxCollider2D>().isTrigger = true;
        GameHost.Fill(Coin.GetComponent<GoldPickup>());
        var moneybag = Prefab("Moneybag", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Moneybag));
        Spawner(moneybag, Coin);
        Spawner(janosik, moneybag);
        // The player is filled last, after every reference it holds has been assigned.
        GameHost.Fill(Player);
    }

    /// <summary>An object with a trigger collider at x on the player's line (the player stands at 0).</summary>
    public static GameObject Put(string name, float x, params Type[] components)
    {
        var go = new GameObject(name, components);
        // y 0.5 puts the object at the player's height, so a trigger placed at x 0 overlaps the
        // player.
        go.transform.position = new Vector3(x, 0.5f);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>An ammo pickup on the player: AmmoPickable sits on a child of the object it removes.</summary>
    public static GameObject AmmoBox()
    {
        // The box has no collider of its own; only the Ammo child at x 0 touches the player.
        var box = new GameObject("AmmoBox");
        GameObject ammo = Put("Ammo", 0, typeof(AmmoPickable));
        ammo.transform.SetParent(box.transform);
        return box;
    }

    public static Transform Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent.transform);
        // The position is local to the parent, so the child follows the parent when it moves.
        child.localPosition = new Vector3(x, y);
        return child;
    }

    public static GameObject Prefab(string name, params Type[] components)
    {
        return Host.MakePrefab(new GameObject(name, components));
    }

    /// <summary>Gives an object a SpawnObjects that drops exactly one copy of the prefab at once.</summary>
    public static SpawnObjects Spawner(GameObject go, GameObject prefab)
    {
        var spawner = go.AddComponent<SpawnObjects>();
        spawner.spawnObjectPrefab = prefab;
        spawner.spawnPoint = go.transform;
        // Setting min and max both to 1 fixes the spawn count at exactly one.
        spawner.minSpawnCount = spawner.maxSpawnCount = 1;
        return spawner;
    }

    /// <summary>A soldier on the player's line, with its weapons, animation event relay and loot.</summary>
    public EnemyController Soldier(float x, bool pistol)
    {
        // Uses the same 0.5 height and default box as the player, so soldiers stand on the ground
        // strip.
        var go = new GameObject(pistol ? "PistolSoldier" : "Soldier", typeof(Rigidbody2D), typeof(BoxCollider2D)) { tag = "Enemy" };
        go.transform.position = new Vector3(x, 0.5f);
        var enemy = go.AddComponent<EnemyController>();
        enemy.hasPistol = pistol;
        enemy.weapon = Child(go, "Sabre", 0.5f, 0).gameObject;
        enemy.pistol = Child(go, "Pistol", 0.5f, 0).gameObject;
        foreach (GameObject part in new[] { enemy.weapon, enemy.pistol })
        {
            part.AddComponent<SpriteRenderer>();
            part.AddComponent<BoxCollider2D>().isTrigger = true;
        }
        // Sabre and weapon are the same object, so a test can disable either field and affect
        // both.
        enemy.sabre = enemy.weapon;
        enemy.bloodEffect = Blood;
        enemy.bulletPrefab = Bullet;
        // The soldier notices the player within 10 units horizontally and 2 vertically, and
        // attacks within 1.5 horizontally and 2 vertically.
        enemy.awareRangeX = 10;
        enemy.awareRangeY = enemy.attackRangeY = 2;
        enemy.attackRangeX = 1.5f;
        // Each soldier gets a spawner that drops one Coin prefab.
        Spawner(go, Coin);
        go.AddComponent<EnemyEvents>().enemyController = enemy;
        GameHost.Fill(enemy);
        return enemy;
    }

    /// <summary>
    /// Maps a level script's field name to a Hud key. Several fields can point at the same object;
    /// for example, energyIcon and energyIndicator both use ENERGY_ICON.
    /// </summary>
    static readonly Dictionary<string, string> HudFields = new Dictionary<string, string>
    {
        { "moveRightButton", "CONTROLS_RIGHT" }, { "moveLeftButton", "CONTROLS_LEFT" }, { "jumpButton", "CONTROLS_UP" },
        { "attackButton", "CONTROLS_ATTACK" }, { "fireButton", "CONTROLS_FIRE" }, { "energyIcon", "ENERGY_ICON" },
        { "energyIndicator", "ENERGY_ICON" }, { "energyCount", "ENERGY_COUNTER" }, { "energyText", "ENERGY_COUNTER" },
    };

    /// <summary>Points a level script's HUD fields at the HUD objects, as the scene wires them; fills the rest.</summary>
    public T Wire<T>(T script) where T : Component
    {
        foreach (var field in HudFields)
        {
            // GetField finds only public instance fields on the static type T. A field that is
            // missing returns null, and ?. skips it, so one map serves any script.
            typeof(T).GetField(field.Key)?.SetValue(script, Hud[field.Value]);
        }
        GameHost.Fill(script);
        return script;
    }

    public Text Text(string name) { return (Text)Hud[name]; }

    public Image Image(string name) { return (Image)Hud[name]; }

    /// <summary>Names of the clips the game asked the SoundManager to play, in order.</summary>
    public static List<string> Sounds()
    {
        // Concatenates the Played lists of every AudioSource on the SoundManager, source by
        // source, so clips keep their order only within each source.
        return SoundManager.getInstance().GetComponents<AudioSource>().SelectMany(s => s.Played).Select(c => c.name).ToList();
    }

    public static int Count(string name)
    {
        // Matches exact names; spawned copies carry "(Clone)", so those names must be used to
        // count them.
        return Host.SceneObjects.Count(g => g.name == name);
    }
}
