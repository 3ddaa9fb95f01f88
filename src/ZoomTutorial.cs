/*
 * Carries one public flag, IsTankDestroyed, and no behaviour of its own.
 */
using UnityEngine;

public class ZoomTutorial : MonoBehaviour
{
    public bool IsTankDestroyed;
}
