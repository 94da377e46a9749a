/*
 * Grants XP for a trip to an external page: a Reward method records the amount and a pending flag,
 * then opens a URL, and the next focus gain adds the amount as XP, tells the main menu and
 * refreshes the subscribe button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftsPanel : MonoBehaviour
{

    public Button btnSubscribe;

    private static string PREFS_YOUTUBE_SUPSCRIPTION = "youtube_supscription_awarded";
    private int rewardCoins;

    private bool rewardingActive;

    public void Show()
    {
        gameObject.SetActive(true);

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void RefreshPanelUI()
    {
        if (PrefsHelper.GetBool(PREFS_YOUTUBE_SUPSCRIPTION))
        {
            btnSubscribe.interactable = false;
        }
        else
        {
            btnSubscribe.interactable = true;
        }
    }

    public void RewardYoutubeSubscription(int coins)
    {
        Log.i("opening a reward: " + coins);
        rewardingActive = true;
        rewardCoins = coins;
        // The flag is stored before the page opens, so the RefreshPanelUI call after focus returns
        // disables the subscribe button.
        PrefsHelper.SetBool(PREFS_YOUTUBE_SUPSCRIPTION, true);
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
    }

    public void RewardYoutube(int coins)
    {
        Log.i("opening a reward: " + coins);
        rewardingActive = true;
        rewardCoins = coins;
        Application.OpenURL(WebConfigurator.Configuration().videoUrl);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        Log.i("getting focus");
        // The grant happens on the first focus gain after a Reward call, whatever happened on the
        // page; clearing the flag prevents repeat grants.
        if (focusStatus && rewardingActive)
        {
            ConsumeReward();
            rewardingActive = false;
            RefreshPanelUI();
        }
    }

    private void ConsumeReward()
    {
        Log.i("consuming a reward: " + rewardCoins);
        GameController.AddXP(rewardCoins);
        // The menu must exist in the scene, since the results are used without a null check.
        FindObjectOfType<MainMenuController>().GiftConsumed("Congrats! You claimed " + rewardCoins + " XP!");
        FindObjectOfType<MainMenuController>().UpdateUI();
        rewardCoins = 0;
    }
}
