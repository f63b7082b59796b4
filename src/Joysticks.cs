using UnityEngine;

/// <summary>
/// An attack, jump or skill button, made like the move stick: a touch that lands on its
/// GUITexture (or the mouse pressed on it) holds it down, the texture following the finger up to
/// half its size from defaultRect, until the finger lifts. While can is set (the button is being
/// laid out anew) it takes no touch; whoever moves it sets defaultRect, then calls huan.
/// </summary>
[System.Serializable]
public class Joysticks : TouchPad
{
	/// <summary>
	/// Shared by every button; alljoy clears it once a player's buttons are made, and the attacks
	/// hold back while it is set.
	/// </summary>
	public static bool funk;

	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;

	public override void Awake ()
	{
		base.Awake();
		huan();
	}

	/// <summary>
	/// Takes defaultRect as the button's home: its centre on the screen and how far it follows.
	/// </summary>
	public void huan ()
	{
		guiTouchOffset = new Vector2(defaultRect.width * 0.5f, defaultRect.height * 0.5f);
		guiCenter = new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height) + defaultRect.center;
	}

	protected override void Follow (Vector2 at)
	{
		float x = Mathf.Clamp(at.x - guiCenter.x, -guiTouchOffset.x, guiTouchOffset.x);
		float y = Mathf.Clamp(at.y - guiCenter.y, -guiTouchOffset.y, guiTouchOffset.y);
		gui.pixelInset = new Rect(defaultRect.x + x, defaultRect.y + y, defaultRect.width, defaultRect.height);
	}
}
