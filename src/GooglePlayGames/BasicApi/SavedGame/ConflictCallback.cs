using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /** Delegate that is provided when a conflict is resolved */
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}
