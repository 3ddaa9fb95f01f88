/*
 * Handles the player's control buttons: fire with a reload cooldown, continuous gun fire, zoom,
 * scene reset, and tank/robot transform. fireButton gates on canFire, resets the reload, advances
 * tutorial counters through PreferenceManager, then schedules Fire with Invoke. Fire either takes
 * the kill-shot path or fires rockets from each object tagged PlayerTank. Update refills reloadBar
 * each frame until the reload time reaches rateOfFire, which re-enables firing. Every target
 * object is looked up by tag at call time, so the scene must contain the tagged objects when a
 * button is pressed.
 */
using UnityEngine;
using System.Collections;
using System;

public class tempEvent : MonoBehaviour {
	/// <summary>
	/// Seconds a reload takes; with 3, the bar fills by a third each second.
	/// </summary>
	public float rateOfFire = 3;
	/// <summary>
	/// Seconds elapsed since the last shot; Update only advances it while canFire is false.
	/// </summary>
	private float reloadTime = 3;
	private bool canFire = true;
    private bool canContinuesFire = true;
    private bool isTank = true;
    private GameObject aimColorEffect;
    /// <summary>
    /// Cleared on a transform press and set again by EnableTransformClick 2 seconds later.
    /// </summary>
    private bool CanClickTransform = true;
    private bool canFireAircraft = true;
    /// <summary>
    /// Advanced only while canFireAircraft is false, and it shares reloadBar and rateOfFire with
    /// the main reload.
    /// </summary>
    private float reloadTimeAircraft = 20;

    [SerializeField]
    private UISprite reloadBar;

    private GameObject TransformButton;

    /// <summary>
    /// Starting with an empty delegate lets the event be raised with no subscribers without a null
    /// check.
    /// </summary>
    public static event Action OnAirStrike = delegate{};
	
