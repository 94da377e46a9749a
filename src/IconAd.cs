/*
 * An icon ad is ready once its URL is set and its image file exists.
 */
using System.IO;
using UnityEngine;

public class IconAd
{
    public static string URL;

    public static string ImagePath()
    {
        return Application.persistentDataPath + "/ixmelix/iconad.jpg";
    }

    public static bool IsReady()
    {
        return URL != null && File.Exists(ImagePath());
    }
}
