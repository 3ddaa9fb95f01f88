/*
 * Schedules its own destruction timeOut seconds after Awake, cancelling any pending call first so
 * only one is queued.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {

    public float timeOut=1f;
    private bool detachChildren = false;
	// Use this for initialization
	void Awake ()
    {
        CancelInvoke("DestroyNow");
        Invoke("DestroyNow", timeOut);
	}
	void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }
        DestroyObject(gameObject); 

    }
}
