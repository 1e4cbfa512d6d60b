/*
 * Builds the game's scenes from code. Setup resets Host, fills the Scenes table with builders for
 * InitScene and MainMenuScene, registers the manager objects with Host, passes the build order to
 * SceneManager and hooks OnSceneLoaded. After that, every scene load looks the scene's name up in
 * Scenes and runs its builder if there is one. Builders make the key objects by hand and then call
 * Fill, which gives each remaining unset object field a fresh placeholder so the components have
 * something to work on. Setup may run again: it clears the table and keeps a single handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: registers the Resources prefabs, names the build order and
/// builds the scenes that have a layout here when they load.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Built once, when the class is first used. The order is InitScene at 0, LogoScene at 1, then
    /// the Enums.SceneName names, Level1 to Level20, DebuggingScene and TestScene. With four enum
    /// names, Level1 would sit at index 6 and TestScene at 27.
    /// </summary>
    public static readonly string[] BuildOrder = BuildScenes();

    /// <summary>Layouts of the scenes a host can build, by scene name; Setup starts them afresh.</summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

    private static string[] BuildScenes()
    {
        var scenes = new List<string> { "InitScene", "LogoScene" };
        // Enum.GetNames orders the names by their values, not as they are written.
        scenes.AddRange(Enum.GetNames(typeof(Enums.SceneName)));
        for (int i = 1; i <= 20; i++) scenes.Add("Level" + i);
        scenes.Add("DebuggingScene");
        scenes.Add("TestScene");
        return scenes.ToArray();
    }

    /// <summary>Registers the prefabs and build order and builds each scene as it loads.</summary>
    public static void Setup()
    {
        Host.Reset();
        Scenes.Clear();
        Scenes["InitScene"] = () => new GameObject("InitScene").AddComponent<InitScene>();
        Scenes["MainMenuScene"] = BuildMainMenuScene;
        RegisterPrefabs();
        SceneManager.SetBuildOrder(BuildOrder);
        // Removing the handler before adding it keeps one subscription however often Setup runs,
        // so no scene is built twice on one load.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Action build;
        // A scene with no entry, such as LogoScene, loads with nothing built here.
        if (Scenes.TryGetValue(scene.name, out build)) build();
    }

    public static void RegisterPrefabs()
    {
        Host.RegisterResource("GameManager", new GameObject("GameManager", typeof(GameManager)));
        Host.RegisterResource("UserDataManager", new GameObject("UserDataManager", typeof(UserDataManager)));

        var data = new GameObject("GameDataManager").AddComponent<GameDataManager>();
        data.normalFont = new Font { name = "normalFont" };
        data.slovakFont = new Font { name = "slovakFont" };
        data.orangeColor = new Color(1f, 0.6f, 0f);
        data.blueColor = new Color(0.2f, 0.4f, 1f);
        data.redColor = new Color(0.9f, 0.1f, 0.1f);
        data.greenColor = new Color(0.2f, 0.8f, 0.2f);
        data.actualColor = data.orangeColor;
        data.usableObjectColor = Color.yellow;
        // Each skill is its own child object. The two numbers become value_min and value_max, for
        // example 3 and 8 for MAGIC_DURATION, and points_max is 5 for every skill.
        data.skill_magic_duration = AddSkill(data, Enums.Skill.MAGIC_DURATION, 3f, 8f);
        data.skill_lifes_count = AddSkill(data, Enums.Skill.LIFES_COUNT, 1f, 5f);
        data.skill_axe_distance = AddSkill(data, Enums.Skill.AXE_DISTANCE, 4f, 10f);
        data.skill_axe_speed = AddSkill(data, Enums.Skill.AXE_SPEED, 10f, 20f);
        data.skill_invisibility = AddSkill(data, Enums.Skill.INVISIBILITY, 0f, 5f);
        data.skill_immortality = AddSkill(data, Enums.Skill.IMMORTALITY, 0f, 5f);
        data.skill_jump_power = AddSkill(data, Enums.Skill.JUMP_POWER, 15f, 20f);
        Host.RegisterResource("GameDataManager", data.gameObject);

        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.efxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.efxSourceConstantPitch = sound.gameObject.AddComponent<AudioSource>();
        sound.efxSourceLoops = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        // Fill runs after the four sources are set, so they stay, and only fields that are still
        // null get placeholders.
        Fill(sound);
        // This is set after Fill, so these three clips of 60, 90 and 120 seconds replace any
        // one-clip placeholder list that Fill gave songs.
        sound.songs = new List<AudioClip> { Clip("song1", 60), Clip("song2", 90), Clip("song3", 120) };
        Host.RegisterResource("SoundManager", sound.gameObject);
    }

    private static Skill AddSkill(GameDataManager data, Enums.Skill type, float min, float max)
    {
        // Not named LIFES_COUNT etc.: GameObject.Find also sees kept objects, and the level HUD uses those names.
        var skill = new GameObject("Skill " + type).AddComponent<Skill>();
        skill.transform.SetParent(data.transform);
        skill.type = type;
        skill.points_max = 5;
        skill.value_min = min;
        skill.value_max = max;
        return skill;
    }

    private static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    public static void BuildMainMenuScene()
    {
        // The engine stub's Camera.main finds this object through its MainCamera tag.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var player = new GameObject("Player") { tag = "Player" };
        new GameObject("PlayerBody", typeof(Animator)).transform.SetParent(player.transform);
        new GameObject("MainBackground", typeof(SpriteRenderer)) { tag = "MainBackground" };
        new GameObject("Trees", typeof(SpriteRenderer)) { tag = "TreesBackground" };
        new GameObject("FarTrees", typeof(SpriteRenderer)) { tag = "FarTreesBackground" };
        new GameObject("VeryFarTrees", typeof(SpriteRenderer)) { tag = "VeryFarTreesBackground" };
        new GameObject("LanguageTitle", typeof(Image), typeof(TextByLanguage));

        var menuObject = new GameObject("MainMenu");
        var menu = menuObject.AddComponent<MainMenu>();
        // Purchaser needs MainMenu on the same object, because its updatePrices gets MainMenu with
        // GetComponent.
        menuObject.AddComponent<Purchaser>();
        menu.cameraFollowScript = camera.AddComponent<Camera2DFollow>();
        menu.removeAdsButton = new GameObject("RemoveAdsButton", typeof(Button));
        menu.removeAdsText = new GameObject("RemoveAdsText", typeof(Text));
        menu.restorePurchases = new GameObject("RestorePurchasesText", typeof(Text));
        menu.musicSlider = new GameObject("MusicSlider").AddComponent<Slider>();
        menu.efxSlider = new GameObject("EfxSlider").AddComponent<Slider>();
        menu.musicSlider.value = menu.efxSlider.value = 1f;
        // Each donate button is stored on the menu and then deactivated. Its label is a child
        // Text, which Purchaser reaches by walking the children.
        foreach (GameObject donate in new[] { menu.donate1Button = Labeled("Donate1"), menu.donate2Button = Labeled("Donate2"), menu.donate3Button = Labeled("Donate3") })
        {
            donate.SetActive(false);
        }
        Fill(menu);
    }

    private static GameObject Labeled(string name)
    {
        var button = new GameObject(name, typeof(Button));
        new GameObject(name + "Text", typeof(Text)).transform.SetParent(button.transform);
        return button;
    }

    /// <summary>
    /// Gives every unset object field of a scene component a fresh object of its type: a plain
    /// game object, a component on its own game object, or a blank asset.
    /// </summary>
    public static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Private fields count only if they carry [SerializeField], as in Unity serialization;
            // all others are skipped.
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
            object value = field.GetValue(component);
            Type type = field.FieldType;
            if (type.IsArray && value == null)
            {
                // A null array becomes one element long. For example, a null AudioClip[] named
                // hits would get one clip named hits, 1 second long.
                Array array = Array.CreateInstance(type.GetElementType(), 1);
                array.SetValue(Fresh(type.GetElementType(), field.Name), 0);
                field.SetValue(component, array);
            }
            else if (value == null && typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                // Only null generic lists reach here. A null List<Sprite> becomes a list holding
                // one blank Sprite named after the field; non-generic lists are left as they are.
                var list = (IList)Activator.CreateInstance(type);
                list.Add(Fresh(type.GetGenericArguments()[0], field.Name));
                field.SetValue(component, list);
            }
            else if (value == null && typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Fields that already hold a value are never replaced, and neither are null fields
                // of other types such as strings.
                field.SetValue(component, Fresh(type, field.Name));
            }
        }
    }

    private static object Fresh(Type type, string name)
    {
        if (type == typeof(GameObject)) return new GameObject(name);
        // Transform is tested before Component so that it is taken from the new game object rather
        // than added to it.
        if (typeof(Transform).IsAssignableFrom(type)) return new GameObject(name).transform;
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        if (type == typeof(AudioClip)) return Clip(name, 1f);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // Only array and list elements reach this line. A string element gets an empty string, and
        // other types get their parameterless constructor.
        return type == typeof(string) ? "" : Activator.CreateInstance(type);
    }
}
