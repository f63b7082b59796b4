using UnityEngine;

/// <summary>
/// An attack, jump or skill button, made like the move stick: a touch that lands on its
/// GUITexture (or the mouse pressed on it) holds it down, the texture following the finger up to
/// half its size from defaultRect, until the finger lifts.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class Joysticks : MonoBehaviour
{
	/// <summary>
	/// Shared by every button; alljoy clears it once a player's buttons are made, and the attacks
	/// hold back while it is set.
	/// </summary>
	public static bool funk;
	/// <summary>
	/// While set (the button is being laid out anew) the button takes no touch.
	/// </summary>
	public bool can;
	/// <summary>
	/// The button's home inset. Whoever moves the button sets it, then calls huan.
	/// </summary>
	public Rect defaultRect;

	private GUITexture gui;
	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;
	// The finger that holds the button: -1 none, -2 the mouse.
	private int lastFingerId = -1;

	public void Awake ()
	{
		gui = GetComponent<GUITexture>();
		defaultRect = gui.pixelInset;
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

	public bool IsFingerDown ()
	{
		return lastFingerId != -1;
	}

	public void ResetJoystick ()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
	}

	public void Update ()
	{
		if (can) return;
		bool held = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) continue;
			if (lastFingerId == -1 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				lastFingerId = touch.fingerId;
			if (touch.fingerId == lastFingerId)
			{
				Follow(touch.position);
				held = true;
			}
		}
		if (Input.touchCount == 0 && Input.GetMouseButton(0))
		{
			if (lastFingerId == -1 && Input.GetMouseButtonDown(0) && gui.HitTest(Input.mousePosition))
				lastFingerId = -2;
			if (lastFingerId == -2)
			{
				Follow(Input.mousePosition);
				held = true;
			}
		}
		if (!held && lastFingerId != -1)
			ResetJoystick();
	}

	private void Follow (Vector2 at)
	{
		float x = Mathf.Clamp(at.x - guiCenter.x, -guiTouchOffset.x, guiTouchOffset.x);
		float y = Mathf.Clamp(at.y - guiCenter.y, -guiTouchOffset.y, guiTouchOffset.y);
		gui.pixelInset = new Rect(defaultRect.x + x, defaultRect.y + y, defaultRect.width, defaultRect.height);
	}
}
