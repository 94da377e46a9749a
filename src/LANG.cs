/// <summary>
/// Names each translatable string; Localizator maps each key to English text, and TextLocalizator
/// picks one per label.
/// </summary>
public class LANG
{
    /// <summary>
    /// A key added here needs an entry in Localizator's table, or GetString throws.
    /// </summary>
    public enum Key
    {
        ACCEPT,
        BLINKER_USAGE,
        CHECKPOINT,
        CRASHED,
        DONE,
        EARNED_XP,
        FOLLOWING_INSTRUCTIONS,
        KILLED_SOMEONE,
        LOADING,
        NOT_FOLLOWING_INSTRUCTIONS,
        NOT_STOPPING_ON_RED,
        NOT_STOPPING_ON_SIGN,
        SEATBELT,
        SPEED_LIMIT,
        STOP_ON_SIGN,
        THANK_YOU,
        WANTS_TO_PLAY_WITH_YOU,
        WATCH_VIDEO_TILL_THE_END,
        WRONG_BLINKER_USAGE
    }
}
