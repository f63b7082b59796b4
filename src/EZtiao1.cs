/*
 * Shows floating text that faces the camera and rises each frame until the object is disabled.
 * Disabling stops the loop and resets the position and text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class EZtiao1 : MonoBehaviour
{
	public Camera cameraToLookAt;
	public SpriteText s;
	public int tt;
	public UIPanelManager UIPM;
	public bool gensui;
	private Vector3 v;
	public float ptime;
	
	public EZtiao1 ()
	{
	}
	
	public virtual void Awake ()
	{
		cameraToLookAt = Camera.main;
		tt = (int)Time.time;
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator setx (string x)
	{
		gensui = true;
		s.Text = x;
		UIPM.MoveForward();
		
		while (this.gensui) {
			// v keeps only the height gap, so LookAt aims at the camera at this object's own
			// height and turns it about the vertical axis only. The 180° turn then points its
			// front away from the camera.
			v = cameraToLookAt.transform.position - transform.position;
			v.x = 0;
			v.z = 0;
			transform.LookAt (cameraToLookAt.transform.position - v);
			transform.Rotate (0, 180, 0);
			Vector3 pos = transform.position;
			// Rises 2 units per second.
			pos.y = this.transform.position.y + 2 * Time.deltaTime;
			transform.position = pos;
			yield return null;
		}
	}
	
	public virtual void OnDisable ()
	{
		gensui = false;
		this.transform.localPosition = new Vector3 (0, 0.4f, 0);
		s.Text = string.Empty;
	}
	
	public virtual void Main ()
	{
	}
}
