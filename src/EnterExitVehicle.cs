/*
 * Swaps control between the walking character and a vehicle, in free-ride mode only. GetIn parents
 * and hides the character, starts the engine and switches to the vehicle camera. GetOut reverses
 * each of these steps and places the character at getOutPosition. The third-person camera is kept
 * inactive whenever the vehicle camera reports that it is on.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnterExitVehicle : MonoBehaviour {

    [HideInInspector]
    public RCC_Camera RCCCamera;
    [HideInInspector]
    public SmoothCamera TPSCamera;

    public Transform getOutPosition;

    private EnterExitPlayer character;

    void Awake(){

        // In any other game mode the component removes itself, so the enter and exit flow never
        // runs there.
        if (PlayerSelection.Instance.gameMode != PlayerSelection.GameMode.FREE_RIDE)
        {
            Destroy(this);
        }
    
    }

    void Start(){

        RCCCamera = FindObjectOfType<RCC_Camera>();
        TPSCamera = FindObjectOfType<SmoothCamera>();
        // Assigning the callback replaces any earlier one, so only this handler reacts to camera
        // toggles.
        RCCCamera.onCameraToggled = OnRCCCameraChange;

        GameUI.Instance.btnExitVehicle.onClick.AddListener(() => {
            GetOut();
        });

    }

	public void GetOut(){

        // Needs an earlier GetIn, because character is only set there and is null again after each
        // exit.
        character.transform.SetParent(null);
		character.transform.position = getOutPosition.position;
		character.transform.rotation = getOutPosition.rotation;
		// Only the yaw of getOutPosition is kept, so the character stands upright even if the exit
		// point is tilted.
		character.transform.rotation = Quaternion.Euler(0f, character.transform.eulerAngles.y, 0f);
		character.gameObject.SetActive(true);

		TPSCamera.target = character.transform;
		character = null;

		RCCCamera.ToggleCamera(false);
		TPSCamera.gameObject.SetActive(true);

		Player.Instance.KillEngine();

		GasCanController.Instance.OnExitCar();
        GameUI.Instance.ShowCharacterUI(true);
        GameUI.Instance.ShowVehicleUI(false);

    }

	public void GetIn(EnterExitPlayer character){

		this.character = character;

		if (RCCCamera.GetComponent<RCC_CameraV2>())
		{
			RCCCamera.GetComponent<RCC_CameraV2>().cameraSwitchCount = 10;
			RCCCamera.GetComponent<RCC_CameraV2>().ChangeCamera();
		}

		// Parenting at local zero makes the hidden character travel with the vehicle until GetOut
		// unparents it.
		this.character.transform.SetParent(transform);
		this.character.transform.localPosition = Vector3.zero;
		this.character.transform.localRotation = Quaternion.identity;
		this.character.gameObject.SetActive(false);

        GameUI.Instance.ShowCharacterUI(false);
        GameUI.Instance.ShowVehicleUI(true);

        Player.Instance.StartEngine();

        TPSCamera.gameObject.SetActive(false);
		RCCCamera.ToggleCamera(true);

	}

    public void OnRCCCameraChange(bool status)
    {
        TPSCamera.gameObject.SetActive(!status);
    }


}
