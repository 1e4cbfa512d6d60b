/*
 * Declares the cloud saved-game operations, each reporting back through a callback except Delete,
 * which has none. A save is opened by filename either with automatic conflict resolution by a
 * ConflictResolutionStrategy or with manual resolution through a ConflictCallback. Either way the
 * caller receives an ISavedGameMetadata, the type that ReadBinaryData, CommitUpdate and Delete
 * take.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /** An interface that defines a client that is capable of using saved games to store information
     *  in the cloud.
     */
    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(
            string filename,
            DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Unlike the automatic variant, this one takes two callbacks: one invoked on a conflict
        /// and one when the open completes.
        /// </summary>
        void OpenWithManualConflictResolution(
            string filename,
            DataSource source,
            bool prefetchDataOnConflict,
            ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(
            ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// The uint parameter rules out a negative maximum count at compile time.
        /// </summary>
        void ShowSelectSavedGameUI(
            string uiTitle,
            uint maxDisplayedSavedGames,
            bool showCreateSaveUI,
            bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// The completion callback gets a metadata object back, which callers use for any later
        /// operation on this save.
        /// </summary>
        void CommitUpdate(
            ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void FetchAllSavedGames(
            DataSource source,
            Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        void Delete(ISavedGameMetadata metadata);
    }
}
