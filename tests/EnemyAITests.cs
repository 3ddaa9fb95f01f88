/*
 * These tests check how the enemy AI reacts to the player's distance and how the boss fires its
 * rockets. Progress is read from Constants.shotsInterval, the enemy's position and the player's
 * health as time runs.
 */
using UnityEngine;
using Xunit;

public class EnemyAITests : SceneTest
{
    readonly Battle battle;

    public EnemyAITests()
    {
        battle = new Battle();
    }

    [Fact]
    public void PlayerInRangeIsChasedAndFiredOnEachReload()
    {
        // With the player out of range, the enemy neither fires nor moves from z = 40.
        Engine.Run(1f);
        Assert.Equal(0, Constants.shotsInterval);
        Assert.Equal(40f, battle.enemy.transform.position.z);

        // At 20 units the enemy fires at once, chases the player and does damage. Its second shot
        // comes between 1.8 and 2.2 s later.
        battle.player.transform.position = new Vector3(0f, 0f, 20f);
        Engine.Frame();
        Assert.Equal(1, Constants.shotsInterval);
        Engine.Run(1.8f);
        Assert.Equal(1, Constants.shotsInterval);
        Assert.True(battle.enemy.transform.position.z < 35f);
        Assert.True(battle.player.GetComponent<HealthController>().health < 200f);
        Engine.Run(0.4f);
        Assert.Equal(2, Constants.shotsInterval);

        // Once the player is 140 units away, no shot follows in three seconds.
        battle.player.transform.position = new Vector3(0f, 0f, -100f);
        Engine.Run(3f);
        Assert.Equal(2, Constants.shotsInterval);
    }

    [Fact]
    public void BossLaunchersFireTogether()
    {
        AIController boss = battle.enemy.GetComponentInChildren<AIController>();
        boss.IsBoss = true;
        boss.BossRocketControllers = new RocketController[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject launcher = Battle.Make("Launcher", "Untagged", new Vector3(3f * i - 1.5f, 1f, 37f), battle.enemy.transform);
            boss.BossRocketControllers[i] = launcher.AddComponent<RocketController>();
        }
        // Both launchers hit within a second: 200 − 160 = 40 is two rockets of 20 each.
        battle.player.transform.position = new Vector3(0f, 0f, 20f);
        Engine.Run(1f);
        Assert.Equal(160f, battle.player.GetComponent<HealthController>().health);
    }
}
