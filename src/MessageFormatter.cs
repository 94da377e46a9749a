/*
 * Turns a count of seconds into an "MM:SS" string, padding each part with a leading zero when it
 * is below ten.
 */
using UnityEngine;

public class MessageFormatter
{
    public static string FormatLevelTime(int seconds)
    {
        // For 125 seconds, mins is 2 and secs is 5, giving "02:05"; minutes above 99 keep all
        // their digits.
        int mins = seconds / 60;
        int secs = seconds % 60;

        string minsStr = string.Empty;
        string secsStr = string.Empty;

        if (mins < 10)
        {
            minsStr = "0" + mins;
        }
        else
        {
            minsStr = string.Empty + mins;
        }
        if (secs < 10)
        {
            secsStr = "0" + secs;
        }
        else
        {
            secsStr = string.Empty + secs;
        }

        return minsStr + ":" + secsStr;
    }
}
