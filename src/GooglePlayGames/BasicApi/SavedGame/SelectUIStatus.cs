namespace GooglePlayGames.BasicApi.SavedGame
{
    /** Values that define the status code associated with a callback. */
    public enum SelectUIStatus
    {
        /// <summary>
        /// Positive codes are normal outcomes, closing the UI included. Negative codes are errors.
        /// </summary>
        SavedGameSelected = 1,
        UserClosedUI = 2,

        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }
}
