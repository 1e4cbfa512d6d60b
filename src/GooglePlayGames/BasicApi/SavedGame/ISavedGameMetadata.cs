/*
 * Describes one saved game through getters only, so this interface lets callers read these values
 * but not change them.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /** Information about a saved game. */
    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }
}
