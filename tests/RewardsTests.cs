/*
 * Tests the menu's rewards and social features: video and gift rewards paid when the app regains
 * focus, the rating dialog, the review prompt posting to a LocalServer, and the multiplayer lobby.
 * Menu loads a small menu scene with the script under test, driven by button clicks, SendMessage
 * of OnApplicationFocus and reflection on private fields.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RewardsTests : EngineTest
{
    MainMenuController menu;
    Text message;

    // The menu scene: the menu's labels, the message panel, the player's selection and the job's script.
    T Menu<T>(bool onMenu = false) where T : MonoBehaviour
    {
        T job = null;
        EngineLoop.Load(() =>
        {
            menu = Make<MainMenuController>("menu");
            menu.lblMoney = Make<Text>();
            menu.lblXP = Make<Text>();
            var ui = Make<UIMessage>();
            ui.messagePanel = new GameObject("panel");
            ui.messageText = message = Make<Text>();
            Make<PlayerSelection>();
            // With onMenu the script shares the menu controller's object; otherwise it gets one of
            // its own.
            job = onMenu ? menu.gameObject.AddComponent<T>() : Make<T>("job");
        });
        return job;
    }

    [Fact]
    public void VideoRewardPaysOnlyAfter15Seconds()
    {
        var yt = Menu<YoutubeRewardController>();
        yt.youtube = Make<Button>();
        EngineLoop.Frame();
        yt.youtube.onClick.Invoke();
        Assert.Equal(WebConfigurator.Configuration().videoUrl, Application.openedUrls.Single());
        // Coming back before the time has passed pays nothing and shows a warning.
        yt.SendMessage("OnApplicationFocus", true);
        Assert.Equal("Watch the video till the end to get the reward", message.text);
        yt.youtube.onClick.Invoke();
        // The 15 s pass.
        typeof(YoutubeRewardController).GetField("validAfterTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(yt, System.DateTime.Now);
        yt.SendMessage("OnApplicationFocus", true);
        Assert.Equal("Earned XP: 200", message.text);
        Assert.Equal("200", menu.lblXP.text);
    }

    [Fact]
    public void GiftsPayOnReturn()
    {
        var gifts = Menu<GiftsPanel>();
        gifts.btnSubscribe = Make<Button>();
        gifts.RewardYoutubeSubscription(100);
        // Subscribing opens the channel link with sub_confirmation=1; the reward comes on return,
        // and the button is then disabled.
        Assert.EndsWith("sub_confirmation=1", Application.openedUrls.Single());
        gifts.SendMessage("OnApplicationFocus", true);
        Assert.Equal("Congrats! You claimed 100 XP!", message.text);
        Assert.Equal("100", menu.lblXP.text);
        Assert.False(gifts.btnSubscribe.interactable);
        gifts.RewardYoutube(50);
        Assert.Equal(WebConfigurator.Configuration().videoUrl, Application.openedUrls.Last());
        gifts.SendMessage("OnApplicationFocus", true);
        gifts.SendMessage("OnApplicationFocus", true);
        Assert.Equal("Congrats! You claimed 50 XP!", message.text);
    }

    [Fact]
    public void RatingPaysOpensTheStoreAndCloses()
    {
        var rating = Menu<UIRatingDialog>();
        rating.OnRateClicked();
        Assert.Equal("500", menu.lblMoney.text);
        Assert.Equal(AppSettings.GetThisAppStoreUrl(), Application.openedUrls.Single());
        // Rating pays 500 money rather than XP, opens the store and clears the rating-required
        // pref.
        Assert.False(rating.gameObject.activeSelf || PrefsHelper.GetBool("prefs_rating_required", true));
    }

    // A start of the program: prefs saved as on quit, statics of the last run gone.
    ReviewController Review()
    {
        PlayerPrefs.Save();
        EngineLoop.Clear();
        // Resetting this private static flag lets each Review count as a new program start.
        typeof(ReviewController).GetField("IsStartRegistered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        var r = Menu<ReviewController>();
        r.reviewDialog = new GameObject("dialog");
        r.reviewText = Make<Text>();
        r.sendbutton = Make<Button>();
        r.closeButton = Make<Button>();
        EngineLoop.Frame();
        return r;
    }

    [Fact]
    public void ReviewShowsOnTheThirdStartAndPostsALongReview()
    {
        using var server = new LocalServer();
        server.Responses["/r"] = new byte[0];
        ReviewController.SEND_URL = server.Url + "/r";
        // The first two starts show no dialog; the third does.
        Assert.False(Review().reviewDialog.activeSelf || Review().reviewDialog.activeSelf);
        var r = Review();
        Assert.True(r.reviewDialog.activeSelf);
        r.reviewText.text = "Good lessons, I passed!! :)";
        r.sendbutton.onClick.Invoke();
        Assert.Equal("Thank you", message.text);
        RunUntil(() => server.Requests.Count == 1);
        // The body is form-encoded: spaces become + and the punctuation is percent-escaped.
        Assert.Equal("app=org.example.game&review=Good+lessons%2C+I+passed%21%21+%3A%29", server.Requests.Single().body);
        // Once a review is sent, the next start shows no dialog.
        Assert.False(Review().reviewDialog.activeSelf);
    }

    [Fact]
    public void ShortReviewIsNotPostedAndAClosedDialogStaysClosed()
    {
        using var server = new LocalServer();
        ReviewController.SEND_URL = server.Url;
        // With the count preset to 2, the first Review here is the third start.
        PlayerPrefs.SetInt("game_start_count", 2);
        var r = Review();
        // This 25-character review is not posted, though it still gets the thanks; the
        // 27-character one in the test above was.
        r.reviewText.text = "Good lessons, I passed!!!";
        r.sendbutton.onClick.Invoke();
        // The pause gives the server time to receive a post, had one been sent.
        Thread.Sleep(200);
        Assert.Empty(server.Requests);
        Assert.Equal("Thank you", message.text);
        // Even with review_already_done cleared, closing the dialog keeps it hidden at the next
        // start.
        PlayerPrefs.SetInt("review_already_done", 0);
        Review().closeButton.onClick.Invoke();
        Assert.False(Review().reviewDialog.activeSelf);
    }

    MPMainMenu Lobby()
    {
        var mp = Menu<MPMainMenu>(true);
        mp.panelInvitation = new GameObject("invitation");
        mp.invitationMessage = Make<Text>();
        mp.btnAccept = Make<Button>();
        mp.btnDecline = Make<Button>();
        EngineLoop.Frame();
        return mp;
    }

    [Fact]
    public void LobbySendsTheXPAndAnswersInvitations()
    {
        GameController.AddXP(300);
        var mp = Lobby();
        // The stored 300 XP is posted to the leaderboard when the lobby opens.
        Assert.Equal(300, Social.scores["YOUR_LEADERBOARD_ID"]);
        MPController.Instance.OnInvitationReceived("ann", 2);
        // The inviter's name is shown upper-cased.
        Assert.Equal("ANN wants to play with you!\nAccept?", mp.invitationMessage.text);
        mp.btnDecline.onClick.Invoke();
        Assert.False(mp.panelInvitation.activeSelf || MPController.Instance.invitation != null);
        MPController.Instance.OnInvitationReceived("bob", 1);
        Assert.True(mp.panelInvitation.activeSelf);
        mp.btnAccept.onClick.Invoke();
        // Accepting takes the invitation's map number, loads the Multiplayer scene and drops the
        // lobby listener.
        Assert.True(MPMainMenu.INVITATION_ACCEPTED && PlayerSelection.Instance.map == 1);
        Assert.Equal("Multiplayer", SceneManager.loadedScene);
        Assert.Null(MPController.Instance.lobbyListener);
    }

    [Fact]
    public void SignedOutLobbySendsNoScore()
    {
        Social.signInAnswer = false;
        Lobby();
        // Signed out, the lobby posts no score.
        Assert.Empty(Social.scores);
    }
}