	/// <summary>
	/// Dispatches on the name of the GameObject this script sits on. fireBTN calls fireRocket
	/// directly, without the canFire gate used by fireButton.
	/// </summary>
	void  OnClick () {
		

        if (gameObject.name.Equals("fireBTN"))
        {
            GameObject[] Players = GameObject.FindGameObjectsWithTag("PlayerTank");
            foreach (GameObject Player in Players)
            {
                if (Player.name.Equals("PlayerTank"))
                {
                    Player.GetComponent<TankController>().fireRocket();
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
                }
            }


        }
        if (gameObject.name.Equals("ZoomButton"))
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
        }
        else if (gameObject.name.Equals("ResetButton"))
        {
            // Loads the scene at build index 0, unlike reset, which loads by name.
            Application.LoadLevel(0);
        }
	}

	public void fireButton(){
		
		// Presses during a reload are ignored until Update sets canFire back.
		if (!canFire)
			return;
		
		canFire = false;
		// Restarts the reload: Update counts up from 0 and the bar refills from empty.
		reloadTime = 0;
		reloadBar.fillAmount = 0;
        // Tutorial counters advance only from their expected step (2 to 3, and 1 to 2), so repeat
        // presses leave them unchanged.
        if (PreferenceManager.getTutorial2Number() == 2)
        {
            PreferenceManager.setTutorial2Number(3);
        }

        if (PreferenceManager.getTutorial3Number() == 1)
        {
            PreferenceManager.setTutorial3Number(2);
        }

        if ((Constants.tutorialIncremental == 7) && (FindObjectOfType<tutorial01>() != null))
        {
            FindObjectOfType<tutorial01>().disableUIOnEnd();
        }
        
        if ((GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>() != null) && ( GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().GetIsRobot() ) ) 
        {
            
            GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().setMissileFireAnimation();
            // The 0.8 s delay lets the robot's missile animation play before the rocket fires.
            // Invoke finds Fire by its name string, so renaming Fire breaks this call.
            Invoke("Fire", 0.8f);
        }
        else
        {
            Invoke("Fire", 0);
        }
		
	}

    void Fire()
    {
        GameObject[] Players = GameObject.FindGameObjectsWithTag("PlayerTank");
        foreach (GameObject Player in Players)
        {
            // When a KillShotSetting exists, Constants.directlyAimingOnEnemy is set and
            // calculateKillShot returns true, FireInTheHole replaces the normal rocket, reload
            // effect and camera shake.
            if ((FindObjectOfType<KillShotSetting>() != null) && (Constants.directlyAimingOnEnemy == true) && (FindObjectOfType<KillShotSetting>().calculateKillShot() == true))
            {
                FindObjectOfType<KillShotSetting>().FireInTheHole();
                
            }
            else
            {
                if ((GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>() != null) && (GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().GetIsRobot()))
                {
                    // A robot that is being hit cancels the shot; the return also skips any
                    // remaining players.
                    if (GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().isGettingHit == true)
                        return;

                    Player.GetComponent<RobotController>().fireRocket();
                }
                else
                {
                    Player.GetComponent<TankController>().fireRocket();
                }

                if (aimColorEffect != null)
                {
                    // The coroutine runs on this component, so it stops if this object is
                    // disabled.
                    StartCoroutine(aimColorEffect.GetComponent<reloadEffect>().reload());
                }

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
            }
        }
    }
    public void ContinuesFiringButton()
    {
        if (!canContinuesFire)
            return;
        {
            GameObject[] Players = GameObject.FindGameObjectsWithTag("PlayerTank");
        foreach(GameObject Player in Players)
        {
            // A robot fires its gun and returns at once, skipping the camera shake. A tank fires,
            // shakes the camera and the loop continues.
            if(Player.GetComponent<RobotController>().GetIsRobot())
            {
                Player.GetComponent<RobotController>().fireGunBullets(); 
                return;
            }
            else
            {
                Player.GetComponent<TankController>().fireGunBullets(); 
                
            }
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCameraForGun();
        }
        }
    }

	void Update () {
		if(!canFire){
			reloadTime += Time.deltaTime;
			// With rateOfFire 3, after 1.5 s the fill is 1.5/3 = 0.5.
			reloadBar.fillAmount = reloadTime/rateOfFire;
			if(reloadTime >= rateOfFire){
				canFire = true;
				// Snaps to full, since the final frame can overshoot (for example 3.02/3).
				reloadBar.fillAmount = 1;
			}
		}

        if (!canFireAircraft)
        {
            reloadTimeAircraft += Time.deltaTime;
            // If both reloads run in the same frame, this write sets the bar last.
            reloadBar.fillAmount = reloadTimeAircraft / rateOfFire;
            if (reloadTimeAircraft >= rateOfFire)
            {
                canFireAircraft = true;
                reloadBar.fillAmount = 1;
            }

        }
	}

	public void reset(){
		Application.LoadLevel("LevelScene");
	}

	public void TutorialZoomDummy(){
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().Zoom_Tutorial();
	}

    public void zoom()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
        if (PreferenceManager.getTutorial3Number() == 0)
        {
            PreferenceManager.setTutorial3Number(1);
        }
    }
    public void OnTransformPressed()
    {
        if (CanClickTransform)
        {
            CanClickTransform = false;
            StartCoroutine(EnableTransformClick());
            if (isTank)
            { 
                // isTank holds the current form: from tank, play the transform to robot, then show
                // the button sprite for switching back.
                GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().setTransformAnimation(); 
                isTank = false;
                GameObject.FindGameObjectWithTag("TransformButton").GetComponent<tk2dSprite>().SetSprite("tank-transform-btn");
            }
            else
            {
                GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<RobotController>().setReverseTransformAnimation(); 
                isTank = true;
                GameObject.FindGameObjectWithTag("TransformButton").GetComponent<tk2dSprite>().SetSprite("robot-transform-btn");
            }
            if (PreferenceManager.getTutorial2Number() == 1)
            {
                PreferenceManager.setTutorial2Number(2);
            }
        }
    }

    IEnumerator EnableTransformClick()
    {
        yield return new WaitForSeconds(2);
        CanClickTransform = true;
    }

    void Start()
    {
        // Looked up once; it may be null, and Fire checks for that before using it.
        aimColorEffect = GameObject.FindGameObjectWithTag("AimColorEffect");
    }

}
