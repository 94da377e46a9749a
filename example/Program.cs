// The engine's part, and no more: builds the level scene as its scene file would, then drives the
// player's car through it as a player would, running frames of the engine stand-in. Every rule and
// message comes from the game's scripts.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
        PlayerPrefs.DeleteAll();

        RCC_CarControllerV3 car = null;
        GameUI ui = null;
        EngineLoop.Load(() =>
        {
            new GameObject("selection").AddComponent<PlayerSelection>();
            var messages = new GameObject("messages").AddComponent<UIMessage>();
            messages.messagePanel = new GameObject("messagePanel");
            messages.messageText = new GameObject("messageText").AddComponent<Text>();
            new GameObject("score").AddComponent<Score>();
            new GameObject("game").AddComponent<GameController>();
            var sounds = new GameObject("sounds").AddComponent<Sounds>();
            sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();

            ui = new GameObject("ui").AddComponent<GameUI>();
            ui.speedLimit = new GameObject("speedLimitText").AddComponent<Text>();
            ui.speedLimit.transform.SetParent(new GameObject("speedLimitSign").transform);
            ui.btnSeatbelt = new GameObject("btnSeatbelt").AddComponent<Button>();
            ui.leftBlinker = new GameObject("leftBlinker").AddComponent<Toggle>();
            ui.rightBlinker = new GameObject("rightBlinker").AddComponent<Toggle>();

            // The player's car at the origin, facing north (+z), with the rule detectors on it.
            car = new GameObject("car").AddComponent<RCC_CarControllerV3>();
            car.tag = Player.TAG;
            car.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
            car.gameObject.AddComponent<BlinkerController>();
            car.gameObject.AddComponent<Player>();
            car.gameObject.AddComponent<SpeedLimitDetect>();
            car.gameObject.AddComponent<StopDetect>();
            car.gameObject.AddComponent<SemaphoreDetect>();
            car.gameObject.AddComponent<InstructionDetect>();
            car.gameObject.AddComponent<HighwayCheckpointDetector>();
            car.gameObject.AddComponent<BlinkerAutoTurnOff>();

            // Along the road: a 30 km/h zone, a stop sign facing the car, a traffic light, an
            // intersection where the instruction says turn right, and a checkpoint after the turn.
            Box("SpeedLimit", new Vector3(0, 0, 40), new Vector3(10, 4, 60)).gameObject.AddComponent<SpeedLimit>().speedLimit = 30;
            Box(StopDetect.TAG_STOP, new Vector3(0, 0, 110), new Vector3(10, 4, 6)).transform.rotation = Quaternion.Euler(0, 180, 0);
            Box("Semaphore", new Vector3(0, 0, 160), new Vector3(12, 4, 12)).gameObject.AddComponent<SemaphoreController>();
            Box("Direction", new Vector3(0, 0, 220), new Vector3(12, 4, 12)).gameObject.AddComponent<Instruction>().direction = Intersection.Direction.RIGHT;
            Box(HighwayCheckpointDetector.TAG_CHECKPOINT, new Vector3(60, 0, 220), new Vector3(4, 4, 12));
        });

        Console.WriteLine("XP at the start: " + GameController.GetXP());
        car.speed = 60;
        DriveWhile(() => car.transform.position.z < 40);
        Console.WriteLine("In the 30 km/h zone at 60 km/h; the sign shows " + ui.speedLimit.text);
        DriveWhile(() => car.transform.position.z < 70);
        ui.btnSeatbelt.onClick.Invoke();
        car.speed = 30;
        DriveWhile(() => car.transform.position.z < 109);
        car.speed = 0;
        EngineLoop.Run(1f);
        car.speed = 40;
        DriveWhile(() => car.transform.position.z < 205);
        ui.rightBlinker.isOn = true;
        DriveWhile(() => car.transform.position.z < 220);
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        car.steerInput = 0.5f;
        DriveWhile(() => car.transform.position.x < 8);
        car.steerInput = 0;
        DriveWhile(() => car.transform.position.x < 70);
        Console.WriteLine("XP at the end: " + GameController.GetXP());
    }

    private static BoxCollider Box(string tag, Vector3 position, Vector3 size)
    {
        var box = new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
        box.transform.position = position;
        box.size = size;
        box.isTrigger = true;
        return box;
    }

    /// <summary>Runs frames while the condition holds (at most five minutes of game time).</summary>
    private static void DriveWhile(Func<bool> condition)
    {
        for (int frame = 0; frame < 15000 && condition(); frame++)
            EngineLoop.Frame();
    }
}
