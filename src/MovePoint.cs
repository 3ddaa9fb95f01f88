using UnityEngine;

public class MovePoint : MonoBehaviour {

    public Transform Next;
    public float sizeOfGizmo = 1;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnDrawGizmos()
    {
        // A point without Next draws nothing, not even its sphere, so the last waypoint stays
        // unmarked.
        if (Next != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, Next.transform.position);
            Gizmos.DrawWireSphere(transform.position, sizeOfGizmo);        
        }
    }
}
