using UnityEngine;

/// <summary>
/// Sits on the main camera: short shakes for firing and being hit, and the zoom.
/// </summary>
public class CameraEffects : MonoBehaviour
{
    public float normalFieldOfView = 60f;
    public float zoomedFieldOfView = 30f;
    public float fireShake = 0.3f;
    public float gunShake = 0.1f;
    public float hitShake = 0.6f;
    public float shakeTime = 0.3f;
    private bool zoomed;
    private float shakeLeft;
    private float shakeAmount;
    private Vector3 restPosition;

    public void fireShakeCamera()
    {
        Shake(fireShake);
    }

    public void fireShakeCameraForGun()
    {
        Shake(gunShake);
    }

    public void hitShakeCamera()
    {
        Shake(hitShake);
    }

    /// <summary>A shake that starts during another keeps the first one's rest position.</summary>
    void Shake(float amount)
    {
        if (shakeLeft <= 0f)
        {
            restPosition = transform.localPosition;
        }
        shakeLeft = shakeTime;
        shakeAmount = amount;
    }

    void Update()
    {
        if (shakeLeft <= 0f)
        {
            return;
        }
        shakeLeft -= Time.deltaTime;
        transform.localPosition = restPosition;
        if (shakeLeft > 0f)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
        }
    }

    /// <summary>Switches between the normal and the zoomed field of view.</summary>
    public void changeZoom()
    {
        zoomed = !zoomed;
        GetComponent<Camera>().fieldOfView = zoomed ? zoomedFieldOfView : normalFieldOfView;
    }

    public void Zoom_Tutorial()
    {
        zoomed = true;
        GetComponent<Camera>().fieldOfView = zoomedFieldOfView;
    }
}
