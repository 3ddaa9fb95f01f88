/*
 * Moves one tank through its Rigidbody and Transform and fires shots as copies of prefabs. Each
 * drive call sets the velocity outright along the hull's current forward, so setIdle stops the
 * tank at once and a later call in a frame replaces an earlier one. Turning rotates by degrees per
 * second times the frame time. Every shot goes through Launch, so rockets and bullets leave at the
 * same rocketSpeed; only fireRocket plays the TankFire sound, through the first Tank3DSoundManager
 * found.
 */
using UnityEngine;

/// <summary>
/// Drives one tank: the hull moves along its forward and turns, the turret turns, and rockets and
/// bullets leave from the fire point.
/// </summary>
public class TankController : MonoBehaviour
{
    public GameObject turret;
    public Transform firePoint;
    public GameObject rocketPrefab;
    public GameObject bulletPrefab;
    public float speed = 5f;
    public float turnSpeed = 45f;
    public float turretTurnSpeed = 60f;
    public float rocketSpeed = 40f;

    public void moveForward()
    {
        base.rigidbody.velocity = transform.forward * speed;
    }

    public void moveBackward()
    {
        base.rigidbody.velocity = transform.forward * -speed;
    }

    public void setIdle()
    {
        base.rigidbody.velocity = Vector3.zero;
    }

    public void moveLeft()
    {
        // At turnSpeed 45 and a 0.02 s frame, each call turns the hull 0.9 degrees left.
        transform.Rotate(0f, -turnSpeed * Time.deltaTime, 0f);
    }

    public void moveRight()
    {
        transform.Rotate(0f, turnSpeed * Time.deltaTime, 0f);
    }

    public void turnTurretLeft()
    {
        turret.transform.Rotate(0f, -turretTurnSpeed * Time.deltaTime, 0f);
    }

    public void turnTurretRight()
    {
        turret.transform.Rotate(0f, turretTurnSpeed * Time.deltaTime, 0f);
    }

    public void fireRocket()
    {
        Launch(rocketPrefab, firePoint.position, firePoint.forward);
        FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.TankFire);
    }

    /// <summary>A boss's launcher fires one rocket straight at the target.</summary>
    public void FireRocket(RocketController launcher, Transform target)
    {
        Launch(rocketPrefab, launcher.transform.position, target.position - launcher.transform.position);
    }

    public void FireCannon()
    {
        Launch(bulletPrefab, firePoint.position, firePoint.forward);
    }

    public void fireGunBullets()
    {
        Launch(bulletPrefab, firePoint.position, firePoint.forward);
    }

    void Launch(GameObject prefab, Vector3 position, Vector3 direction)
    {
        GameObject shot = (GameObject)Instantiate(prefab, position, Quaternion.LookRotation(direction));
        // The direction is normalized, so a launcher 30 units from its target still gives the shot
        // rocketSpeed, not 30 times it.
        shot.rigidbody.velocity = direction.normalized * rocketSpeed;
    }
}
