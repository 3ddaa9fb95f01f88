/*
 * A component with no members; KillShotSetting hands it to the final rocket.
 */
using UnityEngine;

public class KillshotBackmoveCamera : MonoBehaviour
{
}
