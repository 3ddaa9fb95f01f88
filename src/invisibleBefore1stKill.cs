/*
 * Shows this object's mesh once firstTank has been destroyed.
 */
using UnityEngine;

public class invisibleBefore1stKill : MonoBehaviour 
{
	public GameObject firstTank;

	void Start () 
	{
		
	}

	void LateUpdate()
	{
		if (firstTank == null)
			gameObject.GetComponent<MeshRenderer>().enabled = true;
	}
}
