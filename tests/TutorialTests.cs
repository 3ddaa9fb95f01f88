/*
 * Drives the first tutorial and the tutorial robot through simulated time, checking what each
 * stage turns on or off. The constructor builds one tutorial01 and fills each of its GameObject
 * fields through reflection, so tests can toggle buttons and read hints. The tests then jump
 * between stages by writing Constants.tutorialIncremental and advancing Engine frames or seconds.
 */
using System.Reflection;
using JoyStickNew;
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest
{
    readonly Battle battle;
    readonly tutorial01 tutorial;

    /// <summary>The first tutorial's scene: the battle, and the tutorial with each of its buttons and hints.</summary>
    public TutorialTests()
    {
        battle = new Battle();
        tutorial = Make("Tutorial").AddComponent<tutorial01>();
        // Only public GameObject fields are filled, each with a new object named after its field,
        // so buttons and hints the tutorial touches are never null.
        foreach (FieldInfo field in typeof(tutorial01).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(tutorial, new GameObject(field.Name));
            }
        }
        // The tutorial test later reads SpeedDecay from this touchpad and the turret yaw through
        // turretRotation, so both need real components.
        tutorial.touchControls.AddComponent<CNThrowableTouchpad>();
        tutorial.follow2.AddComponent<CameraFollowExample>();
        tutorial.turretRotation = tutorial.turret.transform;
        tutorial.tutText = new GameObject("TutText").AddComponent<TextMesh>();
        tutorial.textmesh = new GameObject("Text").AddComponent<TextMesh>();
    }

    [Fact]
    public void ReturningPlayerGetsTheControls()
    {
        // A cleared level is stored before activation; the buttons start off so the asserts show
        // the tutorial itself turned fire and zoom on, kept air strike off and deactivated itself.
        PlayerPrefs.SetInt("ClearedLevel", 3);
        tutorial.fireButton.SetActive(false);
        tutorial.zoomButton.SetActive(false);
        tutorial.airStrikeButton.SetActive(false);
        tutorial.gameObject.SetActive(true);
        Assert.True(tutorial.fireButton.activeSelf && tutorial.zoomButton.activeSelf);
        Assert.False(tutorial.airStrikeButton.activeSelf || tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void NewPlayerIsLedThroughTheSteps()
    {
        UMJDemo_Joystick stick = battle.player.AddComponent<UMJDemo_Joystick>();
        SingleJoyStickController drive = battle.player.AddComponent<SingleJoyStickController>();
        drive.TankControlJoyStick = stick;
        drive.Tank = battle.player.GetComponent<TankController>();
        // The stick is held at negative y, which the first assert sees as negative z velocity
        // after one second.
        stick.JSK_TouchForce = 50f;
        stick.JSK_Direction = new Vector2(0f, -100f);
        // With the enemy's AI off, only tutorialTankFire can fire, so exactly one rocket by about
        // 3.1 s comes from the tutorial enemy.
        battle.enemy.GetComponentInChildren<AIController>().gameObject.SetActive(false);
        battle.enemy.AddComponent<tutorialTankFire>();
        tutorial.gameObject.SetActive(true);
        Assert.False(tutorial.fireButton.activeSelf);
        Assert.True(tutorial.joystickForward.activeSelf && Tank3DGamePlayTutorial.HaltRotation);

        Engine.Run(1f);
        Assert.True(battle.player.rigidbody.velocity.z < 0f);
        Assert.Equal("向前移动操纵杆 \n\n 沿着绿色的路走", tutorial.textmesh.text);
        Engine.Run(2.1f);
        battle.player.rigidbody.velocity = Vector3.zero;
        Engine.Frame();
        Assert.Equal(0f, battle.player.rigidbody.velocity.z);
        Assert.Single(Rockets());

        // Stages are set directly rather than earned: each write is followed by frames, and the
        // asserts check what that stage does.
        Constants.tutorialIncremental = 1;
        Engine.Frame();
        Assert.Equal("Turn Joystick Left to turn Tank", tutorial.tutText.text);
        Constants.tutorialIncremental = 2;
        Engine.Run(4f);
        Assert.Empty(Rockets());
        // Stage 4 moves itself on to 5 within a second and sets the touchpad's decay to 0.9.
        Constants.tutorialIncremental = 4;
        Engine.Run(1f);
        Assert.Equal(5, Constants.tutorialIncremental);
        Assert.Equal(0.9f, tutorial.touchControls.GetComponent<CNThrowableTouchpad>().SpeedDecay);
        Constants.tutorialIncremental = 6;
        Engine.Frame();
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, battle.player.rigidbody.constraints);
        Constants.tutorialIncremental = 7;
        Engine.Frame();
        Assert.True(tutorial.fireButton.activeSelf);
        Assert.Equal(18.5f, tutorial.turret.transform.localEulerAngles.y, 3);
        // Destroying the enemy is what moves stage 7 on to 8.
        Object.Destroy(battle.enemy);
        Engine.Run(0.5f);
        Assert.Equal(8, Constants.tutorialIncremental);
    }

    [Fact]
    public void TutorialRobotTransformsThenFiresUntilStopped()
    {
        battle.enemy.SetActive(false);
        // A 100 s timeout keeps every rocket alive, so the count only ever grows and shows each
        // shot.
        battle.rocket.GetComponent<RocketScript>().timeOut = 100f;
        battle.player.AddComponent<Animator>();
        RobotController robot = battle.player.AddComponent<RobotController>();
        TutorialRobotConversion conversion = battle.player.AddComponent<TutorialRobotConversion>();
        // Timeline: robot form by 0.1 s, no rocket at 4.4 s, one by 4.6 s, two by 9.1 s; after
        // stopFireRoutine, ten more seconds add none.
        Engine.Run(0.1f);
        Assert.True(robot.GetIsRobot());
        Engine.Run(4.3f);
        Assert.Empty(Rockets());
        Engine.Run(0.2f);
        Assert.Single(Rockets());
        Engine.Run(4.5f);
        Assert.Equal(2, Rockets().Length);
        conversion.stopFireRoutine();
        Engine.Run(10f);
        Assert.Equal(2, Rockets().Length);
    }
}
