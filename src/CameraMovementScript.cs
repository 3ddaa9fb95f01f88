/*
 * Moves and rotates the camera object toward the local position and rotation of one of two preset
 * transforms over a fixed duration. It does this by passing iTween hashes of target, local flag,
 * time and easing.
 */
using UnityEngine;

public class CameraMovementScript : MonoBehaviour {
    private bool IsBobo;

    public Transform Robo;
    public Transform Tank;

    public float time;
    public iTween.EaseType ease;

    void Start() {
    }

    public void MoveToRobo() {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", Robo.localPosition, "islocal", true, "time", time, "easetype", ease));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Robo.localEulerAngles, "islocal", true, "time", time, "easetype", ease));
    }

    public void MoveToTank() {
        // The tank move uses the fixed easeInExpo curve instead of the ease field, while its
        // rotation still uses ease.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", Tank.localPosition, "islocal", true, "time", time, "easetype", "easeInExpo"));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Tank.localEulerAngles, "islocal", true, "time", time, "easetype", ease));
    }
}
