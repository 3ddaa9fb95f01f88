/*
 * Drives a fired projectile that removes itself after a timeout or on a counted collision. On
 * impact it spawns an explosion aligned to the hit surface, then reacts according to the tag of
 * what it hit. Player-tagged targets get a camera shake, a robot animation or a rigidbody push,
 * and then damage. Enemy-tagged targets take damage and have their AI woken. KillObject is shared
 * by the timeout and collision paths and either hides or destroys the rocket.
 */
using System;
using UnityEngine;

// Attach this script as a parent to the rocket prefab. A child trail object can also be attached to get the trail effect.

public class RocketScript : MonoBehaviour
{
    public GameObject explosionParticle;
    public float damage = 3f;
    public bool isFinalBullet;
    public bool IsBullet;
    public KillshotBackmoveCamera backcamera;
    public bool IsGunFire;
    public bool IsFireFromPlayer;
    public float timeOut = 5f;

    void Start()
    {
        // Destroy the rocket after n seconds if it doesn't hit anything
        Invoke("KillObject", timeOut);
    }

    void Update()
    {}

    void OnCollisionEnter(Collision target)
    {
        // Find the contact point to align the explosion so that it is parallel to the surface it hit
        ContactPoint contact = target.contacts[0];
        // Rotates world up onto the surface normal, so the explosion's up axis points away from
        // the surface; a hit on flat ground, with normal up, gives no rotation.
        Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        if (explosionParticle != null)
        {
            // Instantiate the explosion where the rocket is with the hit rotation
            Instantiate(explosionParticle, contact.point, hitRotation);
        }
        //Hit A Trash Bin
        if (target.gameObject.name.Contains("Weapon") || target.gameObject.name.Contains("Trash") || target.gameObject.name.Contains("Barrel") ||
            target.gameObject.name.Contains("Box") || target.gameObject.name.Contains("Toilet")||target.gameObject.name.Contains("Sand"))
        {
            // Objects whose name contains any of these words get a Rigidbody added, so physics can
            // move them after the hit.
            target.collider.gameObject.AddComponent<Rigidbody>();

        }
        if (target.gameObject.CompareTag("soldier"))
        {
           
        }
        // Hits on an object named SoldierPrefab or tagged Rocket stop here: the explosion has
        // already spawned, but the rocket deals no damage and stays until the timeout removes it.
        if (target.gameObject.name.Equals("SoldierPrefab")) { return; }
        if (target.gameObject.CompareTag("Rocket")) { return; }

        // The rocket is removed before any damage is applied; Destroy takes effect at the end of
        // the frame, so the rest of this method still runs.
        KillObject();
        if (target.gameObject.CompareTag("PlayerTank"))
        {
            if (!IsBullet)
            {
                // Bullets skip the camera shake; only other projectiles shake the main camera.
                if (GameObject.FindGameObjectWithTag("MainCamera") != null)
                {
                    if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>() != null)
                    {
                        // Add shake on cameras
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().hitShakeCamera();
                    }
                }
            }
            // For robots, getExpectedDamage picks the animation: a positive result plays the hit
            // animation, anything else plays the die animation. Non-robots with a rigidbody get an
            // impulse on one of four diagonals, each axis signed by its own roll, where an odd
            // result from 0 to 9 gives -0.7.
            if (target.gameObject.GetComponent<RobotController>() != null && target.gameObject.GetComponent<RobotController>().GetIsRobot())
            {
                if (target.gameObject.GetComponent<HealthController>() != null && target.gameObject.GetComponent<HealthController>().getExpectedDamage(damage) > 0f)
                {
                    target.gameObject.GetComponent<RobotController>().setGetHitAnimation();
                }
                else
                {

                    target.gameObject.GetComponent<RobotController>().setDieAnimation();
                }
            }
            else if(target.rigidbody!=null)
            {
                target.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(0, 10) % 2 != 0 ? -0.7f : 0.7f, 0, UnityEngine.Random.Range(0, 10) % 2 != 0 ? -0.7f : 0.7f)*5000000, ForceMode.Impulse);

            }
            if (target.gameObject.GetComponent<HealthController>() != null)
            {
                          
                              target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
               
            }
        }
        else if (target.gameObject.CompareTag("EnemyTank"))
        {
            if (!IsGunFire)
            {
                if (GameObject.FindGameObjectWithTag("PlayerTank") != null)
                {
                    // Unless the shot is gun fire, damage is overwritten with the damage value
                    // held by the player tank's HealthController, so the rocket's own damage field
                    // does not apply here.
                    damage = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<HealthController>().damage;
                }
                if (target.gameObject.GetComponent<RobotController>() != null)
                {
                    if (target.gameObject.GetComponent<RobotController>().GetIsRobot())
                    {
                        if (target.gameObject.GetComponent<HealthController>() != null)
                        {
                            if (target.gameObject.GetComponent<HealthController>().getExpectedDamage(damage) > 0f)
                            {
                                target.gameObject.GetComponent<RobotController>().setGetHitAnimation();
                            }
                        }
                    }
                }
            }
            if (target.gameObject.GetComponent<HealthController>() != null)
            {
                
                    target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
                
            }
              
                // Call on help
                if (target.gameObject.GetComponentInChildren<EnemyAIController>() != null)
                {
                    // An enemy AI on the hit object or its children is pointed at the player,
                    // initialised and told to call for help, in that order.
                    target.gameObject.GetComponentInChildren<EnemyAIController>().SetTarget(GameObject.FindGameObjectWithTag("PlayerTank"));
                    target.gameObject.GetComponentInChildren<EnemyAIController>().InitAI();
                    target.gameObject.GetComponentInChildren<EnemyAIController>().CallForHelpAI();
                }
            
         
                if (target.gameObject.CompareTag("SAM"))
                {
                }
            
        }
        
        if (target.gameObject.GetComponent<EnemyAIFireAlert>() != null)
        {
        }
       

    }

    void KillObject()
    {
        // Stops the child emitter and lets its animator destroy it once its particles are gone, so
        // a trail fades out instead of vanishing.
        ParticleEmitter gameObjectsEmitor = gameObject.GetComponentInChildren<ParticleEmitter>();
        if (gameObjectsEmitor != null)
        {
            gameObjectsEmitor.emit = false;
        }
        ParticleAnimator gameObjectParticleAnimator = gameObject.GetComponentInChildren<ParticleAnimator>();
        if (gameObjectParticleAnimator != null)
        {
            gameObjectParticleAnimator.autodestruct = true;
        }
        // A final bullet is only deactivated and turns on the backcamera. Other rockets detach
        // their children first, so a trail survives the rocket's Destroy.
        if (isFinalBullet)
        {
            if (backcamera != null)
            {
                backcamera.gameObject.SetActive(true);
            }
            gameObject.SetActive(false);
        }
        else
        {
            transform.DetachChildren();
            Destroy(gameObject);

        }

    }

}
