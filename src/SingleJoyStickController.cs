/*
 * Turns one joystick's reading into tank commands each frame. A touch force under 20 stops the
 * tank; otherwise y above 50 drives forward, y below -50 backs up while allowed, and x beyond ±60
 * turns, so one diagonal push can drive and turn in the same frame.
 */
using UnityEngine;

/// <summary>
/// Drives the tank from one joystick, as DoubleJoyStickController drives the hull. The first
/// tutorial turns backing up off.
/// </summary>
public class SingleJoyStickController : MonoBehaviour
{
    public UMJDemo_Joystick TankControlJoyStick;
    public TankController Tank;

    const float touchForce = 20f;
    const float touchX = 60f;
    const float touchY = 50f;

    private bool canMoveBackward = true;

    void Update()
    {
        if (TankControlJoyStick.JSK_TouchForce < touchForce)
        {
            Tank.setIdle();
            return;
        }
        if (TankControlJoyStick.JSK_Direction.y > touchY)
        {
            Tank.moveForward();
        }
        if (canMoveBackward && TankControlJoyStick.JSK_Direction.y < -touchY)
        {
            Tank.moveBackward();
        }
        if (TankControlJoyStick.JSK_Direction.x > touchX)
        {
            Tank.moveRight();
        }
        if (TankControlJoyStick.JSK_Direction.x < -touchX)
        {
            Tank.moveLeft();
        }
    }

    /// <summary>
    /// Once called, backing up stays off; nothing here turns it on again.
    /// </summary>
    public void DisableBackwardMove()
    {
        canMoveBackward = false;
    }
}
