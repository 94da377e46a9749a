/*
 * Shows the interstitial panel with the cached image; closing hides it and sends the native layer
 * a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterstitialAdController : MonoBehaviour
{
    public GameObject panel;
    public Image adImage;
    public Button btnClose;

    void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            panel.SetActive(false);
            NativeHandler.SendCallback();
        });
    }

    public bool IsReady()
    {
        return InterstitialAd.IsReady();
    }

    /// <summary>
    /// CreateSprite reads the image file, so call this only once IsReady is true.
    /// </summary>
    public void Show()
    {
        panel.SetActive(true);
        adImage.sprite = InterstitialAd.CreateSprite();
    }
}
