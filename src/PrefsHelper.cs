/*
 * Typed helpers over PlayerPrefs: bools are stored as 1 or 0, and money is an int under its own
 * key.
 */
using UnityEngine;

public static class PrefsHelper
{
    private const string PREFS_MONEY = "money";

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        // Any nonzero stored value reads as true, and a missing key yields defaultValue.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void AddMoney(int amount)
    {
        // The total starts from 0 when nothing is stored, so AddMoney(50) followed by GetMoney()
        // gives 50.
        SetInt(PREFS_MONEY, GetMoney() + amount);
    }

    public static int GetMoney()
    {
        return GetInt(PREFS_MONEY);
    }
}
