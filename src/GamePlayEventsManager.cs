/*
 * Static hub for gameplay notifications such as death, respawn, pickups, matrix toggling,
 * immortality, checkpoints, running out of lives, level completion and enemy kills. Each event has
 * its own delegate type, a public static field for handlers and a Fire method that invokes it.
 * Only FirePlayerRespawnedEvent and FireEnemyKilledEvent check for subscribers first. Every other
 * Fire method needs at least one handler attached before it is called.
 */
using UnityEngine;

public class GamePlayEventsManager : MonoBehaviour {
    public delegate void PlayerKilledEventDelegate ();

    public delegate void PlayerRespawnedEventDelegate ();

    public delegate void GoldPickupEventDelegate ();

    public delegate void EnergyPickupEventDelegate ();

    public delegate void AmmoPickupEventDelegate ();

    public delegate void MatrixActivationEventDelegate ();

    public delegate void MatrixDeactivationEventDelegate ();

    public delegate void PlayerImmortalEventDelegate (bool immortal);

    public delegate void CheckpointReachedEventDelegate ();

    public delegate void NoMoreLifesEventDelegate ();

    public delegate void LevelCompletedEventDelegate ();

    public delegate void EnemyKilledEventDelegate ();


    public static PlayerKilledEventDelegate onPlayerKilled;
    public static PlayerRespawnedEventDelegate onPlayerRespawned;
    public static GoldPickupEventDelegate onGoldPickup;
    public static EnergyPickupEventDelegate onEnergyPickup;
    public static AmmoPickupEventDelegate onAmmoPickup;
    public static MatrixActivationEventDelegate onMatrixActivation;
    public static MatrixDeactivationEventDelegate onMatrixDeactivation;
    public static PlayerImmortalEventDelegate onPlayerImmortal;
    public static CheckpointReachedEventDelegate  onCheckpointReached;
    public static NoMoreLifesEventDelegate onNoMoreLifes;
    public static LevelCompletedEventDelegate onLevelCompleted;
    public static EnemyKilledEventDelegate onEnemyKilled;



    public static void FirePlayerKilledEvent () {
        // There is no null check here, so this throws NullReferenceException if nothing has
        // subscribed to onPlayerKilled.
        onPlayerKilled ();
    }

    public static void FirePlayerRespawnedEvent () {
        // Returns without effect when no handler is attached, so respawn can be fired before any
        // listener subscribes.
        if (onPlayerRespawned != null) {
            onPlayerRespawned ();
        }
    }

    public static void FireGoldPickupEvent () {
        onGoldPickup ();
    }

    public static void FireEnergyPickupEvent () {
        onEnergyPickup ();
    }

    public static void FireAmmoPickupEvent () {
        onAmmoPickup ();
    }

    public static void FireMatrixActivationEvent () {
        onMatrixActivation ();
    }

    public static void FireMatrixDeactivationEvent () {
        onMatrixDeactivation ();
    }

    public static void FirePlayerImmortalEvent (bool immortal) {
        // Passes the flag to every handler, so one event covers both entering and leaving
        // immortality.
        onPlayerImmortal(immortal);
    }

    public static void FireCheckpointReachedEvent () {
        onCheckpointReached();
    }

    public static void FireNoMoreLifesEvent () {
        onNoMoreLifes ();
    }

    public static void FireLevelCompletedEvent ()
    {
        onLevelCompleted ();
    }

    public static void FireEnemyKilledEvent () {
        // Checked like the respawn event, so kills can be reported when no listener is present.
        if (onEnemyKilled != null) {
            onEnemyKilled();
        }
    }
}
