/*
 * Shows the stored money and XP in the main menu at start and on request, shows gift messages, and
 * loads the Multiplayer scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public Text lblMoney;
    public Text lblXP;

    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        lblMoney.text = "" + PrefsHelper.GetMoney();
        lblXP.text = "" + GameController.GetXP();
    }

    public void GiftConsumed(string message)
    {
        UIMessage.Show(message);
    }

    public void OnMultiplayerClicked()
    {
        SceneManager.LoadScene("Multiplayer");
    }
}
