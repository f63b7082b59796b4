using UnityEngine;

// PLACEHOLDER: to be written (the hero's mover).
[System.Serializable]
public class ThirdPersonController : MonoBehaviour
{
	public static bool isControllable = true;
	public static bool yun;
	public static bool yun2;
	public static bool slammed;
	public bool bing;
	public float walkSpeed = 2.0f;
	public bool jumping;
	public float GetSpeed () { return 0; }
	public bool IsJumping () { return jumping; }
	public bool IsGroundedWithTimeout () { return true; }
}
