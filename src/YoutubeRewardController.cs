/*
 * Grants XP when the app regains focus after the button opened the configured video, provided more
 * than 15 seconds have passed. A click records the deadline and sets a flag. OnApplicationFocus
 * then either consumes the reward or shows a watch-to-the-end message, and clears the flag either
 * way. ConsumeReward adds the XP, refreshes the main menu and sets reward to 0, so later returns
 * grant 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class YoutubeRewardController : MonoBehaviour
{
    public int reward = 200;

    public Button youtube;

    public bool youtubeClicked;
    private DateTime validAfterTime;

    void Start()
    {
        youtube.onClick.AddListener(() =>
        {
            OnYoutubeClicked();
        }
        );
    }

    public void OnYoutubeClicked()
    {
        Log.i("clicked");
        validAfterTime = DateTime.Now.AddSeconds(15);

        youtubeClicked = true;
        Application.OpenURL(WebConfigurator.Configuration().videoUrl);
    }

    bool IsTimeValid()
    {
        // The comparison is strict, so returning exactly at the deadline still counts as too
        // early.
        return DateTime.Now.CompareTo(validAfterTime) > 0;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        Log.i("getting focus");

        if (focusStatus && youtubeClicked)
        {
            Log.i("Returning from youtube...");

            if(IsTimeValid())
            {
                Log.i("Time valid. Consuming reward...");

                ConsumeReward();
            }
            else
            {
                Log.i("Time NOT valid!");
                UIMessage.Show(Localizator.Instance().GetString(LANG.Key.WATCH_VIDEO_TILL_THE_END));

            }

            youtubeClicked = false;
        }
    }

    void ConsumeReward()
    {
        Log.i("consuming a reward: " + reward);

        GameController.AddXP(reward);
        UIMessage.Show(Localizator.Instance().GetString(LANG.Key.EARNED_XP) + ": " + reward);
        FindObjectOfType<MainMenuController>().UpdateUI();
        reward = 0;
    }

}
