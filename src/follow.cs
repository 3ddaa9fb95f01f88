/*
 * Keeps this object glued to the object tagged AimFocusTarget. That object is found again on each
 * enable. Every frame the script moves toward its position and copies its rotation.
 */
using UnityEngine;
using System.Collections;

public class follow : MonoBehaviour 
{
	bool isCoroutineExecuting;
	public float speed;
	public GameObject FocusAimTarget;

	void Awake()
	{
		FocusAimTarget = GameObject.FindGameObjectWithTag("AimFocusTarget");
	}

	void OnEnable()
	{
		FocusAimTarget = GameObject.FindGameObjectWithTag("AimFocusTarget");
	}

	void Start () 
	{
		
	}

	void Update () 
	{
		// speed is the weight of the current position: 0 snaps onto the target, 1 stays put.
		transform.position = Vector3.Slerp(FocusAimTarget.transform.position, transform.position, speed);
		transform.rotation = FocusAimTarget.transform.rotation;
	}

	IEnumerator ExecuteAfterTime(float time)
	{
		// The flag turns overlapping calls into no-ops, so one delayed snap runs at a time.
		if (isCoroutineExecuting)
			yield break;
		isCoroutineExecuting = true;
		yield return new WaitForSeconds(time);

		transform.position = FocusAimTarget.transform.position;
		transform.rotation = FocusAimTarget.transform.rotation;	
		
		isCoroutineExecuting = false;
	}
}
