/*
 * As with the icon ad, readiness needs a URL and the cached image; CreateSprite turns that image
 * into a sprite covering the whole texture.
 */
using System.IO;
using UnityEngine;

public class InterstitialAd
{
    public static string URL;

    public static string ImagePath()
    {
        return Application.persistentDataPath + "/ixmelix/interstitial.jpg";
    }

    public static bool IsReady()
    {
        return URL != null && File.Exists(ImagePath());
    }

    public static Sprite CreateSprite()
    {
        // LoadImage replaces the 2x2 size with the image's own size.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(ImagePath()));
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
