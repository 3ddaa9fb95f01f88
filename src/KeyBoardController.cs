/*
 * Maps keyboard input onto the assigned TankController each frame: Space fires with a camera
 * shake, A and D turn the turret, and held arrow keys drive.
 */
using UnityEngine;

public class KeyBoardController : MonoBehaviour
{
	public TankController Tank;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
			Tank.fireRocket();
		}
		if (Input.GetKey(KeyCode.A))
		{
			Tank.turnTurretLeft();
		}
		if (Input.GetKey(KeyCode.D))
		{
			Tank.turnTurretRight();
		}
		// setIdle runs before the held-key checks, so if another arrow is still held the tank
		// moves again in the same frame.
		if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
		{
			Tank.setIdle();
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			Tank.moveForward();
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			Tank.moveBackward();
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			Tank.moveRight();
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			Tank.moveLeft();
		}
	}
}
