/*
 * Tests the driving-school rules scored as GameController XP: speed limits, stop signs,
 * checkpoints, the seatbelt, crashes and pedestrians, and free ride switching them off. Drive
 * builds the level, tagged boxes are placed along +z, and timed runs put the car where its speed
 * takes it.
 */
using System;
using UnityEngine;
using Xunit;
using Mode = PlayerSelection.GameMode;

public class LevelRulesTests : EngineTest
{
    static int XP => GameController.GetXP();

    /// <summary>The level at its first frame, the car on its way along +z at `speed` km/h.</summary>
    static LevelScene Drive(float speed, Action<LevelScene> more, bool belt = true, Mode mode = Mode.DRIVING_SCHOOL)
    {
        var s = new LevelScene(mode, more);
        EngineLoop.Frame();
        if (belt) s.ui.btnSeatbelt.onClick.Invoke();
        s.car.speed = speed;
        return s;
    }

    static BoxCollider Box(string tag, float z, bool trigger = true) => LevelScene.Box(tag, new Vector3(0, 0, z), new Vector3(4, 2, 2), trigger);
    static void Limit(float z, float limit) => Box(SpeedLimit.TAG, z).gameObject.AddComponent<SpeedLimit>().speedLimit = limit;
    /// <summary>
    /// A sign at yaw 180 faces the car coming along +z; at yaw 0 the car passes it from behind.
    /// </summary>
    static void Stop(float z, float yaw) => Box(StopDetect.TAG_STOP, z).transform.rotation = Quaternion.Euler(0, yaw, 0);

    [Fact]
    public void SpeedLimitIsShownAndDrivingOverItByMoreThanTenCosts()
    {
        // 45 km/h is 5 over the 40 limit and free; 60 is 20 over and fined. By the last run the
        // car is near z 110, past the 250 box at z 100, and the sign is hidden.
        var s = Drive(45, _ => { Limit(5, 40); Limit(100, 250); });
        EngineLoop.Run(3.5f);
        Assert.Equal("40", s.ui.speedLimit.text);
        Assert.Equal(0, XP);
        s.car.speed = 60;
        EngineLoop.Run(3);
        Assert.Equal(-Score.SCORE_SPEEDLIMIT, XP);
        Assert.Equal("-50 XP Speed limit!", s.message.text);
        EngineLoop.Run(1);
        Assert.False(s.ui.speedLimit.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void StopSignRewardsStoppingFromTheFrontAndFinesLeavingWithoutStopping()
    {
        var s = Drive(36, l => { l.car.gameObject.AddComponent<StopDetect>(); Stop(10, 180); Stop(30, 180); Stop(60, 0); });
        // At 10 m/s the car reaches the z 10 sign after 1 s, and stopping there earns 100.
        EngineLoop.Run(1);
        s.car.speed = 0;
        EngineLoop.Run(0.1f);
        Assert.Equal(100, XP);
        s.car.speed = 36;
        EngineLoop.Run(3);
        // The next 3 s pass the z 30 sign without stopping, costing 100 and bringing XP back to 0.
        Assert.Equal(100 - Score.SCORE_STOP, XP);
        Assert.Equal("-100 XP Not stopping on the stop sign!", s.message.text);
        EngineLoop.Run(3); // from behind
        Assert.Equal(0, XP);
        s.car.transform.position = Vector3.zero; // the same sign again
        EngineLoop.Run(1);
        s.car.speed = 0;
        EngineLoop.Run(0.1f);
        // The same sign rewards a second stop again.
        Assert.Equal(100, XP);
    }

    [Fact]
    public void CheckpointScoresOnce()
    {
        var s = Drive(36, l => { l.car.gameObject.AddComponent<HighwayCheckpointDetector>(); Box("checkpoint", 10); });
        EngineLoop.Run(2);
        s.car.transform.position = Vector3.zero;
        EngineLoop.Run(2);
        // Passing the z 10 checkpoint twice pays only once.
        Assert.Equal(Score.SCORE_CHECKPOINT, XP);
        Assert.Equal("+100 XP Checkpoint!", s.message.text);
    }

    [Fact]
    public void SeatbeltChecksCostWhileUnfastenedAndFast()
    {
        var s = Drive(5, null, belt: false);
        EngineLoop.Run(1.5f);
        // Unbelted at 5 km/h costs nothing; at 36 km/h it is fined, and fastening stops further
        // fines over the next 4 s.
        Assert.Equal(0, XP);
        s.car.speed = 36;
        EngineLoop.Run(2);
        Assert.Equal(-Score.SCORE_SEATBELT, XP);
        s.ui.btnSeatbelt.onClick.Invoke();
        EngineLoop.Run(4);
        Assert.Equal(-Score.SCORE_SEATBELT, XP);
    }

    [Fact]
    public void CrashesAndPedestriansFailTheLevel()
    {
        GameObject traffic = null, walker = null;
        var s = Drive(36, _ => { Box("obstacle", 10, false); traffic = Box("traffic_vehicle", 40, false).gameObject; walker = Box("pedestrian", 70).gameObject; });
        EngineLoop.Run(1);
        Assert.Equal("Crashed!", s.message.text);
        Assert.False(s.car.engineRunning);
        s.car.transform.position = traffic.transform.position;
        EngineLoop.Frame();
        // The solid obstacle and traffic boxes bring XP to -200; the pedestrian trigger takes 100
        // more, hides the walker and plays its sound once.
        Assert.Equal(-200, XP);
        s.car.transform.position = walker.transform.position;
        EngineLoop.Frame();
        Assert.Equal(-300, XP);
        Assert.False(walker.activeSelf);
        Assert.Equal(new[] { s.sounds.pedestrian }, s.sounds.audioSource.played);
        Assert.Equal("You hit a pedestrian!", s.message.text);
    }

    [Fact]
    public void FreeRideDropsTheRules()
    {
        var s = Drive(100, l => { l.car.gameObject.AddComponent<StopDetect>(); Limit(5, 20); Stop(20, 180); Box("obstacle", 40, false); }, false, Mode.FREE_RIDE);
        // At 100 km/h for 4 s the car passes every box, yet the detectors are gone, XP stays 0 and
        // the engine runs.
        EngineLoop.Run(4);
        Assert.Null(s.car.GetComponent<StopDetect>());
        Assert.Null(s.car.GetComponent<SpeedLimitDetect>());
        Assert.Equal(0, XP);
        Assert.True(s.car.engineRunning);
    }
}
