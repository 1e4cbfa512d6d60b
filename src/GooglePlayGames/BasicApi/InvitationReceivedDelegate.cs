namespace GooglePlayGames.BasicApi
{
    /** Called when an invitation is received */
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
