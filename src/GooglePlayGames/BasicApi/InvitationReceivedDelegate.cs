namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>Invited to play event listener.</summary>
    /// <remarks>
    /// Docs about using this can be found
    /// <a href="https://developers.google.com/games/services/android/turnbased#responding_to_an_invitation">here</a>.
    /// </remarks>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation,
        bool shouldAutoAccept);
}
