using UnityEngine;

// PLACEHOLDER: to be written (the attack, jump and skill buttons).
[System.Serializable]
public class Joysticks : MonoBehaviour
{
	public static bool funk;
	public bool can;
	public Rect defaultRect;
	public bool IsFingerDown () { return false; }
	public void ResetJoystick () { }
	public void huan () { }
}
