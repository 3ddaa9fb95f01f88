/*
 * Runs the first tutorial level as a chain of on-screen hints. When enabled, a player who has
 * cleared more than one level gets controls turned on by their progress, and the object then
 * deactivates itself. Otherwise the tutorial starts and MoveJoystick steps through the hints. Each
 * step waits until the shared static Constants.tutorialIncremental reaches the next value. In this
 * file only LastTankLeft raises that counter, from the level controller's remaining-enemy count;
 * AnimateText types each hint into textmesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JoyStickNew;

public class tutorial01 : MonoBehaviour
{

	/// <summary>
	/// Remaining-enemy count from the latest LastTankLeft poll.
	/// </summary>
	private int enemiesCountLeft;
	private Tank3DLevelController levelController;
	public JoyStickNew.CNThrowableTouchpad touchpas;
    public GameObject Joystick;


    public Transform turretRotation;
	public GameObject joystickForward;
	public GameObject fireButton;
	public GameObject fireButtonHand;
	public TextMesh tutText;
    public GameObject pauseButton;
    public GameObject turret;
    /// <summary>
    /// Partly typed hint that AnimateText grows one character at a time and copies to textmesh.
    /// </summary>
    string str;
    public TextMesh textmesh;
    public GameObject tutorialText;
    public GameObject TutPanel;
    public GameObject RightSwipe;
    public GameObject touchControls;
    public GameObject joystickRight;
    public GameObject follow2;
    public GameObject touchControl;
    public GameObject gunFire;
    public GameObject zoomButton;
    public GameObject airStrikeButton;
    public GameObject gunFireButton;
    public GameObject MenuButtonOnLevelup;
    public GameObject tankcamera;
    public GameObject TankAI;
    // Use this for initialization
    void Start()
	{
        // Start is deferred while the object is inactive, so these buttons are hidden here only
        // when OnEnable took the tutorial path and left the object active.
        zoomButton.SetActive(false);
        airStrikeButton.SetActive(false);
        gunFireButton.SetActive(false);

        // The true argument includes inactive children, so hidden labels are localized as well;
        // only text exactly equal to "Tutorial" is replaced.
        foreach (TextMesh textMesh in GetComponentsInChildren<TextMesh>(true))
        {
            if (textMesh.text == "Tutorial")
            {
                textMesh.text = "   教程";
            }
            Debug.Log("tutorial01 TextMesh text -------" + textMesh.text);
        }
    }

	/// <summary>
	/// Hides the pause and level-up menu buttons again one second after OnEnable, so one turned on
	/// during that second still ends up hidden.
	/// </summary>
	IEnumerator disablePause()
	{
        yield return new WaitForSeconds(1f);
        pauseButton.SetActive(false);
        if (MenuButtonOnLevelup != null)
        {
            MenuButtonOnLevelup.SetActive(false);
        }
    }

    void OnEnable()
	{
		// Example: with 3 levels cleared, the fire button, touch control and gun fire are shown,
		// zoom is shown (3 > 2), air strike stays off (needs more than 3), and the tutorial never
		// starts.
		int prefStage = PreferenceManager.getClearedLevel();
		if (prefStage > 1)
		{
            fireButton.SetActive(true);
            touchControl.SetActive(true);
            if (gunFire != null) {
                gunFire.SetActive(true);
            }
            if (prefStage > 2 && zoomButton != null)
            {
                zoomButton.SetActive(true);
            }
            if (prefStage > 3 && airStrikeButton != null)
            {
                airStrikeButton.SetActive(true);
            }

            gameObject.SetActive(false);
        }
		else
		{
            GAManager.LogDesignEvent("Tutorial:Tutorial1:Start");

            Constants.IsTopDownAllowd = false;

            fireButton.SetActive(false);
			levelController = FindObjectOfType<Tank3DLevelController>();
			// Polls enemies every half second, beginning two seconds after enabling, for the rest
			// of the object's life.
			InvokeRepeating("LastTankLeft", 2f, .5f);

            GAManager.LogDesignEvent("Tutorial:Tutorial1:TankMoveForward");

            // Stays true until disableUIOnEnd resets it.
            Tank3DGamePlayTutorial.HaltRotation = true;
            joystickForward.SetActive(true);
            StartCoroutine(MoveJoystick());
            touchControl.SetActive(false);
            pauseButton.SetActive(false);

            StartCoroutine(AnimateText("向前移动操纵杆 \n\n 沿着绿色的路走"));
            if (MenuButtonOnLevelup != null)
            {
                MenuButtonOnLevelup.SetActive(false);
            }
            StartCoroutine(disablePause());
		}
	}

	void LastTankLeft()
	{
		// Only two transitions happen here: one enemy left at step 4 moves to 5, and none left at
		// step 7 moves to 8; any other count or step leaves the counter alone.
		enemiesCountLeft = levelController.RemainingEnemies();
		if (enemiesCountLeft == 1 && Constants.tutorialIncremental == 4)
		{
			Constants.tutorialIncremental = 5;
		}
		else if (enemiesCountLeft == 0 && Constants.tutorialIncremental == 7)
		{
			Constants.tutorialIncremental = 8;
		}
	}

	/// <summary>
	/// Called through Invoke two seconds after MoveJoystick's first wait, and each lookup is
	/// guarded by a null check.
	/// </summary>
	void DisableBackMovement() {
		if (GameObject.FindGameObjectWithTag("PlayerTank") != null) {
			GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<SingleJoyStickController>().DisableBackwardMove();
		}

		if (turret.GetComponent<CameraFollowExample>() != null) {
			turret.GetComponent<CameraFollowExample>().isFirstTutorial = true;
		}
	}

	/// <summary>
	/// Each while loop yields once per frame until the counter reaches the next step. If the
	/// counter jumps several values at once, the later loops exit at once and their setup runs one
	/// after another in the same frame.
	/// </summary>
	IEnumerator MoveJoystick()
	{
		yield return new WaitForSeconds(1f);
		Invoke("DisableBackMovement", 2);
        // Loops the hand graphic from its position to local Y 5485 every 1.5 seconds, snapping
        // back each loop.
        LeanTween.moveLocalY(joystickForward, 5485f, 1.5f).setLoopClamp();
		while (Constants.tutorialIncremental < 1)
		{
			yield return new WaitForEndOfFrame();
		}

        joystickForward.SetActive(false);
		joystickRight.SetActive(true);
		tutText.text = "Turn Joystick Left to turn Tank";

        LeanTween.moveLocalX(joystickRight,-582, 1.5f).setLoopClamp();
		while (Constants.tutorialIncremental < 2)
		{
			yield return new WaitForEndOfFrame();
		}
		
        joystickForward.SetActive(true);
        joystickRight.SetActive(false);
        // Cancels the old tween first, so two looping tweens don't drive the same object at once.
        LeanTween.cancel(joystickForward);
        LeanTween.moveLocalY(joystickForward, 5485f, 1.5f).setLoopClamp();
        tutText.text = "Move forward towards Enemy Tank";

        GameObject.FindGameObjectWithTag("EnemyTank").GetComponent<tutorialTankFire>().StopFire();
        while (Constants.tutorialIncremental < 3)
		{
			yield return new WaitForEndOfFrame();
		}

        joystickForward.SetActive(false);
        tutText.text = "Aim On The Enemy Tank";
        Joystick.SetActive(false);
        RightSwipe.SetActive(true);
        LeanTween.moveLocalX(RightSwipe, -200, 1.5f).setLoopClamp();
        while (Constants.tutorialIncremental < 4)
		{
			yield return new WaitForEndOfFrame();
		}

        RightSwipe.SetActive(false);
        tutText.text = "Now Press Fire Button";
        fireButtonHand.SetActive(true);
        LeanTween.scale(fireButtonHand, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
        while (Constants.tutorialIncremental <5)
		{
			yield return new WaitForEndOfFrame();
		}

        fireButtonHand.SetActive(false);
        // Resets the hand to a fixed spot, since the cancelled tween left it somewhere along its
        // path.
        joystickForward.transform.localPosition = new Vector3(-683, 5379.714f, -69.6036f);
        joystickForward.SetActive(true);
        Joystick.SetActive(true);
        LeanTween.cancel(joystickForward);
        LeanTween.moveLocalY(joystickForward, 5485f, 1.5f).setLoopClamp();
        tutText.text = "Now Move forward to Kill Another Enemy Tank";
        touchControls.SetActive(true);
        follow2.GetComponent<CameraFollowExample>().enabled = true;
        // The touchpad's SpeedDecay is 0.9 for this step and set to 0 for the final one.
        touchControls.GetComponent<CNThrowableTouchpad>().SpeedDecay = 0.9f;
		while (Constants.tutorialIncremental < 6)
		{

			yield return new WaitForEndOfFrame();
		}

        /*GA Event design*/
        GAManager.LogDesignEvent("Tutorial:Tutorial1:TankStop");

        joystickForward.SetActive(false);
        // Freezes the player tank's X and Z position and all rotation, so it stays put through the
        // swipe and fire steps.
        GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<Rigidbody>().constraints =
        RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;

        Joystick.SetActive(true);

        GAManager.LogDesignEvent("Tutorial:Tutorial1:SwipeRight");
        StartCoroutine(AnimateText("Swipe Right"));
        RightSwipe.SetActive(true);
        RightSwipe.transform.localPosition = new Vector3(-422.631f, 5579.914f, -69.60336f);
        LeanTween.cancel(RightSwipe);
        LeanTween.moveLocalX(RightSwipe, -200f, 1.5f).setLoopClamp();
        touchControl.SetActive(true);
        Joystick.SetActive(false);
        while (Constants.tutorialIncremental < 7)
		{

			yield return new WaitForEndOfFrame();
		}

        /*GA Event design*/
        GAManager.LogDesignEvent("Tutorial:Tutorial1:AimOnTank");

        Joystick.SetActive(false);
        RightSwipe.SetActive(false);
        TankAI.SetActive(false);
        StartCoroutine(AnimateText("Finish the \n \n Enemy !"));
        fireButtonHand.SetActive(true);
        fireButton.SetActive(true);
        LeanTween.cancel(fireButtonHand);
        LeanTween.scale(fireButtonHand, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
        follow2.GetComponent<CameraFollowExample>().enabled = false;
        touchControl.SetActive(false);
        // Sets the turret to a fixed aim while camera follow and touch aiming are off, so the
        // player can't turn it before firing.
        turretRotation.Rotate(0,7,0);
        turret.transform.localEulerAngles = new Vector3(0, 18.5f, 0);
        touchControls.GetComponent<CNThrowableTouchpad>().SpeedDecay = 0;
        while (Constants.tutorialIncremental < 8)
        {

            yield return new WaitForEndOfFrame();
        }
        // Reached when the counter hits 8, which in this file LastTankLeft sets when no enemies
        // remain at step 7.
        GAManager.LogDesignEvent("Tutorial:Tutorial1:Complete");
    }

	void Update()
	{
    }

	/// <summary>
	/// Undoes the HaltRotation set in OnEnable and hides the remaining tutorial UI.
	/// </summary>
	public void disableUIOnEnd()
	{
        fireButtonHand.SetActive(false);
        TutPanel.SetActive(false);
        Tank3DGamePlayTutorial.HaltRotation = false;
	}

    /// <summary>
    /// Example: "Swipe Right" has 11 characters, so it types in about 0.33 seconds; the final
    /// two-second wait only delays the coroutine's end.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    { Debug.Log("tutorial01 AnimateText ------------- "+ strComplete);
        int i = 0;
        str = string.Empty;
        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            textmesh.text = str;
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(2);
        
    }
}
