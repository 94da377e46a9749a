/*
 * Routes ad breaks to a native Android class or an in-scene interstitial controller. Each On...
 * method records the current break and passes its configured ad type to ShowAd, which enforces a
 * gap of more than 40 seconds between shows. When no ad is shown, or the component is told the ad
 * closed or was not ready, SendCallback sends the break's callback message to the object named
 * "game".
 */
using System;
using UnityEngine;

public class NativeHandler : MonoBehaviour
{
    public static string TAG = "NativeHandler";

    public static char SEPARATOR_PACKAGE = ',';
    public static char SEPARATOR_ADS = '-';
    /// <summary>
    /// Records which break is in progress so SendCallback can pick the matching callback name; the
    /// field's default is MENU.
    /// </summary>
    public enum Break
    {
        MENU,
        GAME_ENTER,
        GAME,
        GAME_EXIT,
        MENU_EXIT
    }

    public static Break currentBreak;

    public static void ShowAdmobFirst()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.ixmelix.unity.NativeHandler");
            if (jc != null)
            {
                jc.CallStatic("showAdmobFirst");
            }
        }
        catch (Exception)
        {
            // If creating or calling the native class throws, the callback is sent at once so the
            // break still completes.
            SendCallback();
        }
    }

    public static void ShowFacebookFirst()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.ixmelix.unity.NativeHandler");
            if (jc != null)
            {
                jc.CallStatic("showFacebookFirst");
            }
        }
        catch (Exception)
        {
            SendCallback();
        }
    }

    public static void ToURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void ShareThisGame()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.ixmelix.unity.NativeHandler");
            if (jc != null)
            {
                jc.CallStatic("shareThisGame");
            }
        }
        catch (Exception)
        {
        }
    }

    public static void OnMenuBreak()
    {
        Log.i("OnMenuBreak");
        currentBreak = Break.MENU;
        ShowAd(WebConfigurator.Configuration().menuBreak);
    }

    public static void OnGameEnter()
    {
        Log.i("OnGameEnter");
        currentBreak = Break.GAME_ENTER;
        ShowAd(WebConfigurator.Configuration().gameEnterBreak);
    }

    public static void OnGameBreak()
    {
        Log.i("OnGameBreak");
        currentBreak = Break.GAME;
        ShowAd(WebConfigurator.Configuration().gameBreak);
    }

    public static void OnGameExit()
    {
        Log.i("OnGameExit");
        currentBreak = Break.GAME_EXIT;
        ShowAd(WebConfigurator.Configuration().gameExitBreak);
    }

    public static void OnMenuExit()
    {
        Log.i("OnMenuExit");
        currentBreak = Break.MENU_EXIT;
        ShowAd(WebConfigurator.Configuration().menuExitBreak);
    }

    public static void ShowRewardedAd()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.ixmelix.unity.NativeHandler");
            if (jc != null)
            {
                jc.CallStatic("showRewardedAd");
            }
        }
        catch (Exception ie)
        {
            // Unlike the interstitial paths, a failure here is only logged and no break callback
            // is sent.
            Log.e("ShowRewardedAd error: " + ie.Message);
        }
    }

    /// <summary>
    /// Starts at DateTime.MinValue, so the first ad request passes the time check.
    /// </summary>
    private static DateTime lastAdTime;

    private static void ShowAd(int webconfigBreak)
    {
        // The time check runs before the ad type is examined, so it also uses up the 40-second
        // slot when a branch then only sends the callback.
        if (IsTimeOK())
        {
            if (webconfigBreak == WebConfiguration.AD_ADMOB)
            {
                ShowAdmobFirst();
            }
            else if (webconfigBreak == WebConfiguration.AD_FACEBOOK)
            {
                ShowFacebookFirst();
            }
            else if (webconfigBreak == WebConfiguration.AD_IXMELIX)
            {
                ShowIxmelixOnly();
            }
            else
            {
                // An ad type other than the three known constants skips straight to the callback.
                SendCallback();
            }
        }
        else
        {
            SendCallback();
        }
    }

    private static void ShowIxmelixOnly()
    {
        // The in-scene controller is used only if present and ready; otherwise the callback is
        // sent.
        InterstitialAdController controller = FindObjectOfType<InterstitialAdController>();
        if (controller == null)
        {
            SendCallback();

        }
        else if (controller.IsReady())
        {
            controller.Show();
        }
        else
        {
            SendCallback();
        }
    }

    public void OnInterstitialClosed()
    {
        SendCallback();
    }

    public void OnAdsNotReady()
    {
        SendCallback();
    }

    public static void SendCallback()
    {
        string target = null;
        // Each enum value has a case, so target stays null only for an out-of-range value.
        switch (currentBreak)
        {
            case Break.MENU:
                target = "OnMenuBreakCallback";
                break;
            case Break.GAME_ENTER:
                target = "OnGameEnterCallback";
                break;
            case Break.GAME:
                target = "OnGameBreakCallback";
                break;
            case Break.GAME_EXIT:
                target = "OnGameExitCallback";
                break;
            case Break.MENU_EXIT:
                target = "OnMenuExitCallback";
                break;
        }
        GameObject game = GameObject.Find("game");
        if (game != null && target != null)
        {
            Log.i("sending callback: " + target);
            // Nothing is sent if no object named "game" is found.
            game.SendMessage(target);
        }
    }

    static bool IsTimeOK()
    {
        DateTime currentTime = DateTime.UtcNow;

        // More than 40 seconds must pass: with the last ad at t=100 s, a call at t=130 s fails and
        // leaves lastAdTime unchanged, while one at t=141 s passes and resets it.
        bool result = (currentTime.Subtract(lastAdTime).TotalSeconds > 40);
        Log.i("showAd=" + result + "; current time: " + currentTime + ", last ad shown at: " + lastAdTime);
        if (result)
        {
            lastAdTime = currentTime;
        }
        return result;
    }
}
