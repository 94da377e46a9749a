/*
 * Tests the web configuration, ad and update flows against a local HTTP server. The constructor
 * points the configuration and ad image URLs at that server, serves one three-byte picture for
 * both ad images and puts static state back to fixed values. Menu builds a configurator and an
 * update controller, and SavedInterstitial loads a configuration with one interstitial app and
 * waits until that ad is ready. The tests then drive native callbacks, button clicks and a scene
 * reload, and check the parsed configuration, the opened URLs and which panels are active.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WebConfigTests : EngineTest, IDisposable
{
    /// <summary>
    /// Each test instance gets its own server, disposed in Dispose after the base teardown.
    /// </summary>
    readonly LocalServer server = new LocalServer();
    /// <summary>
    /// Served as both ad images, so sprite textures and the saved icon file can be compared byte
    /// for byte with these three bytes.
    /// </summary>
    static readonly byte[] Picture = { 1, 2, 3 };

    /// <summary>
    /// Appends one word per callback, so got records both which break callbacks ran and in what
    /// order.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public string got = "";
        void OnGameEnterCallback() => got += "enter ";
        void OnGameBreakCallback() => got += "game ";
        void OnMenuBreakCallback() => got += "menu ";
    }

    /// <summary>
    /// Static settings outlive a single test, so every one the tests read is set back here; the
    /// private fields config and lastAdTime are reached by reflection.
    /// </summary>
    public WebConfigTests()
    {
        WebConfigurator.WEB_CONFIGURATION_URL = server.Url + "/api";
        WebConfiguration.AD_IMAGES_URL = server.Url + "/ads/";
        server.Responses["/ads/icon.jpg"] = server.Responses["/ads/inter.jpg"] = Picture;
        WebConfiguration.isLoadedFromWeb = UpdateController.NEW_VERSION_AVAILABLE = false;
        IconAd.URL = InterstitialAd.URL = null;
        AppSettings.THIS_APP_VERSION = 1;
        Reset(typeof(WebConfigurator), "config", null);
        Reset(typeof(NativeHandler), "lastAdTime", DateTime.MinValue);
    }

    public new void Dispose() { base.Dispose(); server.Dispose(); }

    /// <summary>
    /// If the name matches no private static field, GetField returns null and SetValue throws
    /// NullReferenceException.
    /// </summary>
    static void Reset(Type t, string field, object v) => t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, v);

    void Config(string json) => server.Responses["/api"] = Encoding.UTF8.GetBytes(json);

    /// <summary>
    /// Both components are made inside one Load callback, and the dialog starts inactive so a later
    /// activeSelf check shows the update controller turned it on.
    /// </summary>
    static WebConfigurator Menu(out UpdateController update)
    {
        WebConfigurator web = null;
        UpdateController u = null;
        EngineLoop.Load(() =>
        {
            web = Make<WebConfigurator>();
            u = Make<UpdateController>();
            u.updateDialog = new GameObject();
            u.updateDialog.SetActive(false);
            u.btnUpdate = Make<Button>();
        });
        update = u;
        return web;
    }

    void SavedInterstitial()
    {
        Config("{\"interstitialApps\":[\"inter\"]}");
        Make<WebConfigurator>();
        RunUntil(InterstitialAd.IsReady);
    }

    [Fact]
    public void WebConfigurationLoadsAdsAndOffersTheUpdate()
    {
        // appIdsJson is itself a JSON string, hence the doubly escaped quotes; currentAppVersion 2
        // is above the THIS_APP_VERSION of 1 set in the constructor.
        Config("{\"gameBreak\":3,\"iconApps\":[\"icon\"],\"interstitialApps\":[\"inter\"],\"currentAppVersion\":2," +
            "\"appIdsJson\":\"[{\\\"packageId\\\":\\\"p\\\",\\\"storeId\\\":\\\"s\\\"}]\"}");
        var first = Menu(out UpdateController update);
        var icon = Make<IconAdController>();
        icon.iconAd = Make<Button>();
        icon.iconAd.gameObject.SetActive(false);
        // The icon button starts inactive, so its activation marks the icon ad as loaded.
        RunUntil(() => icon.iconAd.gameObject.activeSelf && InterstitialAd.IsReady());

        var c = WebConfigurator.Configuration();
        // gameEnterBreak is absent from the JSON, so the expected 1 is the value kept for a
        // missing key.
        Assert.Equal(new[] { 3, 1 }, new[] { c.gameBreak, c.gameEnterBreak });
        Assert.Equal("s", c.appIds[0].storeId);
        Assert.Null(c.moreAppsAppId);
        Assert.Contains(server.Requests, r => r.query == "?app=" + AppSettings.PACKAGE_ID + "&v=1");
        Assert.Equal(Picture, File.ReadAllBytes(IconAd.ImagePath()));
        Assert.True(update.updateDialog.activeSelf);
        icon.iconAd.onClick.Invoke();
        update.btnUpdate.onClick.Invoke();
        // The expected order follows the clicks: first the icon ad URL with its referrer, then the
        // store URL.
        Assert.Equal(new[] { c.IconAdUrl() + "&referrer=utm_source%3DiconAd", AppSettings.GetThisAppStoreUrl() }, Application.openedUrls);

        // After the reload a second configurator is made; it evaluates as false, as a destroyed
        // Unity object does, while the first stays alive.
        SceneManager.LoadScene("menu");
        var second = Menu(out update);
        EngineLoop.Frame();
        Assert.True(first && !second);
        Assert.True(update.updateDialog.activeSelf);
    }

    [Fact]
    public void ServerDownKeepsDefaultsAndNativeCallbacksFilterApps()
    {
        // The server is disposed as soon as its Url is read, leaving an address nothing listens
        // on.
        using (var down = new LocalServer()) WebConfigurator.WEB_CONFIGURATION_URL = down.Url;
        var web = Make<WebConfigurator>();
        EngineLoop.Frame();
        // The pause between frames gives the failing request time to end before the defaults are
        // checked.
        Thread.Sleep(500);
        EngineLoop.Frame();
        var c = WebConfigurator.Configuration();
        Assert.Equal(1, c.gameBreak);
        Assert.False(WebConfiguration.isLoadedFromWeb);

        // Three fields map to iconAppId, interstitialAppId and moreAppsAppId, an empty field
        // giving null; this two-field message leaves iconAppId null.
        web.SendMessage("OnAppsFiltered", "icon,inter");
        Assert.Null(c.iconAppId);
        web.SendMessage("OnAppsFiltered", "icon,,more");
        RunUntil(IconAd.IsReady);
        Assert.Equal(new[] { "icon", null, "more" }, new[] { c.iconAppId, c.interstitialAppId, c.moreAppsAppId });
        // Unknown first app and empty fields clear the icon URL and moreAppsAppId.
        web.SendMessage("OnAppsFiltered", "gone,,");
        RunUntil(() => IconAd.URL == null);
        Assert.Null(c.moreAppsAppId);
        web.SendMessage("OnAppVersionUpdate", "7");
        Assert.Equal(7, AppSettings.THIS_APP_VERSION);
    }

    [Fact]
    public void AdBreaksEndInTheirCallback()
    {
        SavedInterstitial();
        var game = Make<Game>("game");
        var ads = Make<InterstitialAdController>();
        ads.panel = new GameObject();
        ads.panel.SetActive(false);
        ads.adImage = Make<Image>();
        ads.btnClose = Make<Button>();
        EngineLoop.Frame();

        NativeHandler.OnGameEnter();
        Assert.Equal("enter ", game.got);
        // lastAdTime goes back to its starting value after OnGameEnter and before the break.
        Reset(typeof(NativeHandler), "lastAdTime", DateTime.MinValue);
        var c = WebConfigurator.Configuration();
        c.gameBreak = c.menuBreak = WebConfiguration.AD_IXMELIX;
        NativeHandler.OnGameBreak();
        Assert.True(ads.panel.activeSelf);
        Assert.Equal(Picture, ads.adImage.sprite.texture.bytes);
        // The game break callback has not run while the panel is open; it is added only after the
        // close click.
        Assert.Equal("enter ", game.got);
        ads.btnClose.onClick.Invoke();
        Assert.False(ads.panel.activeSelf);
        NativeHandler.OnMenuBreak();
        Assert.False(ads.panel.activeSelf);
        Assert.Equal("enter game menu ", game.got);
    }

    [Fact]
    public void ExitPanelShowsTheAdAndOpensItsPageOnce()
    {
        SavedInterstitial();
        var panel = Make<ExitPanel>();
        panel.adImage = Make<Image>();
        panel.adImage.gameObject.AddComponent<Button>();
        panel.btnExit = Make<Button>();
        panel.btnClose = Make<Button>();
        var label = Make<Text>();
        label.gameObject.AddComponent<TextLocalizator>().key = LANG.Key.DONE;
        label.transform.SetParent(panel.btnExit.transform);
        panel.gameObject.SetActive(false);
        // Showing and closing twice checks that the panel reopens and is deactivated on each
        // close.
        for (int i = 0; i < 2; i++)
        {
            panel.Show();
            EngineLoop.Frame();
            panel.btnClose.onClick.Invoke();
            Assert.False(panel.gameObject.activeSelf);
        }
        Assert.Equal(Picture, panel.adImage.sprite.texture.bytes);
        Assert.Equal("Done", label.text);
        panel.adImage.GetComponent<Button>().onClick.Invoke();
        // Exactly one URL is opened, carrying the exitPanel referrer.
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=inter&referrer=utm_source%3DexitPanel" }, Application.openedUrls);
        panel.btnExit.onClick.Invoke();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ScreenshotIsWrittenOnStart()
    {
        // Deleting first means the existence check proves this run wrote the file.
        File.Delete("Screenshot.png");
        Make<Screenshot>();
        EngineLoop.Frame();
        Assert.True(File.Exists("Screenshot.png"));
    }
}
