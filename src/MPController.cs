using UnityEngine;

/// <summary>
/// The link to the multiplayer service: sign-in, leaderboard and invitations for the lobby menu.
/// </summary>
public class MPController
{
    public static MPController Instance = new MPController();

    public MPLobbyListener lobbyListener;

    // The inviter's name while an invitation waits for an answer.
    public string invitation;

    public void TrySilentSignIn()
    {
        Social.localUser.Authenticate(success => lobbyListener.OnSignInStatusUpdate(success));
    }

    public void SendScoreToLeaderboard(string id, int score)
    {
        Social.ReportScore(score, id, success => Log.i("score sent: " + success));
    }

    public void OnInvitationReceived(string playerName, int map)
    {
        invitation = playerName;
        lobbyListener.OnInvitationReceived(playerName, map);
    }

    public void DeclineInvitation()
    {
        invitation = null;
    }
}
