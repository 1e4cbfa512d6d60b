namespace GooglePlayGames.BasicApi.SavedGame
{
    /** Values used for the saved game operations. */
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// Success is the only positive value. Every error is negative.
        /// </summary>
        Success = 1,

        TimeoutError = -1,

        InternalError = -2,

        AuthenticationError = -3,

        BadInputError = -4
    }

    
}
