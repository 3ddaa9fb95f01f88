/*
 * Holds two static floats shared by every instance, with no behaviour.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public static float localHeight;
    public static float distance;
}
