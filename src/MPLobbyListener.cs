/// <summary>
/// Lobby-screen callbacks; MPController raises the sign-in and invitation ones.
/// </summary>
public interface MPLobbyListener
{
    void OnInvitationReceived(string playerName, int map);
    void OnLobbyStatusUpdate(string message);
    void OnGameStart();
    void OnGameSetupProgress(float progress);
    void OnSignInStatusUpdate(bool status);
    void OnGameCanceled();
}
