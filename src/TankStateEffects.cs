using UnityEngine;

public class TankStateEffects : MonoBehaviour
{
    public GameObject damageEffect;
    public float lowHealth = 0.3f;

    /// <summary>Shows the hull's damage effect once health falls below lowHealth of the total.</summary>
    public void UpdateStateOnDamage(float health, float totalHealth)
    {
        damageEffect.SetActive(health / totalHealth < lowHealth);
    }
}
