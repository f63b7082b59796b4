using UnityEngine;

// PLACEHOLDER: to be written (the on-screen move stick).
[System.Serializable]
public class Joystick : MonoBehaviour
{
	public static bool funk;
	public bool can;
	public Vector2 position;
	public bool IsFingerDown () { return false; }
	public void ResetJoystick () { }
}
