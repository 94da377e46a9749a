/*
 * Tests the intersection rules: turn instructions, blinker checks, red lights and a traffic car
 * waiting for pedestrians. Drive rebuilds the level on every call with three detectors on the car
 * and a tagged box ahead, so one test can score several runs in turn.
 */
using System;
using UnityEngine;
using Xunit;
using D = Intersection.Direction;

public class IntersectionTests : EngineTest
{
    LevelScene s;
    GameObject box;

    Instruction Ins(D d)
    {
        // Adds to the latest box, so it has to be called inside Drive's callback, after the box
        // exists.
        var i = box.AddComponent<Instruction>();
        i.direction = d;
        return i;
    }

    // The car drives at 10 m/s through a box at z 15..25, turning by yaw in its middle; gives the XP won.
    int Drive(float yaw, Action<LevelScene> more, string tag = "Direction", float wait = 0, PlayerSelection.GameMode mode = default)
    {
        // Clearing the engine and prefs here gives every Drive a fresh start, so each return value
        // belongs to that run alone.
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
        s = new LevelScene(mode, l =>
        {
            foreach (var t in new[] { typeof(BlinkerController), typeof(InstructionDetect), typeof(SemaphoreDetect) })
                l.car.gameObject.AddComponent(t);
            l.ui.seatbeltOK = true;
            box = LevelScene.Box(tag, new Vector3(0, 0, 20), new Vector3(10, 2, 10)).gameObject;
            more(l);
        });
        EngineLoop.Run(wait);
        // 36 km/h is 10 m/s: after 2 s the car is at z 20, the box middle, where it turns, and the
        // next 1.5 s carry it 15 m on, out of the box.
        s.car.speed = 36;
        EngineLoop.Run(2);
        s.car.transform.rotation = Quaternion.Euler(0, yaw, 0);
        EngineLoop.Run(1.5f);
        return GameController.GetXP();
    }

    [Fact]
    public void TurnInstructionChecksTheTurnMade()
    {
        Assert.Equal(150, Drive(90, l => { Ins(D.RIGHT); l.ui.rightBlinker.isOn = true; }));
        Assert.False(box.activeSelf);
        Assert.Equal(1, GameController.Instance.directionPassedCount);
        Assert.Equal(150, Drive(-90, l => { Ins(D.LEFT); l.ui.leftBlinker.isOn = true; }));
        Assert.Equal(-250, Drive(0, l => Ins(D.RIGHT)));
        Assert.Equal("Not following instructions!", s.message.text);
        Assert.False(s.car.engineRunning);
    }

    [Fact]
    public void BlinkerMustMatchTheTurnAndIsNotAskedGoingStraight()
    {
        // With blinkersOnly, a right turn under a left instruction with the left blinker costs 50,
        // not the 250 of a wrong turn.
        Assert.Equal(-50, Drive(90, l => { Ins(D.LEFT).blinkersOnly = true; l.ui.leftBlinker.isOn = true; }));
        Assert.Equal(0, Drive(0, l => l.ui.leftBlinker.isOn = true));
        // Going straight through with no instruction scores nothing, yet still counts as a passed
        // box.
        Assert.Equal(1, GameController.Instance.directionPassedCount);
    }

    [Fact]
    public void LeavingByTheEntrySideOrFreeRideScoresNothing()
    {
        Assert.Equal(0, Drive(180, l => Ins(D.RIGHT)));
        Assert.True(box.activeSelf);
        s.car.transform.position = new Vector3(-10, 0, 20); // in again from the west, turning right
        s.car.transform.rotation = Quaternion.Euler(0, 90, 0);
        s.ui.rightBlinker.isOn = true;
        EngineLoop.Run(1);
        // Heading east and then turning to yaw 180 is a right turn, which with the right blinker
        // earns the 150.
        s.car.transform.rotation = Quaternion.Euler(0, 180, 0);
        EngineLoop.Run(1.5f);
        Assert.Equal(150, GameController.GetXP());
        Assert.Equal(0, Drive(90, l => Ins(D.LEFT), mode: PlayerSelection.GameMode.FREE_RIDE));
        Assert.Equal(0, GameController.Instance.directionPassedCount);
    }

    [Fact]
    public void CrossingOnRedCostsAndTheLightSwitches()
    {
        Assert.Equal(0, Drive(0, l => box.AddComponent<SemaphoreController>(), "Semaphore"));
        // Waiting 10 s before driving makes the same crossing cost 150, so the light has changed
        // by then.
        Assert.Equal(-150, Drive(0, l => box.AddComponent<SemaphoreController>(), "Semaphore", 10));
    }

    [Fact]
    public void SteeringAgainstTheBlinkerTurnsItOff()
    {
        s = new LevelScene(more: l => l.car.gameObject.AddComponent<BlinkerAutoTurnOff>());
        s.ui.leftBlinker.isOn = true;
        // Steering toward the blinker's own side leaves it on; steering the other way turns it
        // off, for either blinker.
        s.car.steerInput = -0.5f;
        EngineLoop.Frame();
        Assert.True(s.ui.leftBlinker.isOn);
        s.car.steerInput = 0.5f;
        EngineLoop.Frame();
        Assert.False(s.ui.leftBlinker.isOn);
        s.ui.rightBlinker.isOn = true;
        s.car.steerInput = -0.5f;
        EngineLoop.Frame();
        Assert.False(s.ui.rightBlinker.isOn);
    }

    [Fact]
    public void TrafficCarStandsWhileAPedestrianIsAhead()
    {
        var car = Make<TrafficVehicleController>("traffic");
        var eye = LevelScene.Box("eye", new Vector3(0, 0, 5), new Vector3(2, 2, 4));
        eye.gameObject.AddComponent<TrafficPedestrianDetector>();
        eye.transform.SetParent(car.transform);
        var man = LevelScene.Box("pedestrian", new Vector3(0, 0, 20), Vector3.one);
        var other = LevelScene.Box("pedestrian", new Vector3(1, 0, 20), Vector3.one);
        EngineLoop.Run(3);
        float z = car.transform.position.z;
        Assert.InRange(z, 10, 14);
        man.transform.position = new Vector3(0, 0, -50);
        EngineLoop.Run(1);
        // While one of the two pedestrians is still ahead, the car does not move at all; it drives
        // on once both have left.
        Assert.Equal(z, car.transform.position.z);
        other.transform.position = new Vector3(0, 0, -50);
        EngineLoop.Run(1);
        Assert.True(car.transform.position.z > z + 5);
    }
}
