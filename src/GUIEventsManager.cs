/*
 * Static hub for UI notifications. Each event has a delegate type, a public static field that
 * listeners add handlers to, and a Fire method that invokes that field. Because everything is
 * static, any code can subscribe or fire without a component instance.
 */
using UnityEngine;

public class GUIEventsManager : MonoBehaviour {
    public delegate void CounterFinishedEventDelegate(Enums.Counters counter);

    public delegate void SkillIncrementEventDelegate(Enums.Skill skill);

    public delegate void SkillDecrementEventDelegate(Enums.Skill skill);

    public delegate void LifeBoughtEventDelegate();

    public delegate void AddWatchedEventDelegate();

    public delegate void LanguageChangedEventDelegate(Enums.Language language);

    public delegate void AdsRemovedEventDelegate();

    public delegate void RespawnEventDelegate();


    public static CounterFinishedEventDelegate onCounterFinished;
    public static SkillIncrementEventDelegate onSkillIncremented;
    public static SkillDecrementEventDelegate onSkillDecremented;
    public static LifeBoughtEventDelegate onLifeBought;
    public static AddWatchedEventDelegate onAddWatched;
    public static LanguageChangedEventDelegate onLanguageChanged;
    public static AdsRemovedEventDelegate onAdsRemoved;
    public static RespawnEventDelegate onRespawn;

    public static void FireCounterFinishedEvent (Enums.Counters counter) {
        // The null check makes this call return quietly when no handler is subscribed.
        if (onCounterFinished != null) {
            onCounterFinished (counter);
        }
    }

    /// <summary>
    /// This call has no null check, so firing with no subscriber throws NullReferenceException, as
    /// do all the Fire methods below. Invoking a multicast delegate runs its handlers in
    /// subscription order, and an exception in one handler stops the ones after it.
    /// </summary>
    public static void FireSkillIncrementEvent (Enums.Skill skill) {
        onSkillIncremented (skill);
    }

    public static void FireSkillDecrementEvent (Enums.Skill skill) {
        onSkillDecremented (skill);
    }

    public static void FireLifeBoughtEvent () {
        onLifeBought ();
    }

    public static void FireAddWatchedEvent () {
        onAddWatched ();
    }

    public static void FireLanguageChangedEvent (Enums.Language language) {
        onLanguageChanged (language);
    }

    public static void FireAdsRemovedEvent () {
        onAdsRemoved ();
    }

    public static void FireRespawnEvent () {
        onRespawn ();
    }
}
