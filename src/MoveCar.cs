/*
 * Drives a NavMeshAgent through the MovePoint children of Path in order, once is_auto_move is set
 * or moveCar is called. A coroutine re-sets the destination every half second and advances when
 * within 5 units; with loop_path it wraps forever, otherwise it disables the agent after the last
 * point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveCar : MonoBehaviour
{
    public Transform Path;
    public bool loop_path = false;
    public bool is_auto_move = false;

    
    MovePoint[] waypoints;
    NavMeshAgent agent;
    bool is_auto_move_triggered = false;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        waypoints = Path.GetComponentsInChildren<MovePoint>();
    }

    private void Update()
    {
        // The flag makes the auto-start happen only once, even though is_auto_move stays true.
        if (!is_auto_move_triggered && is_auto_move)
        {
            moveCar();
            is_auto_move_triggered = true;
        }
    }

    IEnumerator CarMoveRoutine()
    {
        float minDistance = 5;

        int point = 0;
        while (point < waypoints.Length)
        {
            if (agent.enabled && agent.isActiveAndEnabled)
            {
                agent.SetDestination(waypoints[point].transform.position);
            }
            yield return new WaitForSeconds(0.5F);

            if (Vector3.Distance(transform.position, waypoints[point].transform.position) < minDistance)
            {
                point++;
                if (loop_path && point == waypoints.Length)
                {
                    point = 0;
                }
            }
        }

        agent.enabled = false;
    }

    public void moveCar()
    {
        StartCoroutine("CarMoveRoutine");
    }
}
