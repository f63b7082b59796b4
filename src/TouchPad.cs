using UnityEngine;

/// <summary>
/// What the move stick (Joystick) and the buttons (Joysticks) share: a touch that lands on the
/// GUITexture (or the mouse pressed on it) latches it, and the texture follows that finger until
/// it lifts. Each says in Follow how it follows.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public abstract class TouchPad : MonoBehaviour
{
	/// <summary>
	/// While set it takes no touch.
	/// </summary>
	public bool can;
	/// <summary>
	/// The home inset.
	/// </summary>
	public Rect defaultRect;

	protected GUITexture gui;
	// The finger that holds it: -1 none, -2 the mouse.
	private int lastFingerId = -1;

	public virtual void Awake ()
	{
		gui = GetComponent<GUITexture>();
		defaultRect = gui.pixelInset;
	}

	public bool IsFingerDown ()
	{
		return lastFingerId != -1;
	}

	public virtual void ResetJoystick ()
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

	protected abstract void Follow (Vector2 at);
}
