/*
 * Moves the object each frame along its local up axis at speed, with the rotation taken from the
 * joystick's SendAngle event. It also offers a dash that slides the position dashDistance further
 * along that axis. OnEnable subscribes to both joystick events and OnDisable removes them, so a
 * disabled player stops steering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Player_Movement : MonoBehaviour
{

	public int speed;
	public float dashDistance;
	public float dashSpeed;

	private Vector2 direction;

	public void NewDirection(Quaternion direction)
	{
		transform.rotation = direction;
	}

	public void SetRotationOfObject(float angle)
	{
		// Rotation is only about z, so angle 0 leaves the up axis pointing world up.
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
	}

	public void UpdateDirection(Vector2 newDirection)
	{
		direction = newDirection;
	}


	IEnumerator Dash()
	{
		Vector2 startingPos = transform.position;
		Vector2 afterDashPos = PositionAfterDashing(startingPos);

		// Dash duration in seconds: a distance of 3 at speed 6 takes 0.5.
		float time = dashDistance / dashSpeed;
		float elapsedTime = 0f;
		while (elapsedTime < time)
		{
			transform.position = Vector2.Lerp(startingPos, afterDashPos, (elapsedTime / time));
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// The loop ends with the last lerp fraction below 1, so the exact end point is set here.
		transform.position = afterDashPos;
	}

	public void DashDummy()
	{
		// Stopping any running dash by name lets a new dash start from the current position rather
		// than two running at once.
		StopCoroutine("Dash");
		StartCoroutine("Dash");
	}

	Vector2 PositionAfterDashing(Vector2 startingPosition)
	{
		return startingPosition + ((Vector2)(transform.up) * dashDistance);
	}

	private void Update()
	{
		transform.position += transform.up * speed * Time.deltaTime;
	}

	private void OnDisable()
	{
		JS_Image_Script.SendAngle -= SetRotationOfObject;
		JS_Image_Script.OnDragJS -= UpdateDirection;
	}

	private void OnEnable()
	{
		JS_Image_Script.SendAngle += SetRotationOfObject;
		JS_Image_Script.OnDragJS += UpdateDirection;
	}
}
