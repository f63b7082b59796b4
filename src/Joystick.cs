using UnityEngine;

/// <summary>
/// The on-screen move stick. A touch that lands on its GUITexture (or the mouse pressed on it)
/// latches the stick; while it is held the texture follows the finger up to half its size from
/// home, and position is that offset, each axis -1 to 1. Letting go puts it back home at zero.
/// While can is set (the hero is dead) the stick takes no touch.
/// </summary>
[System.Serializable]
public class Joystick : TouchPad
{
	/// <summary>
	/// Shared by every move stick; alljoy clears it once a player's sticks are made.
	/// </summary>
	public static bool funk;
	public Vector2 position;

	public override void ResetJoystick ()
	{
		base.ResetJoystick();
		position = Vector2.zero;
	}

	/// <summary>
	/// alljoy.GanBack sends it when the hero is moved away (a gate, a level point): re-centres.
	/// </summary>
	public void back ()
	{
		ResetJoystick();
	}

	protected override void Follow (Vector2 at)
	{
		float halfW = defaultRect.width * 0.5f;
		float halfH = defaultRect.height * 0.5f;
		Vector2 home = new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height) + defaultRect.center;
		position.x = Mathf.Clamp((at.x - home.x) / halfW, -1, 1);
		position.y = Mathf.Clamp((at.y - home.y) / halfH, -1, 1);
		gui.pixelInset = new Rect(defaultRect.x + position.x * halfW, defaultRect.y + position.y * halfH, defaultRect.width, defaultRect.height);
	}
}
