/*
 * A persistent singleton that fetches the remote ad configuration once per run. Start requests it
 * with the package id and version, overwrites Create's defaults with the JSON, parses the nested
 * app id array and flags any newer version. It then takes the first entry of each app list and
 * downloads the ad images to disk. The ad URL for IconAd and InterstitialAd is set only when the
 * image was saved. Native callbacks can later replace the chosen apps or the version, and
 * Configuration() hands out defaults until the download finishes.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class WebConfigurator : MonoBehaviour
{
    public static string WEB_CONFIGURATION_URL = "http://ixmelix.com/apps/webconfigurator/android/api_v2.php";

    /// <summary>
    /// This is used only to keep a single instance across scenes.
    /// </summary>
    private static WebConfigurator instance;
    private static WebConfiguration config;

    public static WebConfiguration Configuration()
    {
        if (config == null)
        {
            config = WebConfiguration.Create();
        }

        return config;
    }

    void Awake()
    {
        if (AppSettings.PACKAGE_ID.Equals("com.ixmelix.game"))
        {
            Debug.LogError("GAME PACKAGE ID NOT SET!");
        }

        // A copy from a reloaded scene destroys its whole GameObject, so only the first instance
        // survives; the destroyed copy's Start never runs.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // If the config was already loaded in this run, the current config is kept and no request
        // is made.
        if (WebConfiguration.isLoadedFromWeb)
        {
            yield break;
        }

        // Defaults are recreated before the fetch, so fields missing from the JSON keep Create's
        // values.
        config = WebConfiguration.Create();

        // Example: package "a.b" and version 7 append "?app=a.b&v=7"; the values are appended as
        // they are.
        StringBuilder builder = new StringBuilder(WEB_CONFIGURATION_URL)
            .Append("?app=")
            .Append(AppSettings.PACKAGE_ID)
            .Append("&v=")
            .Append(AppSettings.THIS_APP_VERSION);
        string apiUrl = builder.ToString();

        Log.i("loading webconfiguration: " + apiUrl);
        WWW www = new WWW(apiUrl);
        yield return www;
        // A null error means success. On failure, config keeps Create's defaults and
        // isLoadedFromWeb stays false.
        if (www.error == null)
        {
            ProcessJson(www.text);
            OnWebconfigurationLoaded();
        }
        else
        {
            Log.w("WWW error: " + www.error);
            OnWebconfigurationError();
        }
    }

    private void ProcessJson(string json)
    {
        Log.i("processing json");
        Log.i("" + json);
        // FromJsonOverwrite only sets the fields present in the JSON and leaves the others as
        // Create set them.
        JsonUtility.FromJsonOverwrite(json, config);
      
        // appIdsJson holds a bare JSON array string, which JsonHelper wraps so JsonUtility can
        // parse it.
        if (config.appIdsJson != null)
        {
            config.appIds = JsonHelper.getJsonArray<WebConfiguration.AppIds>(config.appIdsJson);
        }

        Log.i("current app version: " + AppSettings.THIS_APP_VERSION + " vs " + config.currentAppVersion);
        // Example: server 12 against local 11 sets the update flag; an UpdateController in the
        // scene is told now, otherwise only the flag remains.
        if (config.currentAppVersion > AppSettings.THIS_APP_VERSION)
        {
            Log.i("update available");
            UpdateController.NEW_VERSION_AVAILABLE = true;
            UpdateController updateDialog = FindObjectOfType<UpdateController>();
            if (updateDialog != null)
            {
                Log.i("update dialog open");
                updateDialog.OnUpdateAvailable();
            }
        }

        // This is reached only if parsing did not throw, so the flag means that the JSON was
        // applied.
        WebConfiguration.isLoadedFromWeb = true;
    }

    private void OnWebconfigurationLoaded()
    {
        Log.i("OnWebconfigurationLoaded");

        if (Configuration().iconApps != null)
        {
            // The first entry of each list is used. An empty list clears the icon and interstitial
            // ids but gives the default more-apps id, and a null list leaves the current value.
            Configuration().iconAppId = Configuration().iconApps.Length > 0 ? Configuration().iconApps[0] : null;
        }

        if (Configuration().interstitialApps != null)
        {
            Configuration().interstitialAppId = Configuration().interstitialApps.Length > 0 ? Configuration().interstitialApps[0] : null;
        }

        if (Configuration().moreApps != null)
        {
            Configuration().moreAppsAppId = Configuration().moreApps.Length > 0 ? Configuration().moreApps[0] : AppSettings.MORE_APPS_DEFAULT_PACKAGE_ID;
        }

        //Load IconAd image from url
        if (Configuration().IconAdImageUrl() != null)
        {
            // Downloads start only when an app id is set, because the image URL is null otherwise.
            StartCoroutine(DownloadIconAd());
        }

        //Load InterstitialAd image from url
        if (Configuration().InterstitialImageUrl() != null)
        {
            StartCoroutine(DownloadInterstitialAd());
        }
    }

    //callback from native code where the native code should have chosen 3 apps, in this order: 0 = icon ad, 1 = interstitial ad, 2 = more apps
    public void OnAppsFiltered(string filteredApps)
    {
        if (filteredApps == null)
        {
            Log.w("no apps available: [null]");
            return;
        }

        Log.i("apps available: " + filteredApps);
        // Exactly three fields are expected, in the order icon, interstitial, more apps; fewer
        // leave the config unchanged, and an empty field clears its id or restores the default
        // more-apps id.
        string[] apps = filteredApps.Split(NativeHandler.SEPARATOR_PACKAGE);
        if (apps.Length < 3)
        {
            Log.i("filtered apps < 3. exit");
            return;
        }

        //icon app
        Configuration().iconAppId = string.IsNullOrEmpty(apps[0]) ? null : apps[0];
        if (Configuration().IconAdImageUrl() != null)
        {
            StartCoroutine(DownloadIconAd());
        }

        //interstitial
        Configuration().interstitialAppId = string.IsNullOrEmpty(apps[1]) ? null : apps[1];
        if (Configuration().InterstitialImageUrl() != null)
        {
            StartCoroutine(DownloadInterstitialAd());
        }

        //more apps
        Configuration().moreAppsAppId = string.IsNullOrEmpty(apps[2]) ? AppSettings.MORE_APPS_DEFAULT_PACKAGE_ID : apps[2];
    }

    //callback from native code with current app version name
    public void OnAppVersionUpdate(string versionName)
    {
        // versionName must be a plain integer such as "12"; int.Parse throws on "1.2".
        AppSettings.THIS_APP_VERSION = int.Parse(versionName);
    }

    public void OnTest()
    {
        GameController.AddXP(1000000);
    }

    IEnumerator DownloadIconAd()
    {
        Log.i("loading icon ad image from url: " + Configuration().IconAdImageUrl()); 
        WWW www = new WWW(Configuration().IconAdImageUrl());
        yield return www;
        if (www.error == null)
        {
            Log.i("IconAd is loaded");
            // The ad URL is published only if the image file was written, so a non-null IconAd.URL
            // follows a successful save.
            bool wasFileSaved = SaveTextureToFile(www.bytes, IconAd.ImagePath());
            if (wasFileSaved)
            {
                IconAd.URL = Configuration().IconAdUrl();
            }
            else
            {
                IconAd.URL = null;
            }

            // The controller, if one is in the scene, is notified only once IconAd reports it is
            // ready.
            if (IconAd.IsReady())
            {
                IconAdController controller = FindObjectOfType<IconAdController>();
                if (controller != null)
                {
                    controller.OnIconAdReady();
                }
            }
        }
        else
        {
            Log.w("IconAd is NOT loaded");
            IconAd.URL = null;
        }
    }

    IEnumerator DownloadInterstitialAd()
    {
        Log.i("loading interstitial ad image from url: " + Configuration().InterstitialImageUrl());
        WWW www = new WWW(Configuration().InterstitialImageUrl());
        yield return www;
        if (www.error == null)
        {
            Log.i("interstitial is loaded");
            // This follows the icon-ad path, but no controller is notified.
            bool wasFileSaved = SaveTextureToFile(www.bytes, InterstitialAd.ImagePath());
            if (wasFileSaved)
            {
                InterstitialAd.URL = Configuration().InterstitialAdUrl();
            }
            else
            {
                InterstitialAd.URL = null;
            }
        }
        else
        {
            Log.w("interstitial is NOT loaded");
            InterstitialAd.URL = null;
        }
    }

    //return true if file was saved
    private bool SaveTextureToFile(byte[] wwwBytes, string filename)
    {
        // Any exception while writing is logged and returned as false, so the caller clears the ad
        // URL instead of failing the coroutine.
        try
        {
            Log.i("saving file: " + filename);
            string filePath = Application.persistentDataPath + "/ixmelix";
            if (!System.IO.Directory.Exists(filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }
            System.IO.File.WriteAllBytes(filename, wwwBytes);
            return true;
        }
        catch (Exception e)
        {
            Log.e("error while saving file: " + e.Message);
            return false;
        }
    }

    private void OnWebconfigurationError()
    {
        Log.i("OnWebconfigurationError");
    }
}
