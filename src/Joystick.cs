using UnityEngine;

/// <summary>
/// The on-screen move stick. A touch that lands on its GUITexture (or the mouse pressed on it)
/// latches the stick; while it is held the texture follows the finger up to half its size from
/// home, and position is that offset, each axis -1 to 1. Letting go puts it back home at zero.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
	/// <summary>
	/// Shared by every move stick; alljoy clears it once a player's sticks are made.
	/// </summary>
	public static bool funk;
	/// <summary>
	/// While set (the hero is dead) the stick takes no touch.
	/// </summary>
	public bool can;
	public Vector2 position;

	private GUITexture gui;
	private Rect defaultRect;
	// The finger that holds the stick: -1 none, -2 the mouse.
	private int lastFingerId = -1;

	public void Awake ()
	{
		gui = GetComponent<GUITexture>();
		defaultRect = gui.pixelInset;
	}

	public bool IsFingerDown ()
	{
		return lastFingerId != -1;
	}

	public void ResetJoystick ()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
	}

	/// <summary>
	/// alljoy.GanBack sends it when the hero is moved away (a gate, a level point): re-centres.
	/// </summary>
	public void back ()
	{
		ResetJoystick();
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
		float halfW = defaultRect.width * 0.5f;
		float halfH = defaultRect.height * 0.5f;
		Vector2 home = new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height) + defaultRect.center;
		position.x = Mathf.Clamp((at.x - home.x) / halfW, -1, 1);
		position.y = Mathf.Clamp((at.y - home.y) / halfH, -1, 1);
		gui.pixelInset = new Rect(defaultRect.x + position.x * halfW, defaultRect.y + position.y * halfH, defaultRect.width, defaultRect.height);
	}
}
