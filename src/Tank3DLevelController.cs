using UnityEngine;

public class Tank3DLevelController : MonoBehaviour
{
    /// <summary>Enemies still alive: a wreck loses its EnemyTank tag (HealthController).</summary>
    public int RemainingEnemies()
    {
        return GameObject.FindGameObjectsWithTag("EnemyTank").Length;
    }
}
