using UnityEngine;

/// <summary>
/// One rocket launcher of a boss tank. AIController turns it toward the player and fires from it.
/// </summary>
public class RocketController : MonoBehaviour
{
}
