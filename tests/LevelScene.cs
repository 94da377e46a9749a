using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The level scene as its scene file would hold it: the player's selection, message panel, score,
/// game controller, sounds, the game UI and the player's car (with Player and SpeedLimitDetect) at the origin,
/// facing +z. `more` adds the test's own objects and detectors before Awake runs.</summary>
public class LevelScene
{
    public RCC_CarControllerV3 car;
    public Player player;
    public GameUI ui;
    public Text message;
    public Sounds sounds;

    public LevelScene(PlayerSelection.GameMode mode = PlayerSelection.GameMode.DRIVING_SCHOOL, Action<LevelScene> more = null)
    {
        EngineLoop.Load(() =>
        {
            new GameObject("selection").AddComponent<PlayerSelection>().gameMode = mode;
            var messages = new GameObject("messages").AddComponent<UIMessage>();
            messages.messagePanel = new GameObject("panel");
            message = messages.messageText = new GameObject("text").AddComponent<Text>();
            new GameObject("score").AddComponent<Score>();
            new GameObject("game").AddComponent<GameController>();
            sounds = new GameObject("sounds").AddComponent<Sounds>();
            sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
            sounds.pedestrian = new AudioClip();

            ui = new GameObject("ui").AddComponent<GameUI>();
            ui.speedLimit = new GameObject("limit").AddComponent<Text>();
            ui.speedLimit.transform.SetParent(new GameObject("sign").transform);
            ui.btnSeatbelt = new GameObject("seatbelt").AddComponent<Button>();
            ui.btnEnterVehicle = new GameObject("enter").AddComponent<Button>();
            ui.btnExitVehicle = new GameObject("exit").AddComponent<Button>();
            ui.characterUI = new GameObject("characterUI");
            ui.vehicleUI = new GameObject("vehicleUI");
            ui.leftBlinker = new GameObject("left").AddComponent<Toggle>();
            ui.rightBlinker = new GameObject("right").AddComponent<Toggle>();

            car = new GameObject("car").AddComponent<RCC_CarControllerV3>();
            car.tag = Player.TAG;
            car.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
            player = car.gameObject.AddComponent<Player>();
            car.gameObject.AddComponent<SpeedLimitDetect>();
            more?.Invoke(this);
        });
    }

    /// <summary>A box collider on a new object, a trigger unless said otherwise.</summary>
    public static BoxCollider Box(string tag, Vector3 position, Vector3 size, bool isTrigger = true)
    {
        var box = new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
        box.transform.position = position;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }
}
