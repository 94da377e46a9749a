/*
 * Main-menu component that acts as the multiplayer lobby listener: it shows an invitation panel
 * when an invite arrives and routes the player's accept or decline choice. Start wires both
 * buttons, registers with MPController and tries a silent sign-in, and a successful sign-in posts
 * the current XP to a leaderboard. Accepting sets the static INVITATION_ACCEPTED flag and calls
 * MainMenuController.OnMultiplayerClicked on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPMainMenu : MonoBehaviour, MPLobbyListener
{
    public GameObject panelInvitation;
    public Text invitationMessage;
    public Button btnAccept;
    public Button btnDecline;
    /// <summary>
    /// Public and static, so the flag is readable without a reference to this menu instance.
    /// </summary>
    public static bool INVITATION_ACCEPTED = false;

    // Use this for initialization
    void Start()
    {
        btnAccept.onClick.AddListener(() => { AcceptInvitation(); });
        btnDecline.onClick.AddListener(() => { DeclineInvitation(); });

        // Set before TrySilentSignIn so this listener is in place when sign-in status is reported.
        MPController.Instance.lobbyListener = this;

        // Try to Silent SignIn
        MPController.Instance.TrySilentSignIn();
    }
    
    public void OnInvitationReceived(string playerName, int map)
    {
        PlayerSelection.Instance.map = map;
        invitationMessage.text = playerName.ToUpper() + " " + Localizator.Instance().GetString(LANG.Key.WANTS_TO_PLAY_WITH_YOU) + "!\n" + Localizator.Instance().GetString(LANG.Key.ACCEPT) + "?";
        panelInvitation.SetActive(true);
    }

    public void OnLobbyStatusUpdate(string message)
    {
      
    }

    public void OnGameStart()
    {
    }

    public void OnGameSetupProgress(float progress)
    {
    }

    public void OnSignInStatusUpdate(bool status)
    {
        // Send score to leaderboard
        if (status)
            MPController.Instance.SendScoreToLeaderboard("YOUR_LEADERBOARD_ID", GameController.GetXP());
    }

    public void AcceptInvitation()
    {
        INVITATION_ACCEPTED = true;
        panelInvitation.SetActive(false);
        GetComponent<MainMenuController>().OnMultiplayerClicked();
    }

    public void DeclineInvitation()
    {
        INVITATION_ACCEPTED = false;
        panelInvitation.SetActive(false);
        MPController.Instance.DeclineInvitation();
    }

    void OnDestroy()
    {
        // Clears the reference so the controller no longer points at this destroyed menu.
        MPController.Instance.lobbyListener = null;
    }

    public void OnGameCanceled()
    {
    }
}
