/*
 * Tests free-ride play: a character getting into and out of the car, EnterExitVehicle dropping
 * itself outside free ride, and minimap markers tracking transforms. The level comes from
 * LevelScene with extra objects added in its callback, and EngineLoop frames move things before
 * the asserts.
 */
using UnityEngine;
using Xunit;

public class FreeRideTests : EngineTest
{
    static Transform At(float x, float y, float z)
    {
        var t = new GameObject("at").transform;
        t.position = new Vector3(x, y, z);
        return t;
    }
    static void Near(Vector3 a, Vector3 b) => Assert.True(Vector3.Distance(a, b) < 0.01f, a + " vs " + b);

    [Fact]
    public void CharacterGetsInAndOutOfTheCar()
    {
        EnterExitPlayer man = null;
        RCC_Camera rcc = null;
        SmoothCamera tps = null;
        GameObject can = null;
        Transform exit = null;
        var s = new LevelScene(PlayerSelection.GameMode.FREE_RIDE, s =>
        {
            // The car starts off and uncontrollable, so the checks after entering show that
            // getting in switched both on.
            s.car.engineRunning = s.car.canControl = false;
            s.car.gameObject.AddComponent<RealisticEngineSound_mobile>();
            // The exit point is 3 m to the car's left with a tilted rotation; after getting out,
            // the man stands there but keeps only its 90° yaw.
            exit = s.car.gameObject.AddComponent<EnterExitVehicle>().getOutPosition = At(-3, 0, 0);
            exit.rotation = Quaternion.Euler(20, 90, 10);
            rcc = Make<RCC_Camera>("rcc");
            rcc.gameObject.AddComponent<RCC_CameraV2>();
            tps = Make<SmoothCamera>("tps");
            can = Make<GasCanController>("gas").gasCan = new GameObject("can");
            can.SetActive(false);
            // The car's collider spans z -2..2, so at z -5 the man is 3 m behind it and no enter
            // button shows; at -3.5, 1.5 m away, it does.
            man = Make<EnterExitPlayer>("man", new Vector3(0, 0, -5));
            man.rayHeight = 0.5f;
            // Parenting the enter button under the character UI lets activeInHierarchy report it
            // hidden once that UI is switched off.
            s.ui.btnEnterVehicle.transform.SetParent(s.ui.characterUI.transform);
        });
        var enter = s.ui.btnEnterVehicle;
        EngineLoop.Frame();
        Assert.False(enter.gameObject.activeSelf);
        man.transform.position = new Vector3(0, 0, -3.5f);
        EngineLoop.Frame();
        Assert.True(enter.gameObject.activeInHierarchy);
        enter.onClick.Invoke();
        EngineLoop.Frame();
        Assert.False(man.gameObject.activeSelf || enter.gameObject.activeInHierarchy || s.ui.characterUI.activeSelf || tps.gameObject.activeSelf);
        Assert.True(man.transform.parent == s.car.transform && s.ui.vehicleUI.activeSelf && rcc.gameObject.activeSelf);
        Assert.True(s.car.engineRunning && s.car.canControl && s.player.customEngineSound.isPlaying);

        s.ui.btnExitVehicle.onClick.Invoke();
        EngineLoop.Frame();
        Assert.True(man.gameObject.activeSelf && man.transform.parent == null && s.ui.characterUI.activeSelf && can.activeSelf);
        Assert.False(s.ui.vehicleUI.activeSelf || rcc.gameObject.activeSelf || s.car.engineRunning || s.player.customEngineSound.isPlaying);
        Near(exit.position, man.transform.position);
        Near(new Vector3(0, 90, 0), man.transform.eulerAngles);
        Assert.True(tps.gameObject.activeSelf && tps.target == man.transform);
        // Facing +x at (-3,0,0), the man gets the third-person camera 4 m behind him and 2 m up,
        // at (-7,2,0).
        Near(new Vector3(-7, 2, 0), tps.transform.position);
    }

    [Fact]
    public void EnterExitVehicleRemovesItselfOutsideFreeRide()
    {
        var s = new LevelScene(more: s => s.car.gameObject.AddComponent<EnterExitVehicle>());
        EngineLoop.Frame();
        Assert.Null(s.car.GetComponent<EnterExitVehicle>());
    }

    [Fact]
    public void MinimapMarkersFollowTheirTransforms()
    {
        var cam = new GameObject("MinimapCamera").transform;
        cam.position = new Vector3(5, 5, 7);
        var car = At(10, 3, 20);
        car.rotation = Quaternion.Euler(10, 30, 5);
        var me = Make<PlayerIndicator>("me");
        me.player = car;
        var opp = Make<OpponentIndicator>("opp");
        opp.opponent = car;
        var ti = Make<TargetIndicator>("ti");
        ti.player = car;
        ti.target = At(10, 0, 120);
        var near = Make<POI>("near");
        near.target = ti.target;
        var far = Make<POI>("far");
        far.target = At(10, 0, 220);
        EngineLoop.Run(0.04f);
        // The object named MinimapCamera ends up under the player marker at local (0,0,7).
        Assert.True(cam.parent == me.transform);
        Near(new Vector3(0, 0, 7), cam.localPosition);
        foreach (var m in new Component[] { me, opp })
        {
            Near(new Vector3(10, 150, 20), m.transform.position);
            // Markers sit at the car's x and z at height 150 and keep only its 30° yaw, pitched
            // 90°.
            Near(Quaternion.Euler(90, 30, 0) * Vector3.up, m.transform.rotation * Vector3.up);
        }
        // With the target 100 m ahead (z 20 to 120), the target marker sits 60 m toward it at z
        // 80, and the POI sharing that target matches it.
        Near(new Vector3(10, 150, 80), ti.transform.position);
        Near(new Vector3(10, 150, 80), near.transform.position);
        Vector3 farAt = far.transform.position;
        car.position = new Vector3(10, 0, 70);
        EngineLoop.Run(0.04f);
        // Only 50 m away now, the target gets both markers on it at z 120.
        Near(new Vector3(10, 150, 120), ti.transform.position);
        Near(new Vector3(10, 150, 120), near.transform.position);
        // The POI whose target lies 200 m off stays where it was.
        Near(farAt, far.transform.position);
    }
}
