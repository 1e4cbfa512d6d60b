/*
 * Builds enemies, hazards and scripted level objects around the player in an opened campaign
 * level, mostly by adding components to bare GameObjects, setting their fields by hand and passing
 * them to GameHost.Fill. It then advances the host and checks positions, animator flags and
 * triggers, played sounds, clone counts and PlayerPrefs counters. Objects are placed at distinct x
 * positions so that each one is touched only by the contacts a fact intends, and each fact ends by
 * asserting the host logged no errors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CampaignLayout;

/// <summary>What the campaign level holds around the player: enemies, hazards and level scripts.</summary>
public class CampaignWorldTests : GameTest
{
    [Fact]
    public void SoldiersChaseAttackShootAndDieAndSpawnersAndVillagersDeliver()
    {
        CampaignLayout level = Open("Level3");
        // The melee soldier starts five units to the left and the pistol soldier 2.5 units to the
        // right.
        EnemyController soldier = level.Soldier(-5, false);
        EnemyController gunner = level.Soldier(2.5f, true);
        Host.Step();
        // The running-animation event starts the chase; 0.8 s later the soldier is between x -1.6
        // and -1, and by two seconds it is attacking.
        Host.Send(soldier.GetComponent<EnemyEvents>(), "IsInRunningAnimation");
        Host.Run(0.8f);
        Assert.InRange(soldier.transform.position.x, -1.6f, -1f);
        Host.Run(1.2f);
        Assert.True(soldier.animator.GetBool("isAttack"));
        Host.Send(soldier.GetComponent<EnemyEvents>(), "WeaponActivated");
        Assert.True(soldier.weapon.GetComponent<Collider2D>().enabled);

        // The gunner faces left with localScale.x of -1 and fires at once; its bullet clone is
        // gone one step after being spawned, and the pistol animation event keeps isFire set.
        Assert.True(gunner.animator.GetBool("isFire"));
        Assert.Equal(-1f, gunner.transform.localScale.x);
        Host.Send(gunner.GetComponent<EnemyEvents>(), "SpawnBullet");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Host.Step();
        Assert.Equal(0, Count("Bullet(Clone)"));
        Host.Send(gunner.GetComponent<EnemyEvents>(), "IsInAttackWithPistolAnimation");
        Host.Step();
        Assert.True(gunner.animator.GetBool("isFire"));

        // One weapon hit kills the soldier: it plays doDeadRunBack, adds one normal kill to
        // PlayerPrefs, spawns one blood and one coin clone and disables its weapon collider.
        Host.SendToObject(soldier.gameObject, "OnTriggerEnter2D", level.Weapon);
        Host.Step();
        Assert.Contains("doDeadRunBack", soldier.animator.Triggers);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.ENEMIES_KILLED_NORMAL));
        Assert.Equal(1, Count("Blood(Clone)"));
        Assert.Equal(1, Count("Coin(Clone)"));
        Assert.False(soldier.weapon.GetComponent<Collider2D>().enabled);

        // A soldier made into a prefab fills all three spawner slots, so either choice gives a
        // Soldier clone at the only point, at x 30; two spawns make two clones, which
        // DeleteDeadBodies then clears.
        GameObject prefab = Host.MakePrefab(level.Soldier(0, false).gameObject);
        var spawner = new GameObject("SpawnPoint").AddComponent<SpawnPoint>();
        spawner.soldier = spawner.soldierHarbald = spawner.soldierPistol = prefab;
        spawner.spawnPoints = new List<Transform> { Child(spawner.gameObject, "Point", 30, 0) };
        Host.Step();
        spawner.SpawnEnemy();
        spawner.SpawnEnemy();
        Assert.Equal(2, Count("Soldier(Clone)"));
        spawner.DeleteDeadBodies();
        Host.Step();
        Assert.Equal(0, Count("Soldier(Clone)"));

        // The villager drops one moneybag within 1.1 s with no action from the player.
        GameObject villager = Put("Villager", 0, typeof(Animator), typeof(Villager));
        GameHost.Fill(villager.GetComponent<Villager>());
        Host.Run(1.1f);
        Assert.Equal(1, Count("Moneybag(Clone)"));

        // A guard at x -1 gets 0.3 s, then the player is moved to x 30; over the next 90 frames
        // the guard must never set isAttack.
        EnemyController guard = level.Soldier(-1, false);
        Host.Run(0.3f);
        level.Player.transform.position = new Vector3(30, level.Player.transform.position.y);
        bool attacked = false;
        for (int frame = 0; frame < 90; frame++)
        {
            Host.Step();
            attacked |= guard.animator.GetBool("isAttack");
        }
        Assert.False(attacked);
        Assert.Contains("start", villager.GetComponent<Animator>().Triggers);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TrapsSpearsSpikesBombsFallingGroundAndStoneBlocksStrike()
    {
        CampaignLayout level = Open("Level3");
        // The trap's only kinematic part is this log; the first step must make it non-kinematic.
        var log = new GameObject("Log").AddComponent<Rigidbody2D>();
        log.isKinematic = true;
        var trap = Put("Trap", 0).AddComponent<Trap>();
        trap.trapKinematicParts = new List<Transform> { log.transform };
        var spears = Put("Spears", 0).AddComponent<SpearsOnce>();
        spears.delays = new[] { 0.2f };
        var spikes = new GameObject("SpikeSphere").AddComponent<SpikeSphere>();
        spikes.ejectSound = new AudioClip { name = "spikesSound" };
        var bomb = new GameObject("Bomb").AddComponent<Bomb>();
        var ground = new GameObject("FallingGround").AddComponent<FallingGround>();
        // A second falling ground that gets no parts and no Fill is the control: at the end only
        // the filled one has been destroyed.
        var untouchedGround = new GameObject("UntouchedGround").AddComponent<FallingGround>();
        ground.gameObject.AddComponent<BoxCollider2D>();
        ground.parts = new GameObject("Parts");
        ground.parts.SetActive(false);
        // Six child parts are created with physics off and assigned to the part1 to part6 fields
        // by reflection; the first step shows the parts and hides the main part, and part1 is
        // simulating about two seconds later.
        for (int i = 1; i <= 6; i++)
        {
            var part = Child(ground.parts, "Part" + i, 0, 0).gameObject.AddComponent<Rigidbody2D>();
            part.simulated = false;
            typeof(FallingGround).GetField("part" + i).SetValue(ground, part.gameObject);
        }
        foreach (Component hazard in new Component[] { trap, spears, spikes, bomb, ground }) GameHost.Fill(hazard);
        Host.Step();
        Assert.False(log.isKinematic);
        Assert.Contains("sound", Sounds());
        Assert.True(ground.parts.activeSelf);
        Assert.False(ground.mainPart.activeSelf);

        // At 1.1 s the spears have started and the spike sphere is hidden; one second later its
        // spikes are out with the assigned sound; by 3.6 s the bomb has exploded into one
        // explosion clone.
        Host.Run(1.1f);
        Assert.Contains("start", spears.spears[0].Triggers);
        Assert.Contains("ejectSound", Sounds());
        Assert.True(spikes.spikes[0].GetBool("hidden"));
        Host.Run(1f);
        Assert.False(spikes.spikes[0].GetBool("hidden"));
        Assert.Contains("spikesSound", Sounds());
        Assert.True(ground.part1.GetComponent<Rigidbody2D>().simulated);
        Host.Run(1.5f);
        Assert.False(bomb);
        Assert.Equal(1, Count("explosionPrefab(Clone)"));
        Assert.Contains("bombSound", Sounds());

        // The rock is placed on the player, and two steps pass before its contact sound is
        // checked.
        var rock = new GameObject("Rock", typeof(BoxCollider2D)).AddComponent<SoundOnPlayerContact>();
        rock.soundOnPlayerContact = new AudioClip { name = "rockSound" };
        rock.transform.position = level.Player.transform.position;
        Host.Step();
        Host.Step();
        Assert.Contains("rockSound", Sounds());

        // The stone starts at y 5 and, with pointSelection 1, heads for the bottom point at y 0.5,
        // on the player, at speed 10; its KillOnContact kills the player with the spikes death.
        var chain = new GameObject("StoneBlockOnChain").AddComponent<StoneBlockOnChain>();
        chain.fallingPart = Put("Stone", 0);
        chain.fallingPart.transform.position = new Vector3(0, 5);
        chain.killOnContact = chain.fallingPart.AddComponent<KillOnContact>();
        chain.points = new[] { Child(chain.gameObject, "Top", 0, 5), Child(chain.gameObject, "Bottom", 0, 0.5f) };
        chain.pointSelection = 1;
        chain.moveSpeedDown = 10;
        chain.hitSound = new AudioClip { name = "stoneHitSound" };
        GameHost.Fill(chain);
        Host.Run(1f);
        Assert.False(level.Player.isAlive);
        Assert.Contains("doDeadSpikes1", level.Player.animator.Triggers);
        Assert.Contains("stoneHitSound", Sounds());
        Assert.False(ground);
        Assert.True(untouchedGround);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelScriptsRunTutorialFairiesPopupsLeverStairsPlatformsAndDestroyables()
    {
        // The Blue theme is what gives the popup its blue background later in this fact.
        CampaignLayout level = Open("Level3", Enums.BackgroundTheme.Blue);
        Image left = level.Image("CONTROLS_LEFT"), attack = level.Image("CONTROLS_ATTACK");
        var trigger1 = level.Wire(Put("Trigger1", 0).AddComponent<Trigger1>());
        var vase = Put("Vase1", 20, typeof(SpriteRenderer), typeof(Vase));
        Spawner(vase, level.Coin);
        GameHost.Fill(vase.GetComponent<Vase>());
        vase.AddComponent<OnVase1Destroyed>().trigger1 = trigger1.gameObject;
        level.Wire(vase.GetComponent<OnVase1Destroyed>());
        // The attack image is disabled before the first step so that the step shows Trigger1
        // enabling it again while hiding the left control.
        attack.enabled = false;
        Host.Step();
        Assert.False(left.enabled);
        Assert.True(attack.enabled);
        // Breaking the vase runs OnVase1Destroyed; after about five seconds the left control is
        // back and Trigger1 has been destroyed.
        Host.SendToObject(vase, "OnTriggerEnter2D", level.Weapon);
        Host.Run(5.1f);
        Assert.True(left.enabled);
        Assert.False(trigger1);

        var fairies = Put("Fairies", 0).AddComponent<Trigger_6_1>();
        // Vila makes an inactive fairy with an Animator; the fairy script activates them and shows
        // the white dialog within 2.1 s.
        GameObject Vila() { var vila = new GameObject("Vila", typeof(Animator)); vila.SetActive(false); return vila; }
        level.Wire(fairies).vila1 = Vila();
        fairies.vila2 = Vila();
        fairies.vila3 = Vila();
        Host.Step();
        Assert.False(left.enabled);
        Host.Run(2.1f);
        Assert.True(fairies.vila3.activeSelf && fairies.whiteDialog.activeSelf);
        Assert.Equal("Hey stop human! This is not a place for you!", fairies.whiteDialogText.text);
        // Over the next 48 s the scene activates magic, spending the stored energy, brings back
        // the controls and the energy counter, and destroys all three fairies.
        Host.Run(48f, 0.1f);
        Assert.Contains("matrixActivationSound", Sounds());
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_ENERGY_COLLECTED));
        Assert.True(left.enabled && level.Text("ENERGY_COUNTER").enabled);
        Assert.False(fairies.vila1 || fairies.vila2 || fairies.vila3);

        // The popup is built by hand, made into a prefab and shown for one second with the given
        // text; after 1.1 s both the popup clone and the action object are gone.
        var popupObject = new GameObject("Popup");
        var popup = popupObject.AddComponent<Popup>();
        popup.background = Child(popupObject, "Background", 0, 0).gameObject.AddComponent<Image>();
        popup.text = Child(popupObject, "Text", 0, 0).gameObject.AddComponent<Text>();
        popup.blue = Color.blue;
        var showPopup = Put("ShowPopUp", 0).AddComponent<ShowPopUpAction>();
        showPopup.popUpPrefab = Host.MakePrefab(popupObject);
        showPopup.textToShow = "Jump over the spikes!";
        showPopup.duration = 1;
        GameHost.Fill(showPopup);
        Host.Step();
        Host.Step();
        Popup shown = GameObject.Find("Popup(Clone)").GetComponent<Popup>();
        Assert.Equal("Jump over the spikes!", shown.text.text);
        Assert.Equal(Color.blue, shown.background.color);
        Host.Run(1.1f);
        Assert.False(shown || showPopup);

        // The lever at x 1 is tagged MechanicTrigger and drives the stairs; with the player in
        // reach, the action control replaces the attack control and the lever is tinted
        // usableObjectColor.
        var stairs = new GameObject("Stairs").AddComponent<Stairs>();
        stairs.startsParts = new GameObject("Steps", typeof(PolygonCollider2D));
        stairs.startsParts.transform.position = new Vector3(60, 0);
        Child(stairs.startsParts, "Step", 0, 0).gameObject.AddComponent<SpriteRenderer>();
        GameObject leverObject = Put("Lever", 1, typeof(Animator), typeof(UsableObjectHighlight));
        leverObject.tag = "MechanicTrigger";
        var lever = leverObject.AddComponent<MechanicTrigger>();
        lever.mechanizmWithAction = stairs.gameObject;
        lever.playerAnimationTrigger = "doPullLever";
        lever.actionDelay = 0.5f;
        lever.playerLeftPosition = Child(leverObject, "StandLeft", -0.5f, 0);
        GameHost.Fill(lever);
        GameHost.Fill(leverObject.GetComponent<UsableObjectHighlight>());
        var platform = new GameObject("MovingPlatform").AddComponent<MovingPlatform>();
        platform.platform = new GameObject("Platform");
        platform.platform.transform.position = new Vector3(70, 0);
        platform.points = new[] { Child(platform.gameObject, "A", 70, 0), Child(platform.gameObject, "B", 70, 3) };
        platform.moveSpeed = 2;
        GameHost.Fill(platform);
        var fence = new GameObject("Fence").AddComponent<Destroyable>();
        fence.destroyablePart = new GameObject("Plank", typeof(Rigidbody2D));
        GameHost.Fill(fence);
        Host.Step();
        Assert.True(level.Hud["CONTROLS_ACTION"].gameObject.activeSelf);
        Assert.False(attack.gameObject.activeSelf);
        Assert.Equal(GameDataManager.getInstance().usableObjectColor, leverObject.GetComponent<UsableObjectHighlight>().objectsToHighlight[0].color);
        // The action press moves the player to StandLeft at 1 - 0.5 = 0.5 and plays doPullLever;
        // after the 0.5 s delay the stairs are active with their collider enabled.
        level.Controls.ActionButtonPressed();
        Host.Step();
        level.Controls.ActionButtonUnpressed();
        Assert.Equal(0.5f, level.Player.transform.position.x);
        Assert.Contains("doPullLever", level.Player.animator.Triggers);
        Host.SendToObject(fence.gameObject, "OnTriggerEnter2D", level.Weapon);
        Host.Run(0.6f);
        Assert.True(stairs.stairsActive && stairs.startsParts.GetComponent<PolygonCollider2D>().enabled);
        Assert.Contains("doTrigger", leverObject.GetComponent<Animator>().Triggers);
        // Moving from y 0 toward y 3 at speed 2, the platform is between 1 and 1.4 after the 0.6 s
        // run.
        Assert.InRange(platform.platform.transform.position.y, 1f, 1.4f);
        // One weapon hit on the fence gives its plank a gravity scale of 2 and plays the axe hit
        // sound.
        Assert.Equal(2f, fence.destroyablePart.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Contains("axeHitSound", Sounds());
        Assert.Empty(Host.Errors);
    }
}
