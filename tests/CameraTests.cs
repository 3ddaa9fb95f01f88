/*
 * These tests check the camera pieces in isolation. They cover the rig moving between robot and
 * tank views, labels that round the follow-camera values, an aim that copies a tagged target, an
 * orbit around the tank and angle clamping. Each builds only the objects it needs and advances
 * time with Engine.Run or Engine.Frame.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void CameraMovesToTheRobotAndTankViews()
    {
        GameObject rig = Make("Rig");
        CameraMovementScript camera = Make("Camera", parent: rig.transform).AddComponent<CameraMovementScript>();
        camera.Robo = Make("Robo", parent: rig.transform).transform;
        camera.Robo.localPosition = new Vector3(0f, 4f, -6f);
        camera.Robo.localEulerAngles = new Vector3(20f, 0f, 0f);
        camera.Tank = Make("Tank", parent: rig.transform).transform;
        camera.time = 1f;
        rig.SetActive(true);

        // The move to the robot view is linear over time = 1: halfway through, y is 2 of 4, and at
        // the end the position and the 20° pitch are reached.
        camera.MoveToRobo();
        Engine.Run(0.5f);
        Assert.Equal(2f, camera.transform.localPosition.y, 1);
        Engine.Run(0.5f);
        Assert.Equal(-6f, camera.transform.localPosition.z, 3);
        Assert.Equal(20f, camera.transform.localEulerAngles.x, 2);
        // The return to the tank view eases in, so y is still between 3.8 and 4 at half time; an
        // easeInExpo curve would give 4 − 4/32 = 3.875. By 1 s the camera is back at the rig's
        // origin.
        camera.MoveToTank();
        Engine.Run(0.5f);
        Assert.InRange(camera.transform.localPosition.y, 3.8f, 4f);
        Engine.Run(0.5f);
        Assert.Equal(0f, camera.transform.localPosition.magnitude, 3);
    }

    [Fact]
    public void LabelsShowTheFollowCameraRounded()
    {
        tmpCamControl control = Make("Control").AddComponent<tmpCamControl>();
        control.heightLabel = Make("Height");
        control.distanceLabel = Make("Distance");
        UILabel height = control.heightLabel.AddComponent<UILabel>(), distance = control.distanceLabel.AddComponent<UILabel>();
        // Values are shown to one decimal place, so 12.345 gives "12.3" and 7.06 gives "7.1".
        SmoothFollow.localHeight = 12.345f;
        SmoothFollow.distance = 7.06f;
        control.gameObject.SetActive(true);
        Engine.Frame();
        Assert.Equal("height: 12.3", height.text);
        Assert.Equal("dist: 7.1", distance.text);
    }

    [Fact]
    public void AimFollowsItsTarget()
    {
        // The follower finds its target by the AimFocusTarget tag and copies its position and yaw
        // within one frame.
        GameObject target = Make("Target", "AimFocusTarget");
        target.transform.position = new Vector3(1f, 2f, 3f);
        target.transform.eulerAngles = new Vector3(0f, 40f, 0f);
        target.SetActive(true);
        GameObject aim = Make("Aim");
        aim.AddComponent<follow>();
        aim.SetActive(true);
        Engine.Frame();
        Assert.Equal(0f, Vector3.Distance(target.transform.position, aim.transform.position), 4);
        Assert.Equal(40f, aim.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void OrbitTurnsAroundTheTank()
    {
        GameObject tank = Make("Tank");
        rotateAroundTank orbit = Make("Orbit").AddComponent<rotateAroundTank>();
        orbit.point = tank;
        orbit.transform.position = new Vector3(10f, 0f, 0f);
        orbit.gameObject.SetActive(true);
        Engine.Frame();
        Assert.Equal(10f, orbit.transform.position.x);
        // The orbit holds still until isRotationAllowed is set, and then turns 20° a second about
        // the tank at the origin: (10, 0, 0) becomes 10·(cos 20°, 0, −sin 20°) = (9.397, 0,
        // −3.420).
        orbit.isRotationAllowed = true;
        Engine.Run(1f);
        Assert.Equal(0f, Vector3.Distance(new Vector3(9.397f, 0f, -3.420f), orbit.transform.position), 2);
    }

    [Fact]
    public void ClampAngleWrapsOneTurnThenClamps()
    {
        // One turn is added or removed before clamping: −400 + 360 = −40, 370 − 360 = 10, and 100
        // is clamped to 90.
        Assert.Equal(-40f, CameraRotationFollow.ClampAngle(-400f, -90f, 90f));
        Assert.Equal(10f, CameraRotationFollow.ClampAngle(370f, 0f, 90f));
        Assert.Equal(90f, CameraRotationFollow.ClampAngle(100f, -90f, 90f));
    }
}
