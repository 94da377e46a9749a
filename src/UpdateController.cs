/*
 * Shows the update dialog at start when the static NEW_VERSION_AVAILABLE flag is set, or later
 * through OnUpdateAvailable; the button opens this app's store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateController : MonoBehaviour
{
    public static bool NEW_VERSION_AVAILABLE;

    public GameObject updateDialog;
    public Button btnUpdate;

    void Start()
    {
        btnUpdate.onClick.AddListener(() =>
        {
            Application.OpenURL(AppSettings.GetThisAppStoreUrl());
        });

        if (NEW_VERSION_AVAILABLE)
        {
            OnUpdateAvailable();
        }
    }

    public void OnUpdateAvailable()
    {
        updateDialog.SetActive(true);
    }
}
