/*
 * Places a pooled health bar over a target transform. setx sets the fill and level label, then
 * each frame projects par's position plus hpObj.gao through the main camera into the GUI camera's
 * space. The loop ends when par is gone or OnDisable clears gensui. Whenever par is missing, the
 * bar is returned to EffectXuetiaopool under index xx.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EZxuetiao : MonoBehaviour
{
	
	// The camera that the dialog will face
	public Camera cameraToLookAt;
	public UIProgressBar sUI;
	public int tt;
	public Vector3 v;
	private float mi;
	private float ma;
	private Vector3 screenPos;
	private Vector3 uiPos;
	private bool gensui;
	private Vector3 GSpos;
	private float gaodu;
	public Transform par;
	public SpriteText LvText;
	public int xx;
	public EffectXuetiaopool xuetiaoPool;
	public float ptime;
	
	
	public EZxuetiao ()
	{
	}
	
	public virtual void Awake ()
	{
		tt = (int)Time.time;
		// Requires a scene object named GUICamera with a Camera component.
		cameraToLookAt = (Camera)GameObject.Find ("GUICamera").GetComponent (typeof(Camera));
		if (sUI != null)
			sUI.Value = 1;
		
		if (LvText != null)
			LvText.Text = string.Empty;
	}
	
	public virtual void Update ()
	{
		if (par == null)
			shanchu();
	}
	
	public virtual IEnumerator setx (classHP hpObj)
	{
		this.gensui = true;
		gaodu = hpObj.gao;
		
		if (sUI != null)
			sUI.Value = hpObj.mi / hpObj.ma;
		
		if (LvText != null) {
			// In scene 3, lv packs a hero digit followed by the level: lv 125 gives hero 1 at
			// level 25, and lv 27 gives hero 2 at level 7. Any other hero digit leaves the label
			// unchanged.
			if (Application.loadedLevel == 3) {
				var hero = int.Parse (hpObj.lv.ToString ().Substring (0, 1));
				int level = 0;
				if (hpObj.lv > 99)
					level = int.Parse (hpObj.lv.ToString ().Substring (1, 2));
				else
					level = int.Parse (hpObj.lv.ToString ().Substring (1, 1));
				if (hero == 1)
					LvText.Text = "CAESAR\n    Lv." + level;
				if (hero == 2)
					LvText.Text = "ANGELA\n    Lv." + level;
			} else
				LvText.Text = hpObj.lv.ToString ();
		}
		
		while (this.gensui == true && par != null) {
			screenPos = Camera.main.WorldToScreenPoint (new Vector3(this.par.position.x, this.par.position.y+gaodu, this.par.position.z));
			uiPos = cameraToLookAt.ScreenToWorldPoint (screenPos);
			// Uses a fixed z of -4000 in GUI camera space.
			transform.position = new Vector3 (uiPos.x, uiPos.y, -4000);
			transform.rotation = hpObj.rot;
			yield return 0;
		}
		
		// des returns the bar to the pool if par is gone, and yielding its true result makes the
		// coroutine wait one more frame before ending.
		yield return this.des ();
	}
	
	public virtual bool des ()
	{
		if (par == null)
			shanchu ();
		return true;
	}
	
	public virtual void OnDisable ()
	{
		gensui = false;
		
		if (sUI != null)
			sUI.Value = 1;
		
		if (LvText != null)
			LvText.Text = string.Empty;
	}
	
	public virtual void shanchu ()
	{
		// The pool is looked up on every call; if none exists, the bar stays in place.
		xuetiaoPool = (EffectXuetiaopool)UnityEngine.Object.FindObjectOfType (typeof(EffectXuetiaopool));
		if (xuetiaoPool != null)
			xuetiaoPool.UnspawnEffect (xx, gameObject);
	}
	
	public virtual void Main ()
	{
	}
	}
