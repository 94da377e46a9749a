/*
 * Shows a review dialog at startup once the stored start count exceeds one and no review has been
 * sent or dismissed; both values are kept in PlayerPrefs. A static flag makes the counting and
 * checking run once per process, even when the scene loads again. Send and Close both mark the
 * review as done; Send also posts the text in a coroutine when it is long enough.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// 
/// this controller shows a review dialog on startup ONLY in case that the game start count
/// is exactly 2.
/// 
/// If the review is sent, then no more dialogs are shown.
/// 
public class ReviewController : MonoBehaviour
{
    //
    // WEBCONFIGURATION CONSTANTS
    //

    public static string SEND_URL = "http://ixmelix.com/apps/reviews/collector.php";

    //
    //  PREFERENCES CONSTANTS
    //

    private const string PREFS_GAME_START_COUNT = "game_start_count";
    /// <summary>
    /// PlayerPrefs has no bool type, so this is stored as 0 or 1.
    /// </summary>
    private const string PREFS_REVIEW_ALREADY_DONE = "review_already_done";

    public GameObject reviewDialog;
    public Text reviewText;
    public Button sendbutton;
    public Button closeButton;

    /// <summary>
    /// The static flag survives scene reloads, so a later Start in the same run neither counts
    /// again nor shows the dialog.
    /// </summary>
    private static bool IsStartRegistered = false;

    void Start()
    {
        if (IsStartRegistered)
        {
            Log.i("Start registered already. Skipping");
            reviewDialog.SetActive(false);
            return;
        }

        sendbutton.onClick.AddListener(() =>
        {
            OnSendClicked();
        });

        closeButton.onClick.AddListener(() =>
        {
            OnCloseClicked();
        });

        int gameStartCount = PlayerPrefs.GetInt(PREFS_GAME_START_COUNT, 0);
        bool reviewAlreadyDone = PlayerPrefs.GetInt(PREFS_REVIEW_ALREADY_DONE, 0) == 0 ? false : true;

        // Example: the first run reads 0 and stores 1, the second reads 1 and stores 2, and the
        // third reads 2, which is above 1, so it shows the dialog. The counter is not increased on
        // a run that shows it.
        if (gameStartCount > 1 && !reviewAlreadyDone)
        {
            reviewDialog.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt(PREFS_GAME_START_COUNT, gameStartCount + 1);
            reviewDialog.SetActive(false);
            Log.i("Registered game start: " + (gameStartCount + 1));
        }

        IsStartRegistered = true;
    }

    public void OnSendClicked()
    {
        string review = reviewText.text;
        // Text of 25 characters or fewer is not sent, but the dialog still closes, the thanks
        // message appears and the review is marked done.
        if (review.Length > 25)
        {
            WWWForm form = new WWWForm();
            form.AddField("app", AppSettings.PACKAGE_ID);
            form.AddField("review", review);
            StartCoroutine(SendReview(form));
        }
        else
        {
            Log.i("Review too short.");
        }
        reviewDialog.SetActive(false);
       
        UIMessage.Show(Localizator.Instance().GetString(LANG.Key.THANK_YOU));
        
        PlayerPrefs.SetInt(PREFS_REVIEW_ALREADY_DONE, 1);
        // Save writes the flag to disk right away, so it persists even if the app is killed.
        PlayerPrefs.Save();
    }

    public void OnCloseClicked()
    {
        reviewDialog.SetActive(false);

        PlayerPrefs.SetInt(PREFS_REVIEW_ALREADY_DONE, 1);
        PlayerPrefs.Save();
    }

    IEnumerator SendReview(WWWForm form)
    {
        WWW w = new WWW(SEND_URL, form);
        // The coroutine resumes when the request ends; a failure is only logged.
        yield return w;

        if (!string.IsNullOrEmpty(w.error))
        {
            Log.w("error sending review: " + w.error);
        }
        else
        {
            Log.i("review sent.");
        }
    }
}
