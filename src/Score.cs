/*
 * Collects reward events that the rule detectors push onto a stack. Each Update drains all of
 * them, adding each event's points to XP and showing its message.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the events that the rule detectors push into XP and a shown message.
/// </summary>
public class Score : MonoBehaviour
{
    public const int SCORE_SPEEDLIMIT = 50;
    public const int SCORE_STOP = 100;
    public const int SCORE_RED_CROSSING = 150;
    public const int SCORE_INSTRUCTION = 100;
    public const int SCORE_BLINKER = 50;
    public const int SCORE_SEATBELT = 50;
    public const int SCORE_CHECKPOINT = 100;

    public static Score Instance;

    /// <summary>
    /// This is a stack, so events pushed in one frame are handled newest first, and because each
    /// Show overwrites the text, the oldest event's message is the one left showing.
    /// </summary>
    public Stack<Event> events = new Stack<Event>();

    public class Event
    {
        public int points;
        public string message;

        public static Event Create(int points, string message)
        {
            return new Event { points = points, message = message };
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        while (events.Count > 0)
        {
            Event e = events.Pop();
            GameController.AddXP(e.points);
            UIMessage.Show(e.message);
        }
    }
}
