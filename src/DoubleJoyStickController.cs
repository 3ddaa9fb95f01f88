/*
 * Each frame, reads two on-screen joysticks and turns them into tank commands: one stick turns the
 * turret and the other drives the hull. A stick only counts once its touch force passes a
 * threshold, and a direction only once it passes that axis's dead zone.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour {

    public UMJDemo_Joystick TankControlJoyStick;
    public UMJDemo_Joystick TurretControlJoyStick;
    public TankController Tank;

    const float touchForce = 20f;

    const float touchX = 60f;
    const float touchY = 50f;

    const float touchForceTurret = 30f;
    const float touchXTurret = 30f;

    // Update is called once per frame
    void Update () {

        if (TurretControlJoyStick.JSK_TouchForce > touchForceTurret) {
            
            if (TurretControlJoyStick.JSK_Direction.x > touchXTurret) {
                Tank.turnTurretRight();
            } else if (TurretControlJoyStick.JSK_Direction.x < -touchXTurret) {
                Tank.turnTurretLeft();
            }
        }

       
        // Below the force threshold the hull goes idle. Above it, each axis is checked on its own,
        // so a push of x 70, y 60 calls both moveForward and moveRight.
        if (TankControlJoyStick.JSK_TouchForce < touchForce) {
            Tank.setIdle();
        } else {
            if (TankControlJoyStick.JSK_Direction.y > touchY) {
                Tank.moveForward();
            }

            if (TankControlJoyStick.JSK_Direction.y < -touchY) {
                Tank.moveBackward();
            }

            if (TankControlJoyStick.JSK_Direction.x > touchX) {
                Tank.moveRight();
            }

            if (TankControlJoyStick.JSK_Direction.x < -touchX) {
                Tank.moveLeft();
            }
        }
	}
}
