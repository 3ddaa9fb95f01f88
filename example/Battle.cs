using UnityEngine;

/// <summary>
/// One small battle, held as a level scene holds it: the main camera, the aim focus, the sound
/// manager, the level controller, the player's tank, one enemy tank some way ahead with its AI on a
/// trigger child, and the inactive rocket and explosion prefabs.
/// </summary>
public class Battle
{
    public GameObject camera, explosion, rocket, player, enemy;

    public Battle()
    {
        camera = Make("Main Camera", "MainCamera", new Vector3(0f, 8f, -12f), null);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraEffects>();
        GameObject aimFocus = Make("AimFocus", "AimFocus", Vector3.zero, null);
        GameObject sound = Make("SoundManager", "Untagged", Vector3.zero, null);
        sound.AddComponent<Tank3DSoundManager>();
        GameObject level = Make("LevelController", "Untagged", Vector3.zero, null);
        level.AddComponent<Tank3DLevelController>();

        explosion = Make("Explosion", "Untagged", Vector3.zero, null);
        explosion.AddComponent<explosionScript>();
        rocket = Make("Rocket", "Rocket", Vector3.zero, null);
        RocketScript rocketScript = rocket.AddComponent<RocketScript>();
        rocketScript.explosionParticle = explosion;
        rocketScript.damage = 20f;
        rocket.AddComponent<Rigidbody>().useGravity = false;
        rocket.AddComponent<SphereCollider>().radius = 0.3f;

        player = Tank("PlayerTank1", "PlayerTank", Vector3.zero);
        player.GetComponent<HealthController>().damage = 25f;
        player.AddComponent<KeyBoardController>().Tank = player.GetComponent<TankController>();

        enemy = Tank("EnemyTank", "EnemyTank", new Vector3(0f, 0f, 40f));
        enemy.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 10f;
        GameObject ai = Make("AI", "Untagged", enemy.transform.position, enemy.transform);
        SphereCollider range = ai.AddComponent<SphereCollider>();
        range.isTrigger = true;
        range.radius = 25f;
        AIController controller = ai.AddComponent<AIController>();
        controller.tankObject = enemy;
        controller.tankController = enemy.GetComponent<TankController>();
        controller.turret = controller.tankController.turret;
        controller.reloadTime = 2f;
        ai.AddComponent<EnemyAIController>().animator = enemy.AddComponent<Animator>();

        foreach (GameObject o in new[] { camera, aimFocus, sound, level, player, enemy })
        {
            o.SetActive(true);
        }
    }

    /// <summary>A root is made inactive, as a scene holds it until it loads; a child follows its root.</summary>
    public static GameObject Make(string name, string tag, Vector3 position, Transform parent)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent == null)
        {
            o.SetActive(false);
        }
        o.transform.position = position;
        o.transform.parent = parent;
        return o;
    }

    /// <summary>A tank with its body, health, turret and fire point, firing this battle's rockets.</summary>
    public GameObject Tank(string name, string tag, Vector3 position)
    {
        GameObject tank = Make(name, tag, position, null);
        tank.AddComponent<Rigidbody>().mass = 10000000f;
        tank.AddComponent<BoxCollider>().radius = 1.5f;
        HealthController health = tank.AddComponent<HealthController>();
        health.hitParticleSystem = explosion;
        health.explosionParticle = explosion;
        GameObject turret = Make("Turret", "Untagged", position + Vector3.up, tank.transform);
        GameObject firePoint = Make("FirePoint", "Untagged", position + new Vector3(0f, 1f, 2.5f), turret.transform);
        TankController controller = tank.AddComponent<TankController>();
        controller.turret = turret;
        controller.firePoint = firePoint.transform;
        controller.rocketPrefab = rocket;
        controller.bulletPrefab = rocket;
        return tank;
    }
}
