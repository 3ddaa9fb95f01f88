using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Simple targeting AI script.
/// AI activates when player is in range and pursues said player
/// and fires on them when visible. Only located in the X-Z plane.
/// Requires a character controller and collider.
/// </summary>
public class AIController : MonoBehaviour
{
    public float reloadTime = 5f;
    //Have Two Child Objects
    public GameObject tankObject;
    public TankController tankController;
    public GameObject turret;
    public AudioSource fireSound;

    public bool IsTank = true;

    /// Reference to the AIs navmesh agent.
    private NavMeshAgent agent;
    /// This AIs starting position.
    private Vector3 defaultLocation;
    private float lastTime;
    private float speed = 1f;
    public bool IsBoss;
    public RocketController[] BossRocketControllers;
    private float[] launcherLastTime;
    public bool canTriggerOnHit = false;
    public bool canCallForHelp = false;
    public int minHealthForHelp;
    public bool canGoForHelp = false;
    public int batchId = 0;
    public int batchIdForHelp = 1;
    public bool helperIsDifferentBatch = false;
    public bool callHelpAfterDeath = false;

    void Start()
    {
        agent = tankObject.GetComponent<UnityEngine.NavMeshAgent>();
        defaultLocation = tankObject.transform.position;

        // The reload counter starts TimeFromReload seconds into the reload. For example, with
        // reloadTime 5 and TimeFromReload 2, lastTime starts at 3, so the first shot needs about 2
        // more seconds.
        lastTime = (reloadTime - TimeFromReload);
        launcherLastTime = new float[BossRocketControllers.Length];
        for (int i = 0; i < BossRocketControllers.Length; i++)
        {
            // The boss launchers start at staggered counts 4 apart, so with reloadTime 5 the
            // values are 5, 1, -3, and so on, and the launchers become ready at different times.
            launcherLastTime[i] = reloadTime - (4 * i);
        }

    }

    /// Sets player as this AIs target.
    void SetTarget(GameObject target)
    {
        // A coroutine starts only while the agent has no path, so repeated calls do not stack
        // chase loops.
        if (agent && agent.enabled && !agent.hasPath && target != null)
        {
            StartCoroutine(MoveToTarget(target));
        }
    }

