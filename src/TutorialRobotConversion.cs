/*
 * Runs one coroutine from Start that triggers the transform animation on an attached
 * RobotController, waits four seconds, then loops a missile-fire animation, a half-second pause, a
 * rocket launch and a four-second pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialRobotConversion : MonoBehaviour {
    private bool keepFiring = true;
    /// <summary>
    /// Kept so stopFireRoutine can stop this exact coroutine instance.
    /// </summary>
    private IEnumerator fireRoutine;
    void Start() {
        fireRoutine = transformAndFire();
        StartCoroutine(fireRoutine);
    }

    IEnumerator transformAndFire() {
        // A zero wait still yields, so the transform animation starts on a later frame, not inside
        // Start.
        yield return new WaitForSeconds(0);
        // The component is looked up again at each step; if it is missing, the timing still runs
        // but nothing plays.
        if (GetComponent<RobotController>() != null) {
            GetComponent<RobotController>().setTransformAnimation();
        }
        yield return new WaitForSeconds(4f);
        // The loop runs until stopFireRoutine clears keepFiring and stops this coroutine.
        while (keepFiring) {
            {
                if (GetComponent<RobotController>() != null) {
                    GetComponent<RobotController>().setMissileFireAnimation();
                }
                yield return new WaitForSeconds(.5f);
                if (GetComponent<RobotController>() != null) {
                    GetComponent<RobotController>().fireRocket();
                }
                yield return new WaitForSeconds(4f);
                
            } 
        }
        
    }

    public void stopFireRoutine() {
        // keepFiring is never set back to true, so firing stays off for this component's lifetime.
        keepFiring = false;
        StopCoroutine(fireRoutine);
    }
        // Update is called once per frame
        void Update() {

    }
}
