using System;
using UnityEngine;

[Serializable]
public class WebConfiguration
{
    /// <summary>
    /// Static, so it is shared by every instance. Create resets it to false, and WebConfigurator
    /// sets it after a parsed response.
    /// </summary>
    public static bool isLoadedFromWeb;                         //true if loaded

    /// <summary>
    /// These are the values of the five ad fields below.
    /// </summary>
    public static int AD_DISABLED = 0;                          //public constants
    public static int AD_ADMOB = 1;
    public static int AD_FACEBOOK = 2;
    public static int AD_IXMELIX = 3;

    public static string AD_IMAGES_URL = "http://ixmelix.com/apps/webconfigurator/ads_480x320/";

    public int menuBreak;   //JSON FIELD: 0 = ad disabled, 1 = admob, 2 = facebook, 3 = ixmelix
    public int gameEnterBreak;  //JSON FIELD: 0 = ad disabled, 1 = admob, 2 = facebook, 3 = ixmelix
    public int gameBreak;   //JSON FIELD: 0 = ad disabled, 1 = admob, 2 = facebook, 3 = ixmelix
    public int gameExitBreak;   //JSON FIELD: 0 = ad disabled, 1 = admob, 2 = facebook, 3 = ixmelix
    public int menuExitBreak;   //JSON FIELD: 0 = ad disabled, 1 = admob, 2 = facebook, 3 = ixmelix

    public string[] iconApps;    //JSON FIELD: array of apps for displaying IconAd
    public string[] interstitialApps;    //JSON FIELD: array of apps for displaying interstitial/fullscreen ad
    public string[] moreApps;    //JSON FIELD: array of apps for displaying MoreApps button

    /// <summary>
    /// Compared with AppSettings.THIS_APP_VERSION. A larger value marks an update as available.
    /// </summary>
    public int currentAppVersion;   //JSON FIELD: App version, useful to force update for users

    /// <summary>
    /// Holds a JSON array inside a string. WebConfigurator parses it into appIds with JsonHelper.
    /// </summary>
    public string appIdsJson;       //JSON FIELD: json string att that contains the Android IDs of this game
    public AppIds[] appIds;         //parsed Android IDs of this game after parsing appIdsJson

    public string videoUrl;         //JSON FIELD: general video tutorial youtube url

    /// <summary>
    /// These three are not read from the JSON directly. They are taken from the first entry of the
    /// arrays above, or set by the native filter callback.
    /// </summary>
    public string iconAppId;            //(internal use) String representing the "packageId" of the application to be advertised with IconAd
    public string interstitialAppId;    //(internal use) String representing the "packageId" of the application to be advertised with interstitial/fullscreen ad
    public string moreAppsAppId;        //(internal use) String representing the "packageId" of the application used to redirect to the "MoreGames" from this MoreGamesButton

    [Serializable]
    public class AppIds
    {
        public string packageId;    //this game package id 
        public string storeId;      //corresponding ID in the store chosen
    }

    //create basic configuration
    public static WebConfiguration Create()
    {
        // These defaults apply until a response overwrites them: no ads in the menu, and ads at
        // the three game breaks.
        WebConfiguration config = new WebConfiguration();
        isLoadedFromWeb = false;
        config.menuBreak = AD_DISABLED;
        config.gameEnterBreak = AD_ADMOB;
        config.gameBreak = AD_ADMOB;
        config.gameExitBreak = AD_ADMOB;
        config.menuExitBreak = AD_DISABLED;
        config.moreAppsAppId = AppSettings.MORE_APPS_DEFAULT_PACKAGE_ID;
        config.videoUrl = "https://www.youtube.com/watch?v=5CpJK7NPcls";
        return config;
    }

    public string InterstitialAdUrl()
    {
        // A null id gives a null URL, which means there is no ad to show.
        if (interstitialAppId == null)
        {
            return null;
        }

        return "https://play.google.com/store/apps/details?id=" + interstitialAppId;
    }

    public string InterstitialImageUrl()
    {
        if (interstitialAppId == null)
        {
            return null;
        }

        return AD_IMAGES_URL + interstitialAppId + ".jpg";
    }

    public string IconAdUrl()
    {
        if (iconAppId == null)
        {
            return null;
        }

        return "https://play.google.com/store/apps/details?id=" + iconAppId;
    }

    public string IconAdImageUrl()
    {
        if (iconAppId == null)
        {
            return null;
        }

        return AD_IMAGES_URL + iconAppId + ".jpg";
    }

    public string MoreAppsUrl()
    {
        // Without an id, this falls back to a store search for the publisher's apps instead of a
        // product page.
        if (moreAppsAppId == null)
        {
            return "market://search?q=pub:ixmelix";
        }
        
        return "https://play.google.com/store/apps/details?id=" + moreAppsAppId;
    }

    //returns the storeId given the packageId if found, null otherwise (WARNING: take care that if GOOGLE_PLAY your storeId is exactly the same as packageId!)
    private string GetStoreId(string packageId)
    {
        Log.i("getting storeID for: " + packageId);
        // appIds is only filled when the response contained appIdsJson.
        if (appIds == null)
        {
            return null;
        }

        for (int i = 0; i < appIds.Length; i++)
        {
            Log.i("checking: " + appIds[i].packageId + ", storeId=" + appIds[i].storeId);
            // Ordinal, case-sensitive match. The first matching entry wins.
            if (packageId.Equals(appIds[i].packageId))
            {
                return appIds[i].storeId;
            }
        }
        Log.i("not found");
        return null;
    }
}
