/*
 * Handles a rating dialog: rating grants 500 money, opens this app's store page and refreshes the
 * main menu, and either button hides the dialog and clears the rating-required preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRatingDialog : MonoBehaviour
{
    public void OnRateClicked()
    {
        PrefsHelper.AddMoney(500);
        Application.OpenURL(AppSettings.GetThisAppStoreUrl());
        FindObjectOfType<MainMenuController>().UpdateUI();
        OnCloseClicked();
    }

    public void OnCloseClicked()
    {
        gameObject.SetActive(false);
        SetRated();
    }

    void SetRated()
    {
        PrefsHelper.SetBool("prefs_rating_required", false);
    }

}
