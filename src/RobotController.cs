using UnityEngine;

/// <summary>
/// The player tank's robot form. The form and the one-shot animations go to its Animator; the
/// shots go through the tank's TankController.
/// </summary>
public class RobotController : MonoBehaviour
{
    public float hitTime = 0.5f;
    public bool isGettingHit;
    private bool isRobot;

    public bool GetIsRobot()
    {
        return isRobot;
    }

    public void setTransformAnimation()
    {
        isRobot = true;
        GetComponentInChildren<Animator>().SetInteger("State", 1);
    }

    public void setReverseTransformAnimation()
    {
        isRobot = false;
        GetComponentInChildren<Animator>().SetInteger("State", 0);
    }

    public void setMissileFireAnimation()
    {
        GetComponentInChildren<Animator>().SetTrigger("MissileFire");
    }

    /// <summary>isGettingHit stays set until the hit is over, hitTime seconds after the last hit.</summary>
    public void setGetHitAnimation()
    {
        isGettingHit = true;
        GetComponentInChildren<Animator>().SetTrigger("GetHit");
        CancelInvoke("EndHit");
        Invoke("EndHit", hitTime);
    }

    void EndHit()
    {
        isGettingHit = false;
    }

    public void setDieAnimation()
    {
        GetComponentInChildren<Animator>().SetInteger("State", 3);
    }

    public void fireRocket()
    {
        GetComponent<TankController>().fireRocket();
    }

    public void fireGunBullets()
    {
        GetComponent<TankController>().fireGunBullets();
    }
}
