/*
 * Exercises decorative effects, hit effects and the debug scenes by building objects in code,
 * advancing frames with Host.Run or Host.Step, and then checking the components. The first test
 * sets the GameManager visual-effects flag before each group of objects is created, so order
 * matters: objects made while the flag is off are expected to lose their particle system or be
 * destroyed. The last test registers scene builders in GameHost.Scenes before loading them. It
 * also adds a handler to the static GUIEventsManager counter event and removes it before
 * asserting, so no stale handler stays on the shared event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EffectsAndDebugTests : GameTest
{

    /// <summary>
    /// The extra component types are passed to the GameObject constructor, so they exist before T
    /// is added and T's startup can find them; for example, Add&lt;Glow&gt;("Glow",
    /// typeof(SpriteRenderer)) gives the Glow its renderer first.
    /// </summary>
    private static T Add<T>(string name, params Type[] with) where T : Component
    {
        return new GameObject(name, with).AddComponent<T>();
    }

    [Fact]
    public void DecorativeEffectsChangeOverFramesAndStopWithEffectsOff()
    {
        // Switched off before the torch and the first glow exist, so both start under the disabled
        // setting.
        GameManager.getInstance().setUseVisualEffects(false);
        var torch = Add<Particles>("Torch", typeof(ParticleSystem));
        torch.particles = torch.GetComponent<ParticleSystem>();
        var offGlow = Add<Glow>("OffGlow", typeof(SpriteRenderer));
        Host.Run(0.05f);
        Assert.Null(torch.GetComponent<ParticleSystem>());
        // Uses == rather than Assert.Null because Unity's overloaded equality reports a destroyed
        // component as null, while a plain reference check would not.
        Assert.True(offGlow == null);

        GameManager.getInstance().setUseVisualEffects(true);
        var glow = Add<Glow>("Glow", typeof(SpriteRenderer));
        glow.color = Color.white;
        glow.minOpacity = 0.5f;
        var glowImage = Add<GlowImage>("GlowImage", typeof(Image));
        // A plain object named Janosik at the origin; the fairy below is placed 3 units from it on
        // x.
        new GameObject("Janosik");
        var fairy = Add<GlowIfNear>("Fairy");
        fairy.transform.position = new Vector3(3, 0, 0);
        fairy.objectsToGlow = new List<GameObject> { new GameObject("FairyLight", typeof(SpriteRenderer)) };
        var feather = Add<Floating>("Feather");
        var saw = Add<Rotating>("Saw");
        var horse = Add<HorseDecoration>("Horse");
        horse.bodyRig = new GameObject("HorseBody", typeof(Animator));
        var hud = Add<HUDFPS>("FPS");
        hud.enabled = true;
        hud.FPSText = new GameObject("FPSText", typeof(Text)).GetComponent<Text>();
        // The MainCamera tag lets Camera.main resolve to this object; the parallax and shake
        // checks below both read its position.
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraShake)) { tag = "MainCamera" };
        var background = Add<Parallax>("Background");
        background.backgroundSize = 20;
        background.useParallax = true;
        background.paralaxSpeed = 0.5f;
        // Creates three tiles under the background; the next loop places them at local x -20, 0
        // and 20, one backgroundSize apart.
        for (int i = -1; i <= 1; i++) new GameObject("Tile").transform.SetParent(background.transform);
        for (int i = 0; i < 3; i++) background.transform.GetChild(i).localPosition = new Vector3(20 * (i - 1), 0, 0);
        Host.Run(1f);

        Assert.InRange(glow.GetComponent<SpriteRenderer>().color.a, 0.45f, 0.9f);
        Assert.InRange(glowImage.GetComponent<Image>().color.a, 0.3f, 0.9f);
        Assert.InRange(fairy.objectsToGlow[0].GetComponent<SpriteRenderer>().color.a, 0.01f, 0.9f);
        Assert.True(feather.transform.position.y < 0f);
        // A precision of 1 compares the angles rounded to one decimal place.
        Assert.Equal(260f, saw.transform.eulerAngles.z, 1);
        Assert.StartsWith("doFun", horse.bodyRig.GetComponent<Animator>().Triggers.Single());
        Assert.Equal("60.00 FPS", hud.FPSText.text);
        Assert.Equal(Color.green, hud.FPSText.material.color);

        camera.transform.position = new Vector3(30, 0, 0);
        Host.Step();
        // The camera is at x 30 and paralaxSpeed is 0.5, so the background is expected at 30 × 0.5
        // = 15.
        Assert.Equal(15f, background.transform.position.x, 3);
        // The rightmost tile is expected at 15 + 40 = 55. The layout originally reached only local
        // 20, so one tile must have moved two widths past the old right end.
        Assert.Equal(55f, background.transform.Cast<Transform>().Max(tile => tile.position.x), 3);

        // Starts a shake from the resting position (30, 0, 0). The next step must move the camera,
        // and after half a second it must be back exactly where it began.
        camera.GetComponent<CameraShake>().startShaking(1f, 0.5f);
        Host.Step();
        Assert.NotEqual(new Vector3(30, 0, 0), camera.transform.position);
        Host.Run(0.5f);
        Assert.Equal(new Vector3(30, 0, 0), camera.transform.position);
    }

    [Fact]
    public void HitEffectsSplashFollowHighlightAndTrail()
    {
        // Host.MakePrefab turns the object into a prefab; its instances are named "Blood(Clone)",
        // which the drop count below relies on.
        var drop = Host.MakePrefab(new GameObject("Blood", typeof(Rigidbody2D), typeof(SpriteRenderer)));
        var hit = Add<BloodEffect>("Hit");
        hit.bloodSprites = new List<GameObject> { drop };
        hit.hitSound = new AudioClip { name = "hit" };
        var enemy = new GameObject("Enemy");
        var splash = Add<BloodParticles>("Splash");
        var lever = Add<UsableObjectHighlight>("Lever");
        lever.objectsToHighlight = new[] { new GameObject("LeverSprite").AddComponent<SpriteRenderer>() };
        var trail = Add<Trail>("AxeTrail", typeof(TrailRenderer));
        // A first frame lets the new components start before the calls below act on them.
        Host.Step();

        // The test expects this call to spawn five drops of the single prefab, all with positive x
        // velocity, and to play hitSound on the efx source.
        hit.setMoveParticlesRight(true, false);
        splash.setParentObject(enemy.transform);
        // The enemy moves after the splash has been attached to it, so the next step must carry
        // the splash to (4, 1, 0).
        enemy.transform.position = new Vector3(4, 1, 0);
        lever.setHighlight(true);
        Host.Step();

        var drops = Host.SceneObjects.Where(go => go.name == "Blood(Clone)").ToList();
        Assert.Equal(5, drops.Count);
        Assert.All(drops, go => Assert.True(go.GetComponent<Rigidbody2D>().velocity.x > 0f));
        Assert.Contains(hit.hitSound, SoundManager.getInstance().efxSource.Played);
        Assert.Equal(new Vector3(4, 1, 0), splash.transform.position);
        Assert.Equal(GameDataManager.getInstance().usableObjectColor, lever.objectsToHighlight[0].color);
        Assert.Equal("Gold", trail.GetComponent<TrailRenderer>().sortingLayerName);

        lever.setHighlight(false);
        // Checked without a step, so both highlight removal and Hide take effect at once: the
        // sprite gets defaultColor back and the trail's sorting layer becomes Default.
        trail.Hide();
        Assert.Equal(lever.defaultColor, lever.objectsToHighlight[0].color);
        Assert.Equal("Default", trail.GetComponent<TrailRenderer>().sortingLayerName);
    }

    [Fact]
    public void DebugScenesCountLoadByBuildIndexAndShowTestState()
    {
        // A GameHost.Scenes entry maps a scene name to the code that fills the scene when it
        // loads.
        GameHost.Scenes["DebuggingScene"] = () =>
        {
            var counter = new GameObject("Counter", typeof(Text)).AddComponent<Counter>();
            counter.GetComponent<Text>().text = "x 0";
            new GameObject("DebuggingScene").AddComponent<DebuggingScene>().counter = counter;
        };
        GameHost.Scenes["TestScene"] = () =>
        {
            new GameObject("SCENE_MANAGER").AddComponent<TestScene>().levelColor = Enums.BackgroundTheme.Red;
            new GameObject("Player") { tag = "Player" }.AddComponent<PlayerMovement>().enabled = false;
            new GameObject("TestDialog", typeof(Text)).AddComponent<TestDialog>();
        };
        var finished = new List<Enums.Counters>();
        // Kept in a variable so the same delegate instance can be removed from the static event
        // before the assertions.
        GUIEventsManager.CounterFinishedEventDelegate onFinished = finished.Add;
        GUIEventsManager.onCounterFinished += onFinished;
        var button = Add<LoadTargetSceneButton>("DebugButton");
        Host.Step();

        // The build index is looked up by name in GameHost.BuildOrder; Array.IndexOf gives -1 if
        // the name is missing.
        button.LoadScene(Array.IndexOf(GameHost.BuildOrder, "DebuggingScene"));
        Host.Step();
        Assert.Equal("DebuggingScene", SceneManager.GetActiveScene().name);
        Host.Run(2.5f);
        var counterText = GameObject.Find("Counter").GetComponent<Text>();
        // Substring(2) strips the leading "x ". After 2.5 s the count must be between 200 and 300,
        // and after 5.1 s in total it must be the final 500, so it rises by roughly 100 per
        // second.
        Assert.InRange(int.Parse(counterText.text.Substring(2)), 200, 300);
        Host.Run(2.6f);
        GUIEventsManager.onCounterFinished -= onFinished;
        Assert.Equal("x 500", counterText.text);
        Assert.Equal(new[] { Enums.Counters.RUNNER_COINS }, finished);
        Assert.Contains(SoundManager.getInstance().coins, SoundManager.getInstance().efxSource.Played);

        // Set to 0 before TestScene loads, so the 1 expected below shows that the scene resets it
        // while setting the TESTING state.
        Time.timeScale = 0;
        Load("TestScene");
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().setLeftArrowPressed(true);
        Host.Step();
        Assert.Equal((1f, Enums.GameState.TESTING), (Time.timeScale, GameManager.getInstance().getGameState()));
        Assert.Equal(GameDataManager.getInstance().redColor, GameDataManager.getInstance().actualColor);
        // The dialog lists three flags, one per line, after left is pressed with PlayerMovement
        // disabled.
        Assert.Equal("canMove: True\nleft: True\ntest: True", GameObject.Find("TestDialog").GetComponent<Text>().text);
    }
}
