/*
 * Shows the icon-ad button when told the ad is ready, and on click opens the ad's store link with
 * the iconAd source.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconAdController : MonoBehaviour
{
    public Button iconAd;

    void Start()
    {
        iconAd.onClick.AddListener(() =>
        {
            Application.OpenURL(AdsUtils.CreateStoreUrl(IconAd.URL, "iconAd"));
        });
    }

    public void OnIconAdReady()
    {
        iconAd.gameObject.SetActive(true);
    }
}
