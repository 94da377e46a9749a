/*
 * Tracks the current speed limit outside free ride. Triggers tagged with SpeedLimit.TAG set the
 * limit and refresh the sign on screen. A check every 3 seconds pushes a penalty when the car goes
 * more than 10 over the limit.
 */
using UnityEngine;

public class SpeedLimitDetect : MonoBehaviour
{

    public float speedLimit = 30;


    void Awake()
    {
        if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
        {
            Destroy(this);
            // The return skips UpdateSpeedLimit, because Destroy takes effect later and the code
            // below would otherwise still run.
            return;
        }

        UpdateSpeedLimit();
    }

    void Start()
    {
        InvokeRepeating("CheckSpeedLimit", 3f, 3f); // every 3 sec
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == SpeedLimit.TAG)
        {
            SpeedLimit limit = other.GetComponent<SpeedLimit>();

            if (limit != null)
            {
                speedLimit = limit.speedLimit;
                UpdateSpeedLimit();
            }
        }
    }

    public void UpdateSpeedLimit()
    {

        // Any limit above 200 hides the sign's parent object, but CheckSpeedLimit still compares
        // the speed against that limit.
        if (speedLimit > 200f)
        {
            GameUI.Instance.speedLimit.transform.parent.gameObject.SetActive(false);
        }
        else
        {

            GameUI.Instance.speedLimit.transform.parent.gameObject.SetActive(true);
            GameUI.Instance.speedLimit.text = "" + speedLimit;
        }

    }

    public void CheckSpeedLimit()
    {
        // There is a tolerance of 10. With a limit of 30, a speed of 40 passes and 41 is
        // penalised, once per 3-second check.
        if (Player.Instance.rcc.speed > speedLimit + 10f)
        {
            Score.Instance.events.Push(Score.Event.Create(-Score.SCORE_SPEEDLIMIT, "-" + Score.SCORE_SPEEDLIMIT + " XP " +
                Localizator.Instance().GetString(LANG.Key.SPEED_LIMIT) + "!"));
        }
    }

}
