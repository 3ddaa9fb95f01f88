using UnityEngine;

/// <summary>
/// Watches the player's aim. When the last enemy is aimed at and the player's shot would kill it,
/// the fire button launches the final bullet, whose impact turns on the kill-shot camera.
/// </summary>
public class KillShotSetting : MonoBehaviour
{
    /// Enemies left in the level; HealthController counts it down.
    public static int startKillShot;
    public Transform aim;
    public GameObject finalBulletPrefab;
    public KillshotBackmoveCamera backCamera;
    public float bulletSpeed = 40f;
    private GameObject aimedEnemy;

    void Start()
    {
        startKillShot = GameObject.FindGameObjectsWithTag("EnemyTank").Length;
    }

    void Update()
    {
        RaycastHit hit;
        aimedEnemy = null;
        if (Physics.Raycast(aim.position, aim.forward, out hit) && hit.collider.CompareTag("EnemyTank"))
        {
            aimedEnemy = hit.collider.gameObject;
        }
        Constants.directlyAimingOnEnemy = aimedEnemy != null;
    }

    public bool calculateKillShot()
    {
        float damage = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<HealthController>().damage;
        return startKillShot == 1 && aimedEnemy != null && aimedEnemy.GetComponent<HealthController>().getExpectedDamage(damage) <= 0f;
    }

    public void FireInTheHole()
    {
        GameObject bullet = (GameObject)Instantiate(finalBulletPrefab, aim.position, aim.rotation);
        RocketScript rocket = bullet.GetComponent<RocketScript>();
        rocket.isFinalBullet = true;
        rocket.backcamera = backCamera;
        bullet.rigidbody.velocity = aim.forward * bulletSpeed;
    }
}
