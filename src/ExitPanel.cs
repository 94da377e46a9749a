/*
 * Exit dialog with an ad image: Start wires the exit, close and ad-image buttons, Show fills the
 * image from the interstitial ad, and a click on the image opens a store link.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : MonoBehaviour
{

    public Image adImage;

    public Button btnExit;
    public Button btnClose;

void Start ()
{

    btnExit.onClick.AddListener(delegate
    {
        Exit();
    });
    btnClose.onClick.AddListener(delegate
        {
            Close();
        });
    // The ad image must carry a Button component, otherwise GetComponent yields null and Start
    // throws here.
    adImage.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnAdClicked();
        }
    );
}

public bool IsReady()
{
    return InterstitialAd.IsReady();
}

public void Show()
{
    gameObject.SetActive(true);
    adImage.sprite = InterstitialAd.CreateSprite();
    btnExit.GetComponentInChildren<TextLocalizator>().UpdateText();
}

public void OnAdClicked()
{
    Application.OpenURL(AdsUtils.CreateStoreUrl(WebConfigurator.Configuration().InterstitialAdUrl(), "exitPanel"));
}

public void Close()
{
    gameObject.SetActive(false);
}

public void Exit()
{
    Application.Quit();
}
}
