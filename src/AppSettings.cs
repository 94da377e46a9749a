using UnityEngine;

public static class AppSettings
{
    public static string PACKAGE_ID = Application.identifier;

    /// <summary>Set from the native layer by WebConfigurator.OnAppVersionUpdate.</summary>
    public static int THIS_APP_VERSION = 1;

    /// <summary>Null: the more-apps button then opens the publisher's page.</summary>
    public static string MORE_APPS_DEFAULT_PACKAGE_ID = null;

    public static string GetThisAppStoreUrl()
    {
        return "https://play.google.com/store/apps/details?id=" + PACKAGE_ID;
    }
}
