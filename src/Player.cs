/*
 * Acts as the front end of the player's car. Awake gathers the car controller, blinkers,
 * speed-limit detector and engine sound from this object and its children, then publishes itself
 * as Instance. Other scripts use Instance to read the speed and to start or stop the engine.
 * Outside free ride it also penalises driving without a seatbelt and fails the level on crashes.
 * Hitting a pedestrian fails the level in every mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the car wakes and after it is
    /// destroyed.
    /// </summary>
    public static Player Instance;

	public static string TAG = "Player";

    [HideInInspector]
    public RCC_CarControllerV3 rcc;
    [HideInInspector]
    public BlinkerController blinkers;

    [HideInInspector]
    public SpeedLimitDetect speedLimitDetect;

    [HideInInspector]
    public RealisticEngineSound_mobile customEngineSound;
    
    void Awake()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
        blinkers = GetComponentInChildren<BlinkerController>();
        speedLimitDetect = GetComponentInChildren<SpeedLimitDetect>();
        customEngineSound = GetComponentInChildren<RealisticEngineSound_mobile>();

        Instance = this;
    }

    void Start() {

        if (PlayerSelection.Instance.gameMode != PlayerSelection.GameMode.FREE_RIDE)
        {
            // The first check runs after 1 second, then every 2 seconds until CheckSeatbelt
            // cancels it.
            InvokeRepeating("CheckSeatbelt", 1f, 2f);
        }

    }

    public void CheckSeatbelt() { // checks for violation every 2 sec

        // Checks only above speed 10; below that nothing is pushed and the repeat goes on. At
        // speed, each check without a seatbelt pushes a penalty. The first check with the belt
        // fastened stops all further checks, so unfastening it later is not penalised.
        if (rcc.speed > 10) {
            
            if (!GameUI.Instance.seatbeltOK)
            {
                
                // fire score event
                Score.Instance.events.Push(Score.Event.Create(-Score.SCORE_SEATBELT, "-" + Score.SCORE_SEATBELT + " XP " 
                    + Localizator.Instance().GetString(LANG.Key.SEATBELT) + "!"));
            }
            else
            {
                CancelInvoke("CheckSeatbelt");
            }
        }

    }

    void OnCollisionEnter(Collision collision)
    {

        // Crashing into an obstacle or a traffic vehicle fails the level and passes -100 to
        // LevelFailed, except in free ride, where crashes are ignored.
        if (collision.collider.tag == "obstacle")
        {
            if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
            {
                return;
            }
            Log.i("crashed! game over");
            GameController.Instance.LevelFailed(Localizator.Instance().GetString(LANG.Key.CRASHED) + "!", -100);

        }

        if (collision.collider.tag == "traffic_vehicle")
        {
            if (PlayerSelection.Instance.gameMode == PlayerSelection.GameMode.FREE_RIDE)
            {
                return;
            }
            Log.i("crashed! game over");
            GameController.Instance.LevelFailed(Localizator.Instance().GetString(LANG.Key.CRASHED) + "!", -100);

        }
    }


    void OnTriggerEnter(Collider other)
    {

        // Unlike crashes, this has no free-ride check. The pedestrian is deactivated first, so its
        // trigger cannot fire a second time.
        if (other.tag == "pedestrian") {
            other.gameObject.SetActive(false);
            Log.i("killed someone! game over");
            Sounds sounds = FindObjectOfType<Sounds>();
            sounds.audioSource.PlayOneShot(sounds.pedestrian);
            GameController.Instance.LevelFailed(Localizator.Instance().GetString(LANG.Key.KILLED_SOMEONE) + "!", -100);
        }
    } 

    /// <summary>
    /// customEngineSound may be missing and is skipped then; rcc is always used, and setting
    /// canControl lets the car take input.
    /// </summary>
    public void StartEngine()
    {
        if (customEngineSound != null)
        {
            customEngineSound.Play();
        }

        rcc.StartEngine();
        rcc.canControl = true;
    }

    public void KillEngine()
    {
        if (customEngineSound != null)
        {
            customEngineSound.Stop();
        }

        // The engine is stopped by clearing a flag rather than by a call, and control is removed
        // at the same time.
        rcc.engineRunning = false;
        rcc.canControl = false;
    }

    private void OnDestroy()
    {
        // Clears the static reference so later reads see null instead of a destroyed object.
        Player.Instance = null;
    }
}
