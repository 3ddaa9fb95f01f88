using UnityEngine;

/// <summary>
/// The first tutorial's enemy fires its tank's rocket every fireInterval seconds until stopped.
/// </summary>
public class tutorialTankFire : MonoBehaviour
{
    public float fireInterval = 3f;

    void Start()
    {
        InvokeRepeating("Fire", fireInterval, fireInterval);
    }

    void Fire()
    {
        GetComponent<TankController>().fireRocket();
    }

    public void StopFire()
    {
        CancelInvoke("Fire");
    }
}
