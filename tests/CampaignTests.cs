/*
 * Drives campaign scenes through a test host: each fact opens a level layout, then presses
 * on-screen buttons and keys, sends animation-event messages by name and fires gameplay events. It
 * advances simulated time with Step and Run, then checks HUD text, PlayerPrefs counters, animator
 * flags and triggers, played sound names and clone counts. Values the level reads when it starts,
 * such as the stored energy or the lives skill, are set before Open is called. Most facts end by
 * asserting that the host logged no errors, which catches exceptions thrown inside component
 * callbacks that the other asserts would miss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static CampaignLayout;

/// <summary>Campaign level start, player controls, pickups, magic power and lives.</summary>
public class CampaignTests : GameTest
{
    [Fact]
    public void LevelStartSetsStateColourStartCheckpointLivesAndTutorialHud()
    {
        // Opening with the Red theme is what makes actualColor equal redColor, and a fresh level
        // shows one life and no energy.
        CampaignLayout level = Open("Level2", Enums.BackgroundTheme.Red);
        GameDataManager data = GameDataManager.getInstance();

        Assert.Equal(Enums.GameState.CAMPAIGN, GameManager.getInstance().getGameState());
        Assert.Equal(data.redColor, data.actualColor);
        Assert.Contains("doHookFall", level.Checkpoint.GetComponent<Animator>().Triggers);
        Assert.Equal("x 1", level.Text("LIFES_COUNT").text);
        Assert.Equal("x 0", level.Text("ENERGY_COUNTER").text);

        // The Level2 script is wired and stepped once so its start-up code runs; the OR fails if
        // any one of the three attack or energy widgets is still enabled.
        var level2 = level.Wire(new GameObject("Level2").AddComponent<Level2>());
        Host.Step();
        Assert.False(level2.attackButton.enabled || level2.energyIndicator.enabled || level2.energyText.enabled);

        // Levels 4 and 6 are reopened in the same fact to check that their scripts also hide the
        // energy icon and counter.
        level = Open("Level4");
        var level4 = level.Wire(new GameObject("Level4").AddComponent<Level4>());
        Host.Step();
        Assert.False(level4.energyIcon.enabled || level4.energyCount.enabled);
        level = Open("Level6");
        var level6 = level.Wire(new GameObject("Level6").AddComponent<Level6>());
        Host.Step();
        Assert.False(level6.energyIcon.enabled || level6.energyCount.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ButtonsAndKeysMoveTurnJumpAttackFireAndReload()
    {
        CampaignLayout level = Open("Level3");
        PlayerMovement player = level.Player;
        Animator animator = player.animator;

        // The run is checked as a distance window after half a second of holding right, not as an
        // exact position.
        level.Controls.RightButtonPressed();
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x, 1.5f, 2f);
        Assert.True(animator.GetBool("Running"));
        level.Controls.RightButtonUnpressed();
        // One frame of A must set localScale.x to -1, so turning is checked as a mirrored scale.
        Input.PressKey(KeyCode.A);
        Host.Step();
        Assert.Equal(-1f, player.transform.localScale.x);
        Input.ReleaseKey(KeyCode.A);
        Host.Step();

        level.Controls.UpButtonPressed();
        Host.Step();
        // The up button sets a vertical velocity of exactly 10 on that step; the velocity is
        // zeroed afterwards so the jump does not carry into the attack checks.
        Assert.Equal(10f, level.Body.velocity.y);
        Assert.True(animator.GetBool("IsJump"));
        level.Controls.UpButtonUnpressed();
        level.Body.velocity = Vector2.zero;

        Input.PressKey(KeyCode.Space);
        Host.Step();
        Assert.True(animator.GetBool("IsAttack"));
        // WeaponActivated must enable the weapon, and the playerAttacked and WeaponDeactivated
        // messages end the swing before 0.6 s passes, so the later fire presses start from an idle
        // player.
        Host.Send(player, "WeaponActivated");
        Assert.True(level.Weapon.enabled);
        Input.ReleaseKey(KeyCode.Space);
        Host.Send(player, "playerAttacked");
        Host.Send(player, "WeaponDeactivated");
        Host.Run(0.6f);

        // One ammo pickup gives a single bullet; the first fire press only triggers the pistol
        // reload, and the three reload events must arrive before the second press sets IsFire.
        GamePlayEventsManager.FireAmmoPickupEvent();
        level.Controls.FireButtonPressed();
        Host.Step();
        Assert.Contains("doLoadPistol", animator.Triggers);
        Host.Send(player, "AmmoStartLoading");
        Host.Send(player, "PlayReloadingSound");
        Host.Send(player, "AmmoLoaded");
        Assert.Contains("reloadingSound", Sounds());
        level.Controls.FireButtonPressed();
        Host.Step();
        Assert.True(animator.GetBool("IsFire"));
        // SpawnBullet creates the bullet clone, plays the pistol sound, spends the only bullet and
        // hides the first ammo icon, taking the count from 1 to 0.
        Host.Send(player, "SpawnBullet");
        Host.Step();
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Contains("pistolSound", Sounds());
        Assert.Equal(0, player.getBulletsCount());
        Assert.False(level.Image("AMMO_1").enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PickupsCountCoinsEnergyAndAmmoAndHitsSpawnLoot()
    {
        CampaignLayout level = Open("Level3");
        // The coin is created away from the player at x 5, left 0.3 s, then moved onto the player
        // so it is collected by contact rather than at spawn.
        GameObject coin = (GameObject)Object.Instantiate(level.Coin, new Vector3(5, 0.5f), Quaternion.identity);
        Host.Run(0.3f);
        coin.transform.position = level.Player.transform.position;
        Host.Run(0.5f);
        Assert.False(coin);
        Assert.Equal("x 1", level.Text("GOLD_COUNTER").text);
        Assert.Contains("coinPickupSound", Sounds());

        // Energy and an ammo box are placed at x 0, on the player, so one step collects both; the
        // box is gone at once, while the energy object is still there until roughly a second
        // later.
        GameObject energy = Put("Energy", 0, typeof(Energy));
        GameHost.Fill(energy.GetComponent<Energy>());
        GameObject ammo = AmmoBox();
        Host.Step();
        Assert.Equal("x 1", level.Text("ENERGY_COUNTER").text);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_ENERGY_COLLECTED));
        Assert.Equal(1, level.Player.getBulletsCount());
        Assert.True(level.Image("AMMO_1").enabled);
        Assert.False(ammo);
        Host.Run(1.1f);
        Assert.False(energy);
        Assert.Contains("pickupSound", Sounds());
        Assert.Contains("pickupAmmoSound", Sounds());

        // Vase, door and chest stand at x 20, 30 and 40, each with a coin spawner; every round
        // sends all three the player's weapon as a trigger and then waits 0.6 s.
        GameObject vase = Put("Vase", 20, typeof(SpriteRenderer), typeof(Vase));
        GameObject door = Put("Door", 30, typeof(Door));
        GameObject chest = Put("Chest", 40, typeof(Animator), typeof(Chest));
        foreach (GameObject loot in new[] { vase, door, chest }) Spawner(loot, level.Coin);
        // Random rotation is switched on for the chest so that the rotation check below proves
        // spawned coins still have no x or y rotation.
        chest.GetComponent<SpawnObjects>().randomRotation = true;
        GameHost.Fill(vase.GetComponent<Vase>());
        GameHost.Fill(door.GetComponent<Door>());
        GameHost.Fill(chest.GetComponent<Chest>());
        Host.Step();
        for (int hit = 0; hit < 3; hit++)
        {
            foreach (GameObject loot in new[] { vase, door, chest }) Host.SendToObject(loot, "OnTriggerEnter2D", level.Weapon);
            Host.Run(0.6f);
        }
        // The vase breaks at once, the door drops loot on each of its three hits and once more as
        // it breaks, the chest opens on its second hit and drops loot from the third.
        Assert.Equal(1 + 4 + 1, Count("Coin(Clone)"));
        Assert.All(Host.SceneObjects.Where(g => g.name == "Coin(Clone)"), c => Assert.True(c.transform.rotation.x == 0 && c.transform.rotation.y == 0));
        Assert.Contains("doOpen", chest.GetComponent<Animator>().Triggers);
        Assert.Contains("vaseDestroyedSound", Sounds());
        Assert.Contains("woodenObjectDestroyedSound", Sounds());
        // Five seconds later the broken door and vase have been removed; the chest is not checked.
        Host.Run(5f);
        Assert.False(door || vase);

        // The player's spawn prefab is dropped at x 50, away from the other loot; after two steps
        // it has played the moneybag sound and added one coin, taking the count from 6 to 7.
        Object.Instantiate(level.Player.GetComponent<SpawnObjects>().spawnObjectPrefab, new Vector3(50, 0.5f), Quaternion.identity);
        Host.Step();
        Host.Step();
        Assert.Contains("moneybagSound", Sounds());
        Assert.Equal(7, Count("Coin(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AVaseBreaksOnceWhateverHitsIt()
    {
        CampaignLayout level = Open("Level3");
        GameObject vase = Put("Vase", 20, typeof(SpriteRenderer), typeof(Vase));
        // With isTrigger off, the bullets reach the vase by collision; two shots must still give
        // exactly one coin.
        vase.GetComponent<BoxCollider2D>().isTrigger = false;
        Spawner(vase, level.Coin);
        GameHost.Fill(vase.GetComponent<Vase>());
        Host.Step();
        for (int shot = 0; shot < 2; shot++)
        {
            Object.Instantiate(level.Bullet, vase.transform.position, Quaternion.identity);
            Host.Step();
        }
        Assert.Equal(1, Count("Coin(Clone)"));
    }

    [Fact]
    public void TheLevelEndCompletesTheLevelForThePlayerOnly()
    {
        CampaignLayout level = Open("Level3");
        // The level end at x 3 first receives the weapon, which must not bank anything; the one
        // gold picked up beforehand reaches total coins only after the player runs into the
        // trigger.
        GameObject end = Put("LevelEnd", 3, typeof(LevelCompletedTrigger));
        GamePlayEventsManager.FireGoldPickupEvent();
        Host.SendToObject(end, "OnTriggerEnter2D", level.Weapon);
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS));
        level.Controls.RightButtonPressed();
        Host.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS));
    }

    [Fact]
    public void FourEnergyActivateMagicThatThrowsTheAxeCountsDownAndEnds()
    {
        // Four stored energy are set before the level opens, so the magic glow starts at full
        // alpha.
        PlayerPrefs.SetInt(UserDataManager.KEY_ENERGY_COLLECTED, 4);
        CampaignLayout level = Open("Level3");
        PlayerMovement player = level.Player;
        Assert.Equal(1f, level.Image("CONTROLS_MATRIX_GLOW").color.a);

        // Magic triggers on release: it spends all four energy, shows 0 on the counter, and one
        // second later time runs at half speed.
        level.Controls.MatrixButtonUnpressed();
        Assert.True(player.isMatrixActivated());
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_ENERGY_COLLECTED));
        Assert.Equal("x 0", level.Text("ENERGY_COUNTER").text);
        Assert.Contains("doActivation", player.energyAnimator.Triggers);
        Assert.Contains("matrixActivationSound", Sounds());
        Host.Run(1f);
        Assert.Equal(0.5f, Time.timeScale);

        // While magic is on, the weapon event throws a flying axe instead of swinging; the weapon
        // object is hidden until the axe is gone two seconds later.
        Host.Send(player, "WeaponActivated");
        Host.Step();
        Assert.Equal(1, Count("FlyingAxe(Clone)"));
        Assert.False(player.weapon.activeSelf);
        Assert.Contains("flyingSound", Sounds());
        Host.Run(2f);
        Assert.Equal(0, Count("FlyingAxe(Clone)"));
        Assert.True(player.weapon.activeSelf);
        // A fill between 0.01 and 0.8 shows the countdown is under way; five seconds on, magic has
        // ended, time scale is back to 1 and the progress image has faded to alpha 0.
        Assert.InRange(level.Image("CONTROLS_MATRIX_progress").fillAmount, 0.01f, 0.8f);

        Host.Run(5f);
        Assert.False(player.isMatrixActivated());
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("matrixDeactivationSound", Sounds());
        Assert.Equal(0f, level.Image("CONTROLS_MATRIX_progress").color.a);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CheckpointAddsALifeAndADeathRespawnsThere()
    {
        CampaignLayout level = Open("Level3");
        PlayerMovement player = level.Player;
        // The checkpoint sits at x 0 on the player and its respawn point is at x 20, so a respawn
        // shows as the player landing at 20.
        var checkpoint = Put("Checkpoint", 0, typeof(Animator)).AddComponent<CheckpointGillotine>();
        checkpoint.respawnPosition = Child(checkpoint.gameObject, "RespawnPosition", 20, 0);
        GameHost.Fill(checkpoint);
        Host.Run(0.6f);
        Assert.Same(checkpoint, GameManager.getInstance().getActualCheckpoint());
        Assert.Contains("start", level.Image("LIFES_ICON").GetComponent<Animator>().Triggers);
        Assert.Equal("x 2", level.Text("LIFES_COUNT").text);

        // Killing the player and then sending hideBody respawns it at the checkpoint after 0.6 s
        // and spends the added life: 1 start life plus 1 is 2, then back to 1.
        player.killPlayer();
        Assert.False(player.isAlive);
        Assert.Contains("doDead1", player.animator.Triggers);
        Assert.Contains("hurtSounds", Sounds());
        Host.Send(player, "hideBody");
        Host.Run(0.6f);
        Assert.Equal(20f, player.transform.position.x);
        Assert.Equal("x 1", level.Text("LIFES_COUNT").text);
        Assert.Contains("teleportSound", Sounds());
        player.showBody();
        Assert.True(player.isAlive);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LivesComeFromTheSkillACheckpointAddsOneOnceAndNoMoreLivesFiresBelowZero()
    {
        // The lives skill set to 3 replaces the single starting life seen in the first fact.
        UserDataManager.getInstance().setSkill(Enums.Skill.LIFES_COUNT, 3);
        CampaignLayout level = Open("Level3");
        Assert.Equal("x 3", level.Text("LIFES_COUNT").text);

        var checkpoint = Put("Checkpoint", 0, typeof(Animator), typeof(CheckpointGillotine));
        GameHost.Fill(checkpoint.GetComponent<CheckpointGillotine>());
        Host.Step();
        // The checkpoint is moved away and back onto the player so its trigger is entered again;
        // lives stay at 3 + 1 = 4, so a checkpoint adds a life only once.
        checkpoint.transform.position = new Vector3(10, 0);
        Host.Step();
        checkpoint.transform.position = new Vector3(0, 0.5f);
        Host.Step();
        Assert.Equal(4, GameDataManager.getInstance().getLifesLeft());

        int noMoreLives = 0;
        GamePlayEventsManager.NoMoreLifesEventDelegate count = () => noMoreLives++;
        GamePlayEventsManager.onNoMoreLifes += count;
        // Five deaths from four lives take the count 3, 2, 1, 0, -1; only the fifth, which goes
        // below zero, fires onNoMoreLifes and sets the noMoreLives flag.
        for (int death = 1; death <= 5; death++)
        {
            level.Player.showBody();
            level.Player.killPlayer();
            Host.Send(level.Player, "hideBody");
            Host.Run(0.6f);
            Assert.Equal(death == 5 ? 1 : 0, noMoreLives);
            Assert.Equal(death == 5, level.Player.animator.GetBool("noMoreLives"));
        }
        // The handler is removed from the static event so it does not keep counting in later
        // facts.
        GamePlayEventsManager.onNoMoreLifes -= count;
        Assert.Equal(-1, GameDataManager.getInstance().getLifesLeft());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MagicNeedsMoreThanThreeEnergyAndSpendsFour()
    {
        // Three energy is not enough; two pickups raise it to 5, the first release activates magic
        // and leaves 5 - 4 = 1, and a second release while active spends nothing and plays no
        // second activation sound.
        PlayerPrefs.SetInt(UserDataManager.KEY_ENERGY_COLLECTED, 3);
        CampaignLayout level = Open("Level3");
        level.Controls.MatrixButtonUnpressed();
        Assert.False(level.Player.isMatrixActivated());
        Assert.Equal(3, level.Player.getEnergyCollectedCount());

        GamePlayEventsManager.FireEnergyPickupEvent();
        GamePlayEventsManager.FireEnergyPickupEvent();
        level.Controls.MatrixButtonUnpressed();
        level.Controls.MatrixButtonUnpressed();
        Assert.True(level.Player.isMatrixActivated());
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_ENERGY_COLLECTED));
        Assert.Equal(1, Sounds().Count(s => s == "matrixActivationSound"));
    }

    [Fact]
    public void AmmoNeverPassesTheMaximum()
    {
        CampaignLayout level = Open("Level3");
        // Six pickups stop at five bullets, and a full player leaves an ammo box where it is.
        for (int i = 0; i < 6; i++) GamePlayEventsManager.FireAmmoPickupEvent();
        Assert.Equal(5, level.Player.getBulletsCount());

        GameObject box = AmmoBox();
        Host.Step();
        Assert.True(box);
        Assert.Equal(5, level.Player.getBulletsCount());
    }

    [Fact]
    public void AFallLongerThanTheLimitKillsUnlessMagicIsOn()
    {
        CampaignLayout level = Open("Level3");
        // Fall removes the ground, drops the body at 5 units per second for the given number of
        // frames, then restores the ground so the landing judges that fall.
        void Fall(int frames)
        {
            level.Ground.SetActive(false);
            level.Body.velocity = new Vector2(0, -5);
            for (int i = 0; i < frames; i++) Host.Step();
            level.Ground.SetActive(true);
            Host.Step();
            level.Body.velocity = Vector2.zero;
        }

        // A 48-frame fall is survived and, under magic, so is a 60-frame one; after 8 s magic is
        // over and 49 frames kills, which puts the limit between 48 and 49 frames at normal speed.
        Fall(48);
        Assert.True(level.Player.isAlive);
        for (int i = 0; i < 4; i++) GamePlayEventsManager.FireEnergyPickupEvent();
        level.Controls.MatrixButtonUnpressed();
        Fall(60);
        Assert.True(level.Player.isAlive);
        Host.Run(8f);
        Fall(49);
        Assert.False(level.Player.isAlive);
    }

    [Fact]
    public void AnImmortalPlayerIsNotKilledByKillOnContact()
    {
        CampaignLayout level = Open("Level3");
        GameObject spikes = Put("Spikes", 10, typeof(KillOnContact));
        // The spikes start at x 10 and are moved onto the player only after the immortal flag is
        // set; later they are moved away and back so that a fresh contact is tested with
        // immortality off.
        GamePlayEventsManager.FirePlayerImmortalEvent(true);
        Host.Step();
        spikes.transform.position = new Vector3(0, 0.5f);
        Host.Step();
        Assert.True(level.Player.isAlive);

        GamePlayEventsManager.FirePlayerImmortalEvent(false);
        spikes.transform.position = new Vector3(10, 0.5f);
        Host.Step();
        spikes.transform.position = new Vector3(0, 0.5f);
        Host.Step();
        Assert.False(level.Player.isAlive);
        Assert.Contains("doDeadSpikes1", level.Player.animator.Triggers);
    }
}
