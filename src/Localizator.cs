/*
 * Serves UI strings by key from one lazily created shared instance that holds a single English
 * table. GetString looks a key up directly, so the table must cover every LANG.Key.
 */
using System.Collections.Generic;

public class Localizator
{
    private static Localizator instance;

    /// <summary>
    /// Each of the 19 LANG keys has one entry here; a repeated key would make this initializer
    /// throw ArgumentException when the instance is first built.
    /// </summary>
    private readonly Dictionary<LANG.Key, string> english = new Dictionary<LANG.Key, string>
    {
        { LANG.Key.ACCEPT, "Accept" },
        { LANG.Key.BLINKER_USAGE, "Blinker usage" },
        { LANG.Key.CHECKPOINT, "Checkpoint" },
        { LANG.Key.CRASHED, "Crashed" },
        { LANG.Key.DONE, "Done" },
        { LANG.Key.EARNED_XP, "Earned XP" },
        { LANG.Key.FOLLOWING_INSTRUCTIONS, "Following instructions" },
        { LANG.Key.KILLED_SOMEONE, "You hit a pedestrian" },
        { LANG.Key.LOADING, "Loading..." },
        { LANG.Key.NOT_FOLLOWING_INSTRUCTIONS, "Not following instructions" },
        { LANG.Key.NOT_STOPPING_ON_RED, "Crossing on red" },
        { LANG.Key.NOT_STOPPING_ON_SIGN, "Not stopping on the stop sign" },
        { LANG.Key.SEATBELT, "Fasten your seatbelt" },
        { LANG.Key.SPEED_LIMIT, "Speed limit" },
        { LANG.Key.STOP_ON_SIGN, "Stopped on the stop sign" },
        { LANG.Key.THANK_YOU, "Thank you" },
        { LANG.Key.WANTS_TO_PLAY_WITH_YOU, "wants to play with you" },
        { LANG.Key.WATCH_VIDEO_TILL_THE_END, "Watch the video till the end to get the reward" },
        { LANG.Key.WRONG_BLINKER_USAGE, "Wrong blinker usage" },
    };

    /// <summary>
    /// Builds the instance on the first call and returns that same one afterwards, so the table is
    /// built once.
    /// </summary>
    public static Localizator Instance()
    {
        if (instance == null)
        {
            instance = new Localizator();
        }
        return instance;
    }

    public string GetString(LANG.Key key)
    {
        // A key with no entry throws KeyNotFoundException; there is no fallback text.
        return english[key];
    }
}
