/*
 * Each frame, shows the attached GUITexture only while the assigned joystick reports a finger
 * down.
 */
using UnityEngine;

[System.Serializable]
public class ql : MonoBehaviour {

	public Joysticks touch;
	public GUITexture gui;
	
	 public virtual void Awake ()
	{
	}
	
	 public virtual void Update ()
	{
		if (touch.IsFingerDown())
			guiTexture.enabled=true;
		else
			guiTexture.enabled=false;
	}
}
