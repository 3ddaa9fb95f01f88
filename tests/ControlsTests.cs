/*
 * These tests check both input paths that steer the player tank. The keyboard test uses a full
 * battle and presses keys through Engine. The joystick test builds a bare gravity-free tank with
 * two UMJDemo_Joystick sticks and sets their force and direction directly.
 */
using UnityEngine;
using Xunit;

public class ControlsTests : SceneTest
{
    [Fact]
    public void KeyboardDrivesTurnsAndFires()
    {
        Battle battle = new Battle();
        Transform player = battle.player.transform, turret = battle.player.GetComponent<TankController>().turret.transform;
        // Up arrow moves the tank 4 to 5 units forward in one second, and releasing it stops the
        // tank dead on the next frame.
        Engine.Press(KeyCode.UpArrow);
        Engine.Run(1f);
        Assert.InRange(player.position.z, 4f, 5f);
        Engine.Release(KeyCode.UpArrow);
        Engine.Frame();
        Assert.Equal(0f, battle.player.rigidbody.velocity.magnitude);

        // The right arrow turns the hull about 45° a second, while A turns the turret left about
        // 60° a second, so its local yaw reads near 300.
        Engine.Press(KeyCode.RightArrow);
        Engine.Press(KeyCode.A);
        Engine.Run(1f);
        Assert.InRange(player.eulerAngles.y, 44f, 46f);
        Assert.InRange(turret.localEulerAngles.y, 299f, 301f);
        Engine.Release(KeyCode.RightArrow);
        Engine.Release(KeyCode.A);

        Vector3 rest = battle.camera.transform.localPosition;
        // Space fires one rocket within 0.1 s and shakes the camera.
        Engine.Press(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.Single(Rockets());
        Assert.NotEqual(0f, Vector3.Distance(rest, battle.camera.transform.localPosition));
    }

    [Fact]
    public void TwinJoysticksDriveTheHullAndTurret()
    {
        GameObject tank = Make("Tank");
        tank.AddComponent<Rigidbody>().useGravity = false;
        TankController controller = tank.AddComponent<TankController>();
        controller.turret = Make("Turret", parent: tank.transform);
        DoubleJoyStickController sticks = tank.AddComponent<DoubleJoyStickController>();
        UMJDemo_Joystick hull = sticks.TankControlJoyStick = tank.AddComponent<UMJDemo_Joystick>();
        UMJDemo_Joystick gun = sticks.TurretControlJoyStick = tank.AddComponent<UMJDemo_Joystick>();
        sticks.Tank = controller;
        tank.SetActive(true);

        // A force of 10 is too weak to drive, so the controller zeroes even the preset forward
        // velocity of 1.
        hull.JSK_TouchForce = 10f;
        hull.JSK_Direction = new Vector2(0f, 100f);
        tank.rigidbody.velocity = Vector3.forward;
        Engine.Frame();
        Assert.Equal(0f, tank.rigidbody.velocity.magnitude);
        // At force 50 a straight-up stick gives 5 units a second forward, and a sideways stick
        // turns the hull about 45° a second.
        hull.JSK_TouchForce = 50f;
        Engine.Frame();
        Assert.Equal(5f, tank.rigidbody.velocity.z, 3);
        hull.JSK_Direction = new Vector2(100f, 0f);
        Engine.Run(1f);
        Assert.InRange(tank.transform.eulerAngles.y, 44f, 46f);

        gun.JSK_TouchForce = 50f;
        // A sideways turret stick at 20 leaves the turret still, while 40 turns it about 60° in
        // one second.
        gun.JSK_Direction = new Vector2(20f, 0f);
        Engine.Frame();
        Assert.Equal(0f, controller.turret.transform.localEulerAngles.y, 3);
        gun.JSK_Direction = new Vector2(40f, 0f);
        Engine.Run(1f);
        Assert.InRange(controller.turret.transform.localEulerAngles.y, 59f, 61f);
    }
}
