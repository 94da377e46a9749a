using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exit confirmation panel that shows a house ad.
/// </summary>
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
}

public bool IsReady()
{
    return InterstitialAd.IsReady();
}

public void Show()
{
    gameObject.SetActive(true);
    adImage.sprite = InterstitialAd.CreateSprite();

    // A listener is added on every Show, so repeated opens make one click open the store page
    // several times.
    adImage.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnAdClicked();
        }
    );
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
