/*
 * Orbits point about world up at 20 degrees a second when allowed.
 */
using UnityEngine;

public class rotateAroundTank : MonoBehaviour 
{
	public GameObject point;
	public bool isRotationAllowed;

	void Start () 
	{
		
	}
	

	void Update () 
	{
		if (isRotationAllowed)
			transform.RotateAround (point.transform.position, Vector3.up, 20 * Time.deltaTime);
	}
}
