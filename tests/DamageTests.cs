/*
 * These tests apply damage through HealthController.getHitWithDamage and check what follows for
 * each kind of target. They cover the enemy tank's death, reward and wreck, the player's health
 * bar and ad, and calls for help between AI batches. The last test handles the helicopter, soldier
 * and SAM deaths. Timed effects are checked by running the engine across the moments they happen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DamageTests : SceneTest
{
    readonly Battle battle;

    public DamageTests()
    {
        battle = new Battle();
    }

    [Fact]
    public void EnemyDiesOnceWithItsRewardAndWreck()
    {
        HealthController enemy = battle.enemy.GetComponent<HealthController>();
        GameObject bar = Make("HealthBar");
        UISlider slider = bar.AddComponent<UISlider>();
        bar.SetActive(true);
        enemy.HealthBarSlider = bar;
        Engine.Frame();
        // This picks the enemyengaged sound by the index of that value in the sound manager's
        // Sound enum.
        AudioSource engaged = Object.FindObjectOfType<Tank3DSoundManager>().GetComponentsInChildren<AudioSource>()[(int)Tank3DSoundManager.Sound.enemyengaged];
        // Nineteen hits of 2 leave the engaged sound silent and the twentieth starts it. After 40
        // damage the slider reads 0.6, which fits a maximum of 100.
        for (int hit = 1; hit < 20; hit++)
        {
            enemy.getHitWithDamage(2f);
        }
        Assert.False(engaged.isPlaying);
        enemy.getHitWithDamage(2f);
        Assert.True(engaged.isPlaying);
        Assert.Equal(0.6f, slider.value, 3);

        // Another 60 brings 100 − 40 − 60 to 0, and the 700 cash reward arrives between 0.5 and
        // 0.7 s after death.
        enemy.getHitWithDamage(60f);
        Engine.Run(0.5f);
        Assert.Equal(0, Constants.currentCash);
        Engine.Run(0.2f);
        Assert.Equal(700, Constants.currentCash);
        // The dead enemy loses its tag and NavMeshAgent, and its health bar object is destroyed.
        Assert.Equal("", battle.enemy.tag);
        Assert.True(battle.enemy.GetComponent<NavMeshAgent>() == null);
        Assert.True(bar == null);
        // A further hit on the wreck keeps health at 0 and pays nothing again. The wreck still
        // exists 5.5 s after death and is gone by 5.7 s.
        enemy.getHitWithDamage(25f);
        Assert.Equal(0f, enemy.health);
        Engine.Run(4.8f);
        Assert.Equal(700, Constants.currentCash);
        Assert.False(battle.enemy == null);
        Engine.Run(0.2f);
        Assert.True(battle.enemy == null);
    }

    [Fact]
    public void PlayerGetsItsMaximumByNameAndOneAd()
    {
        HealthController player = battle.player.GetComponent<HealthController>();
        player.healthBar = Make("HealthBar").AddComponent<FillerBar>();
        player.healthBar.bar = Make("Fill").AddComponent<Image>();
        player.healthBar.maxValue = 200f;
        TankStateEffects effects = Make("Effects", parent: battle.player.transform).AddComponent<TankStateEffects>();
        effects.damageEffect = Make("Smoke");
        Engine.Frame();
        // Ten hits of 20 take the 200 total to 0, which empties the bar and turns on the damage
        // smoke. The log shows showAD exactly once across all ten hits, and the player's death
        // pays no cash.
        Assert.Equal(200f, player.TotalHealth);
        string log = Output(() =>
        {
            for (int hit = 0; hit < 10; hit++)
            {
                player.getHitWithDamage(20f);
            }
        });
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "showAD"));
        Assert.Equal(0f, player.healthBar.bar.fillAmount);
        Assert.True(effects.damageEffect.activeSelf);
        Assert.Equal(0, Constants.currentCash);
    }

    /// <summary>
    /// This builds an extra EnemyTank at (x, 0, 40) with a NavMeshAgent and an AI child that may
    /// answer calls for help and belongs to the given batch.
    /// </summary>
    GameObject Helper(int batch, float x)
    {
        GameObject tank = battle.Tank("Helper", "EnemyTank", new Vector3(x, 0f, 40f));
        tank.AddComponent<NavMeshAgent>();
        AIController ai = Battle.Make("AI", "Untagged", tank.transform.position, tank.transform).AddComponent<AIController>();
        ai.tankObject = tank;
        ai.turret = tank.GetComponent<TankController>().turret;
        ai.canGoForHelp = true;
        ai.batchId = batch;
        tank.SetActive(true);
        return tank;
    }

    [Fact]
    public void HelpGoesToHelpersOfTheBatchCalled()
    {
        AIController caller = battle.enemy.GetComponentInChildren<AIController>();
        caller.canCallForHelp = true;
        caller.minHealthForHelp = 50;
        NavMeshAgent same = Helper(0, 30f).GetComponent<NavMeshAgent>(), other = Helper(1, -30f).GetComponent<NavMeshAgent>();
        Engine.Frame();
        // 60 damage leaves 40, under minHealthForHelp of 50, so the caller asks for help. The
        // batch-0 helper gets a path to the player's position and the batch-1 helper gets none.
        battle.enemy.GetComponent<HealthController>().getHitWithDamage(60f);
        Assert.True(same.hasPath);
        Assert.Equal(0f, Vector3.Distance(battle.player.transform.position, same.destination));
        Assert.False(other.hasPath);
        // With helperIsDifferentBatch set and batchIdForHelp at 1, the next hit under the
        // threshold sends batch 1 instead.
        caller.helperIsDifferentBatch = true;
        caller.batchIdForHelp = 1;
        battle.enemy.GetComponent<HealthController>().getHitWithDamage(10f);
        Assert.True(other.hasPath);
    }

    [Fact]
    public void HelicopterSoldierAndSamDie()
    {
        Constants.Selected_Level = 3;
        GameObject helicopter = Make("Helicopter_01", "EnemyTank");
        HealthController helicopterHealth = helicopter.AddComponent<HealthController>();
        helicopterHealth.killCashValue = 500;
        helicopterHealth.PartsToDestroyOnAir = new[] { Make("Rotor", parent: helicopter.transform) };
        GameObject soldier = Make("SoldierPrefab", "EnemyTank");
        Animator animator = Make("Body", parent: soldier.transform).AddComponent<Animator>();
        HealthController soldierHealth = soldier.AddComponent<HealthController>();
        bool soldierDied = false;
        soldierHealth.onDeath = () => soldierDied = true;
        GameObject sam = Make("SAM", "SAM");
        sam.AddComponent<HealthController>().explosionParticle = battle.explosion;
        GameObject launcher = Make("Launcher", parent: sam.transform);
        Tank3DSAMController samController = launcher.AddComponent<Tank3DSAMController>();
        launcher.AddComponent<SphereCollider>();
        Tank3DSAMCannon cannon = Make("Cannon", parent: sam.transform).AddComponent<Tank3DSAMCannon>();
        helicopter.SetActive(true);
        soldier.SetActive(true);
        sam.SetActive(true);
        Engine.Frame();

        // Two hits of 100 kill the helicopter, pay its 500 and give its rotor a Rigidbody.
        helicopterHealth.getHitWithDamage(100f);
        helicopterHealth.getHitWithDamage(100f);
        Assert.Equal(500, Constants.currentCash);
        Assert.NotNull(helicopterHealth.PartsToDestroyOnAir[0].GetComponent<Rigidbody>());

        // The soldier's death sets the animator's State to 3 and runs onDeath.
        soldierHealth.getHitWithDamage(100f);
        Assert.Equal(3, animator.GetInteger("State"));
        Assert.True(soldierDied);

        // The SAM pays 700 (1200 − 500) and disables its launcher script, the launcher collider
        // and its cannon.
        sam.GetComponent<HealthController>().getHitWithDamage(100f);
        Assert.Equal(1200, Constants.currentCash);
        Assert.False(samController.enabled || samController.collider.enabled || cannon.enabled);
        // The helicopter and the SAM are removed between 1.9 and 2.1 s after their deaths.
        Engine.Run(1.9f);
        Assert.False(helicopter == null);
        Engine.Run(0.2f);
        Assert.True(helicopter == null && sam == null);
    }
}
