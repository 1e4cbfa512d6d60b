using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /** Visibility of an event. */
    public enum EventVisibility {
        Hidden = 1,
        Revealed = 2,

    }

    /// <summary>
    /// Interface for the Events facet of Google Play Games.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// The callback receives a status along with the event list.
        /// </summary>
        void FetchAllEvents(BasicApi.DataSource source,
            System.Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(BasicApi.DataSource source, string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is unsigned, so an event can only be moved forward.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
