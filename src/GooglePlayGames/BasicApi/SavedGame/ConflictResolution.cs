namespace GooglePlayGames.BasicApi.SavedGame
{
    /** Used to determine the strategy uses to resolve changes in case of a conflict */
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// This value is 0, so an unset strategy field means this strategy.
        /// </summary>
        UseLongestPlaytime = 0,

        UseOriginal = 1,

        UseUnmerged = 2,

        /// <summary>
        /// The conflict goes to the caller instead of the library picking a side.
        /// </summary>
        UseManual = 3,

        UseLastKnownGood = 4,

        UseMostRecentlySaved = 5
    }

    /** An interface that is used when resolving conflicts on the device */
    public interface IConflictResolver
    {
        /** Identify which metadata to use to resolve the conflict */
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

        /** Specify the metadata and data to use to resolve the conflict */
        void ResolveConflict(
            ISavedGameMetadata chosenMetadata,
            SavedGameMetadataUpdate metadataUpdate,
            byte[] updatedData);
    }
}
