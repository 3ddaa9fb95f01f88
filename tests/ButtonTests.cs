/*
 * These tests drive the battle's UI buttons through their tempEvent handlers and check what each
 * press does to rockets, the reload bar, the camera, the robot form, the tutorial counters and the
 * loaded level. Each test builds a fresh battle in the constructor and adds the button objects it
 * needs by name. It then moves time with Engine.Frame and Engine.Run, so reloads, delayed shots
 * and cooldowns are measured in seconds. Rocket counts come from Rockets(), so each count relies
 * on earlier rockets having expired.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : SceneTest
{
    readonly Battle battle;

    public ButtonTests()
    {
        battle = new Battle();
    }

    /// <summary>
    /// Makes a named object carrying tempEvent and activates it, so a test can call or message its
    /// handlers as a press would.
    /// </summary>
    tempEvent Button(string name)
    {
        GameObject button = Make(name);
        tempEvent events = button.AddComponent<tempEvent>();
        button.SetActive(true);
        return events;
    }

    /// <summary>
    /// Gives the player an Animator and a RobotController; setting the robot's transform or hit
    /// animation changes when a fire press yields a rocket.
    /// </summary>
    RobotController Robot()
    {
        battle.player.AddComponent<Animator>();
        return battle.player.AddComponent<RobotController>();
    }

    [Fact]
    public void FireButtonShootsOnceAReload()
    {
        battle.enemy.SetActive(false);
        // A half-second rocket lifetime clears older rockets before each later count, so Rockets()
        // sees only the newest shot.
        battle.rocket.GetComponent<RocketScript>().timeOut = 0.5f;
        PlayerPrefs.SetInt("Tutorial2Number", 2);
        PlayerPrefs.SetInt("Tutorial3Number", 1);
        tempEvent fire = Button("FireButton");
        UISprite bar = Make("ReloadBar").AddComponent<UISprite>();
        Set(fire, "reloadBar", bar);

        fire.fireButton();
        // The second press comes one frame later, inside the reload, so it adds no rocket and the
        // tutorial counters move only one step each (2 to 3, 1 to 2).
        Engine.Frame();
        fire.fireButton();
        Engine.Run(0.1f);
        Assert.Single(Rockets());
        Assert.Equal(3, PreferenceManager.getTutorial2Number());
        Assert.Equal(2, PreferenceManager.getTutorial3Number());
        // The bar refills linearly over about three seconds: 0.1 + 1.4 = 1.5 s after the shot it
        // is near 0.5, and at 3.0 s it is full.
        Engine.Run(1.4f);
        Assert.InRange(bar.fillAmount, 0.45f, 0.55f);
        Engine.Run(1.5f);
        Assert.Equal(1f, bar.fillAmount);

        RobotController robot = Robot();
        robot.setTransformAnimation();
        fire.fireButton();
        // During the transform animation the shot is held back, with no rocket at 0.7 s and one by
        // 0.8 s.
        Engine.Run(0.7f);
        Assert.Empty(Rockets());
        Engine.Run(0.1f);
        Assert.Single(Rockets());

        Engine.Run(3f);
        fire.fireButton();
        Engine.Run(0.7f);
        // A hit animation 0.7 s after the press stops the held shot: there is still no rocket at
        // 0.9 s, though a rocket made at 0.8 s would live until 1.3 s.
        robot.setGetHitAnimation();
        Engine.Run(0.2f);
        Assert.Empty(Rockets());
    }

    [Fact]
    public void KillShotFiresTheFinalBulletAtTheLastEnemy()
    {
        // 30 health is more than the 25 one rocket takes off but less than two rockets' worth, so
        // the first shot is ordinary (30 − 25 = 5) and the second becomes the kill shot.
        battle.enemy.GetComponent<HealthController>().health = 30f;
        // With the enemy's AI off, only the player's shots change its health.
        battle.enemy.GetComponentInChildren<AIController>().gameObject.SetActive(false);
        GameObject backCamera = Make("KillshotCamera");
        backCamera.AddComponent<KillshotBackmoveCamera>();
        GameObject killShot = Make("KillShot");
        KillShotSetting setting = killShot.AddComponent<KillShotSetting>();
        setting.aim = battle.player.GetComponent<TankController>().firePoint;
        setting.finalBulletPrefab = battle.rocket;
        setting.backCamera = backCamera.GetComponent<KillshotBackmoveCamera>();
        killShot.SetActive(true);
        tempEvent fire = Button("FireButton");
        Set(fire, "reloadBar", Make("ReloadBar").AddComponent<UISprite>());

        Engine.Frame();
        Assert.True(Constants.directlyAimingOnEnemy);
        fire.fireButton();
        Engine.Run(1.5f);
        Assert.Equal(5f, battle.enemy.GetComponent<HealthController>().health);
        Assert.False(backCamera.activeSelf);

        // This brings the time since the first shot to 3.5 s, past the roughly three-second
        // reload, so the second press fires.
        Engine.Run(2f);
        fire.fireButton();
        Engine.Run(1.5f);
        Assert.True(backCamera.activeSelf);
        Assert.True(battle.enemy.GetComponent<HealthController>().health <= 0f);
    }

    [Fact]
    public void GunButtonFiresTheMachineGun()
    {
        battle.enemy.SetActive(false);
        RobotController robot = Robot();
        tempEvent gun = Button("GunButton");
        Vector3 rest = battle.camera.transform.localPosition;
        // Each call fires at once, with one rocket after a frame. Even during the transform
        // animation, a second call adds a rocket with no frame between, unlike the fire button's
        // held shot.
        gun.ContinuesFiringButton();
        Engine.Frame();
        Assert.Single(Rockets());
        Assert.NotEqual(0f, Vector3.Distance(rest, battle.camera.transform.localPosition));
        robot.setTransformAnimation();
        gun.ContinuesFiringButton();
        Assert.Equal(2, Rockets().Length);
    }

    [Fact]
    public void ZoomButtonsChangeTheCameraZoom()
    {
        Camera camera = battle.camera.GetComponent<Camera>();
        // The ZoomButton answers the OnClick message by zooming to 30. The Events handlers switch
        // to 60 and back, and zoom also sets the third tutorial counter to 1.
        Button("ZoomButton").gameObject.SendMessage("OnClick");
        Assert.Equal(30f, camera.fieldOfView);
        tempEvent events = Button("Events");
        events.zoom();
        Assert.Equal(60f, camera.fieldOfView);
        Assert.Equal(1, PreferenceManager.getTutorial3Number());
        events.TutorialZoomDummy();
        Assert.Equal(30f, camera.fieldOfView);
    }

    [Fact]
    public void TransformButtonSwitchesFormsTwoSecondsApart()
    {
        RobotController robot = Robot();
        tk2dSprite sprite = Make("TransformButton", "TransformButton").AddComponent<tk2dSprite>();
        sprite.gameObject.SetActive(true);
        PlayerPrefs.SetInt("Tutorial2Number", 1);
        tempEvent events = Button("Events");

        events.OnTransformPressed();
        Assert.True(robot.GetIsRobot());
        // The sprite shows the form the next press would give, so after becoming a robot it shows
        // the tank button.
        Assert.Equal("tank-transform-btn", sprite.spriteName);
        Assert.Equal(2, PreferenceManager.getTutorial2Number());
        // A press 1.9 s after a switch is ignored and one at 2.0 s works, so the form changes at
        // most once every two seconds.
        Engine.Run(1.9f);
        events.OnTransformPressed();
        Assert.True(robot.GetIsRobot());
        Engine.Run(0.1f);
        events.OnTransformPressed();
        Assert.False(robot.GetIsRobot());
        Assert.Equal("robot-transform-btn", sprite.spriteName);
    }

    [Fact]
    public void ResetButtonsReloadTheLevel()
    {
        tempEvent reset = Button("ResetButton");
        reset.gameObject.SendMessage("OnClick");
        // The reset button loads the level named 0 and destroys the old player, while the Events
        // reset loads LevelScene.
        Assert.Equal("0", Application.loadedLevelName);
        Assert.True(battle.player == null);
        Button("Events").reset();
        Assert.Equal("LevelScene", Application.loadedLevelName);
    }
}
