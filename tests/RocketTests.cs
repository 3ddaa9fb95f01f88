/*
 * These tests fire copies of the battle's rocket prefab with a set velocity and check what each
 * hit does. A rocket hitting a tank takes health off it, shakes the camera or pushes the tank, and
 * sets the enemy chasing. Props are knocked loose, while soldiers and other rockets are passed
 * through.
 */
using UnityEngine;
using Xunit;

public class RocketTests : SceneTest
{
    readonly Battle battle;

    public RocketTests()
    {
        battle = new Battle();
    }

    /// <summary>
    /// This copies the rocket prefab at the given point and gives it a velocity; nothing else is
    /// set.
    /// </summary>
    GameObject Shoot(Vector3 from, Vector3 velocity)
    {
        GameObject rocket = (GameObject)Object.Instantiate(battle.rocket, from, Quaternion.identity);
        rocket.rigidbody.velocity = velocity;
        return rocket;
    }

    [Fact]
    public void RocketHitsDamageShakeAndPush()
    {
        Vector3 rest = battle.camera.transform.localPosition;
        // From 5 units away at 20 a second the rocket reaches the player within 0.2 s. It takes
        // 200 to 180, shakes the camera and pushes the tank sideways at 0.35.
        Shoot(new Vector3(0f, 1f, 5f), new Vector3(0f, 0f, -20f));
        Engine.Run(0.2f);
        Assert.Equal(180f, battle.player.GetComponent<HealthController>().health);
        Assert.NotEqual(0f, Vector3.Distance(rest, battle.camera.transform.localPosition));
        Assert.Equal(0.35f, System.Math.Abs(battle.player.rigidbody.velocity.x), 3);

        // A hit on the enemy takes 100 to 75 and sends its agent toward the player's position.
        Shoot(new Vector3(0f, 1f, 35f), new Vector3(0f, 0f, 20f));
        Engine.Run(0.2f);
        Assert.Equal(75f, battle.enemy.GetComponent<HealthController>().health);
        NavMeshAgent agent = battle.enemy.GetComponent<NavMeshAgent>();
        Assert.True(agent.hasPath);
        Assert.InRange(Vector3.Distance(battle.player.transform.position, agent.destination), 0f, 0.5f);
    }

    [Fact]
    public void RocketsKnockPropsAndPassSoldiersAndRockets()
    {
        GameObject barrel = Battle.Make("Barrel01", "Untagged", new Vector3(20f, 0f, 0f), null);
        barrel.AddComponent<BoxCollider>();
        GameObject soldier = Battle.Make("SoldierPrefab", "Untagged", new Vector3(-20f, 0f, 0f), null);
        soldier.AddComponent<BoxCollider>();
        barrel.SetActive(true);
        soldier.SetActive(true);

        GameObject toBarrel = Shoot(new Vector3(15f, 0f, 0f), new Vector3(20f, 0f, 0f));
        GameObject toSoldier = Shoot(new Vector3(-15f, 0f, 0f), new Vector3(-20f, 0f, 0f));
        // These two rockets cross near y = 10 after 0.25 s and both survive, so rockets do not hit
        // each other.
        GameObject up = Shoot(new Vector3(0f, 5f, 0f), new Vector3(0f, 20f, 0f));
        GameObject down = Shoot(new Vector3(0f, 15f, 0f), new Vector3(0f, -20f, 0f));
        Engine.Run(0.5f);
        // The barrel gains a Rigidbody and its rocket is destroyed, while the rocket aimed at the
        // soldier flies on.
        Assert.NotNull(barrel.GetComponent<Rigidbody>());
        Assert.True(toBarrel == null);
        Assert.False(toSoldier == null);
        Assert.False(up == null || down == null);
        // The rocket that passed the soldier is gone by 5.1 s, so a rocket that keeps flying is
        // still removed by then.
        Engine.Run(4.6f);
        Assert.True(toSoldier == null);
    }
}
