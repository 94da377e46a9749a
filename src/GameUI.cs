/*
 * Holds the driving HUD's widgets behind one static instance: Awake publishes it, Start wires the
 * seatbelt button, and the helpers switch the character and vehicle panels and clear both
 * blinkers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    public Text speedLimit;
    public Button btnSeatbelt;
    [HideInInspector]
    public bool seatbeltOK;

    public Button btnEnterVehicle;
    public Button btnExitVehicle;
    public GameObject characterUI;
    public GameObject vehicleUI;

    public Toggle leftBlinker;
    public Toggle rightBlinker;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Within this class seatbeltOK only ever becomes true; nothing here sets it back.
        btnSeatbelt.onClick.AddListener(() => { seatbeltOK = true; });
    }

    public void ShowCharacterUI(bool show)
    {
        characterUI.SetActive(show);
    }

    public void ShowVehicleUI(bool show)
    {
        vehicleUI.SetActive(show);
    }

    public void BlinkersOff()
    {
        // With both toggles off, BlinkerController reports none.
        leftBlinker.isOn = false;
        rightBlinker.isOn = false;
    }
}