    // Using Coroutine because code is spaghetti and we need a delay for certain things
    IEnumerator MoveToTarget(GameObject target)
    {
        player = target;
        if (!agent.hasPath && target != null)
        {
            // The destination is refreshed once a second until the player is destroyed or
            // deactivated.
            while (player != null && player.activeSelf)
            {
                if (agent && agent.enabled)
                {
                    agent.SetDestination(player.transform.position);
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }
    /// Sends the AI back to pos is was spawned at.
    void MoveToDefaultLocation()
    {
        if (agent)
        {
            agent.SetDestination(defaultLocation);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerTank"))
        {
            IsTriggerStay = false;
        }
    }

    public float TimeFromReload;
    /// <summary>
    /// This runs every 0.2 s while the player is inside the trigger, and each tick advances the
    /// reload by the 0.2 s it waits.
    /// </summary>
    IEnumerator TriggerStayDelay(){
        while(IsTriggerStay){
            if(!IsBoss){
                if (other != null && other.CompareTag("PlayerTank"))
                {
                    lastTime += 0.2f;
                    SetTarget(other.gameObject);
                    IsTargetSet = true;
                    Vector3 fwd = turret.transform.TransformDirection(Vector3.forward);
                    
                    // Cast a ray in the forward direction of this AI's gun and check if it is hitting the player
                    RaycastHit hit;
                    // The AI fires only when the turret's forward ray hits the player first and
                    // the reload has run out.
                    if (Physics.Raycast(turret.transform.position, fwd, out hit) && hit.collider.CompareTag("PlayerTank")&&(lastTime>reloadTime)) 
                    {
                        // If so then reset the debounce for firing
                        lastTime = 0f;
                        if (IsTank)
                        {
                            tankController.fireRocket();
                            if (fireSound != null)
                            {
                                fireSound.Play();
                            }
                            // The shots-fired sound plays on the first of every four shots.
                            // Constants.shotsInterval is static, so the count is shared by every
                            // AI.
                            if (Constants.shotsInterval == 0)
                            {
                                FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.ShotsFired);
                            }
                            Constants.shotsInterval++;
                            if (Constants.shotsInterval == 4)
                            {
                                Constants.shotsInterval = 0;
                            }
                        }
                        else
                        {
                            tankController.FireCannon();
                        }
                    }
                }

            }else{
                
                if (other != null && other.CompareTag("PlayerTank"))
                {
                    for (int i = 0; i < BossRocketControllers.Length; i++)
                    {
                        launcherLastTime[i] += 0.2f;
                        SetTarget(other.gameObject);
                        // When a launcher sees the player, every launcher fires at once, but only
                        // the reload of the launcher that saw the player resets.
                        if (launcherLastTime[i] > reloadTime)
                        {
                            SetTarget(other.gameObject);
                        }
                    }
                    IsTargetSet = true;
                    for (int i = 0; i < BossRocketControllers.Length; i++)
                    {
                        Vector3 fwdnew = BossRocketControllers[i].transform.TransformDirection(Vector3.forward);
                        
                        // Cast a ray in the forward direction of this AI's gun and check if it is hitting the player
                        RaycastHit hitnew;
                        if (Physics.Raycast(BossRocketControllers[i].transform.position, fwdnew, out hitnew))
                        {
                            if (hitnew.collider.CompareTag("PlayerTank"))
                            {
                                if (launcherLastTime[i] > reloadTime)
                                {
                                    launcherLastTime[i] = 0f;
                                    if (IsTank)
                                    {
                                        for (int j = 0; j < BossRocketControllers.Length; j++)
                                        {
                                            tankController.FireRocket(BossRocketControllers[j],hitnew.collider.transform);

                                        }
                                    }
                                    else
                                    {
                                        tankController.FireCannon();
                                    }
                                }
                            }
                            else
                            {
                                rotation = Quaternion.LookRotation(other.transform.position - BossRocketControllers[i].transform.position);
                                // Adding 2 puts the Slerp factor above 1, which Unity clamps, so
                                // the launcher snaps straight to the player.
                                BossRocketControllers[i].transform.rotation = Quaternion.Slerp(BossRocketControllers[i].transform.rotation, rotation, Time.deltaTime * speed + 2);
                            }

                        }
                        else
                        {
                            rotation = Quaternion.LookRotation(other.transform.position - BossRocketControllers[i].transform.position);
                            BossRocketControllers[i].transform.rotation = Quaternion.Slerp(BossRocketControllers[i].transform.rotation, rotation, Time.deltaTime * speed + 2);
                        }

                    }

                }
            }
          
             yield return new WaitForSeconds(0.2f);
        }
    }
    /// Turns the turret toward the player while a target is set.
    void LateUpdate()
    {
        // The turret is turned in LateUpdate so it aims after the frame's movement is done.
        if (IsTargetSet && other != null)
        {
            MoveTurretTowardPlayer();
        }
    }

    void MoveTurretTowardPlayer()
    {
        if (IsBoss)
        {
            Vector3 dir = other.transform.position - turret.transform.position;
            rotation = Quaternion.LookRotation(dir);
            turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, rotation, Time.deltaTime * speed);
        }
        else
        {
            Vector3 dir = other.transform.position - turret.transform.position;
            rotation = Quaternion.LookRotation(dir);
            turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, rotation, Time.deltaTime * speed);
        }

    }
    GameObject player;
    bool IsTargetSet = false;
    Quaternion rotation;
    bool IsTriggerStay = false;
    bool exit = false;
    Collider other;
    IEnumerator triggerStayLoop;
    /// <summary>
    /// other keeps the last player collider that entered. Each entry replaces the running loop with
    /// a new one, which exits once OnTriggerExit clears IsTriggerStay.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("PlayerTank"))
        {
            other = col;
            IsTriggerStay = true;
            if (triggerStayLoop != null)
            {
                StopCoroutine(triggerStayLoop);
            }
            triggerStayLoop = TriggerStayDelay();
            StartCoroutine(triggerStayLoop);
        }

    }
}
