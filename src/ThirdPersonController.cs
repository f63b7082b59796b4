using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the hero's CharacterController from the sticks (alljoy.v and alljoy.h, taken relative to
/// the main camera), turns the hero the way it goes, and jumps on alljoy.jumpButton. Landing sends
/// DidLand. Nothing moves while control is off, while stunned (yun) or while frozen (Frezz).
/// </summary>
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class ThirdPersonController : MonoBehaviour
{
	/// <summary>
	/// Static: the local hero's control, shared by the scripts that lock and free it.
	/// </summary>
	[System.NonSerialized]
	public static bool isControllable = true;
	// 晕: stunned.
	[System.NonSerialized]
	public static bool yun;
	// Set while a swing or a charge must not be broken by a jump.
	[System.NonSerialized]
	public static bool yun2;
	[System.NonSerialized]
	public static bool slammed;

	// 冰: chilled, moves at half speed.
	public bool bing;
	public float walkSpeed = 2.0f;
	public float runSpeed = 6.0f;
	public float jumpHeight = 0.5f;
	public float gravity = 20.0f;
	public bool jumping;

	private CharacterController controller;
	private float moveSpeed;
	private float verticalSpeed;
	private float lastGroundedTime;
	private float frozenUntil;

	public void Awake ()
	{
		controller = GetComponent<CharacterController>();
	}

	public void Update ()
	{
		Vector3 targetDirection = Vector3.zero;
		if (isControllable && !yun && Time.time >= frozenUntil)
		{
			Vector3 forward = Camera.main.transform.forward;
			forward.y = 0;
			forward = forward.normalized;
			Vector3 right = new Vector3(forward.z, 0, -forward.x);
			targetDirection = alljoy.h * right + alljoy.v * forward;

			if (alljoy.jumpButton && !jumping && !yun2 && IsGrounded())
			{
				jumping = true;
				verticalSpeed = Mathf.Sqrt(2 * jumpHeight * gravity);
			}
		}

		moveSpeed = Mathf.Min(targetDirection.magnitude, 1.0f) * runSpeed;
		if (bing) moveSpeed *= 0.5f;
		if (targetDirection != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(targetDirection);

		if (IsGrounded() && !jumping)
			verticalSpeed = 0;
		else
			verticalSpeed -= gravity * Time.deltaTime;

		Vector3 movement = targetDirection.normalized * moveSpeed + new Vector3(0, verticalSpeed, 0);
		controller.Move(movement * Time.deltaTime);

		if (IsGrounded())
		{
			lastGroundedTime = Time.time;
			if (jumping && verticalSpeed < 0)
			{
				jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private bool IsGrounded ()
	{
		return controller.isGrounded;
	}

	public float GetSpeed ()
	{
		return moveSpeed;
	}

	public bool IsJumping ()
	{
		return jumping && !slammed;
	}

	/// <summary>
	/// True unless the hero has been off the ground for more than 0.2 s.
	/// </summary>
	public bool IsGroundedWithTimeout ()
	{
		return lastGroundedTime + 0.2f > Time.time;
	}

	/// <summary>
	/// PrivateStatus.yun sends it to stun the hero for 3 s; FollowerAI.setyunself is the companion's twin.
	/// </summary>
	public IEnumerator setyunself ()
	{
		yun = true;
		isControllable = false;
		yield return new WaitForSeconds(3);
		yun = false;
		isControllable = true;
	}

	/// <summary>
	/// jiazidamage (a trap) sends it: the hero is held in place for that many seconds.
	/// </summary>
	public void Frezz (float seconds)
	{
		frozenUntil = Time.time + seconds;
	}
}
