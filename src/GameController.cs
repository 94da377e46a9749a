/*
 * Keeps the player's XP in PlayerPrefs through PrefsHelper, and ends a failed level by adding its
 * XP, stopping the player's engine and showing the message.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    private const string PREFS_XP = "xp";

    public static GameController Instance;

    public int directionPassedCount;

    void Awake()
    {
        Instance = this;
    }

    public static int GetXP()
    {
        return PrefsHelper.GetInt(PREFS_XP);
    }

    public static void AddXP(int xp)
    {
        // A negative amount lowers the stored total.
        PrefsHelper.SetInt(PREFS_XP, GetXP() + xp);
    }

    public void LevelFailed(string message, int xp)
    {
        AddXP(xp);
        Player.Instance.KillEngine();
        UIMessage.Show(message);
    }
}
