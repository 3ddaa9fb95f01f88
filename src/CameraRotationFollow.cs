/*
 * Caches the transform tagged PlayerTank, searching each frame until one exists, and provides an
 * angle helper.
 */
using UnityEngine;

public class CameraRotationFollow : MonoBehaviour {

    private Transform target;

    private void Start() {
    }

    private void Update() {
        if (getTarget() != null)
        {
        }
    }

    /// <summary>
    /// Removes at most one turn before clamping: -370 becomes -10, then is limited to min..max.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max) {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    private Transform getTarget() {
        if (target == null && GameObject.FindGameObjectWithTag("PlayerTank") != null){
            target = GameObject.FindGameObjectWithTag("PlayerTank").transform;
        }
        return target;
    }
}
