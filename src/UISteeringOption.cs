/*
 * Keeps the steering choice as an int preference: Init turns on only the toggle whose option
 * matches the saved value, and Save stores the option of the first toggle that is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISteeringOption : MonoBehaviour
{

    private const string PREFS_UI_STEERING = "prefs_steering";

    public OptionToggle[] toggles;

    [System.Serializable]
    public struct OptionToggle
    {
        public Toggle toggle;
        public Option option;
    }

    public enum Option
    {
        TILTING,
        ARROWS
    };

    internal void Init()
    {
        Option option = Load();
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].option == option)
            {
                toggles[i].toggle.isOn = true;
            }
            else
            {
                toggles[i].toggle.isOn = false;
            }
        }
    }

    internal int GetActiveToggleId()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].toggle.isOn) return (int) toggles[i].option;
        }
        // With no toggle on, TILTING is reported.
        return 0;
    }

    public void Save()
    {
        int active = GetActiveToggleId();
        PrefsHelper.SetInt(PREFS_UI_STEERING, active);
    }

    public static Option Load()
    {
        return (Option) PrefsHelper.GetInt(PREFS_UI_STEERING);
    }

}
