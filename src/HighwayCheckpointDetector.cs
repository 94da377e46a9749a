/*
 * Awards checkpoint score: when this object enters a trigger tagged checkpoint, it queues a score
 * event with a localized message.
 */
using UnityEngine;


public class HighwayCheckpointDetector : MonoBehaviour
{
    public const string TAG_CHECKPOINT = "checkpoint";

    private Player player;

    // Use this for initialization
    void Start()
    {
        player = GetComponent<Player>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == TAG_CHECKPOINT)
        {
            Score.Instance.events.Push(
                Score.Event.Create(
                    Score.SCORE_CHECKPOINT,
                    "+" + Score.SCORE_CHECKPOINT + " XP " + Localizator.Instance().GetString(LANG.Key.CHECKPOINT) + "!")
                );
            // Removing only the collider keeps the checkpoint object but stops it awarding score
            // again.
            Destroy(other);
        }
    }
}
