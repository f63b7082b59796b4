/*
 * Turns a GUITexture into a one-shot help button in level 29. A click inside its screen rect
 * starts the controller's help coroutine, but only when the value stored under MainTask plus the
 * SelectP value is 903001.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpScreenGUITexture : MonoBehaviour
{
	public Vector3 pos;
	public GUITexture icon;
	public int num;
	public bool help;
	public helpscreencontrol HSC;
	public bool JoyBool;
	public int Selid;
	public string t;

	public virtual void Start()
	{
		if (Application.loadedLevel == 29)
		{
			HSC = (helpscreencontrol)UnityEngine.Object.FindObjectOfType(typeof(helpscreencontrol));
		}
		Selid = PlayerPrefs.GetInt("SelectP");
		t = "MainTask" + Selid;
		icon = (GUITexture)GetComponent(typeof(GUITexture));
	}

	public virtual void Update()
	{
		// HSC stays null outside level 29, so Update does nothing there.
		if (HSC != null && !help)
		{
			pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				if (icon.GetScreenRect().Contains(pos))
				{
					// The flag is set before the task check, so any click inside the rect ends
					// further handling, even when the task does not match.
					help = true;
					int mainTask = PlayerPrefs.GetInt(t, 0);
					print(mainTask + "oo");
					if (mainTask == 903001)
					{
						HSC.StartCoroutine(HSC.help(num, JoyBool));
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
