using UnityEngine;

/// <summary>
/// Sits on a child of an enemy tank. A hit sets it on the player: the tank's NavMeshAgent drives at
/// the target and nearby enemies are called to join.
/// </summary>
public class EnemyAIController : MonoBehaviour
{
    public float helpRadius = 30f;
    public Animator animator;
    private GameObject target;

    public void SetTarget(GameObject target)
    {
        this.target = target;
    }

    public void InitAI()
    {
        if (target != null)
        {
            transform.parent.GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
        }
    }

    /// <summary>Every other enemy AI within helpRadius takes the same target.</summary>
    public void CallForHelpAI()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("EnemyTank"))
        {
            EnemyAIController helper = enemy.GetComponentInChildren<EnemyAIController>();
            if (helper != null && helper != this && Vector3.Distance(enemy.transform.position, transform.position) < helpRadius)
            {
                helper.SetTarget(target);
                helper.InitAI();
            }
        }
    }

    public void PlayDeathAnimation()
    {
        animator.SetInteger("State", 3);
    }
}
