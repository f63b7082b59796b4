/*
 * Keeps a progress-bar UI object placed above a target transform. Awake fills the bar and clears
 * its level text. Each enable starts Follow, which moves the object every frame to a point two
 * units above par and resets its rotation.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIFollow : MonoBehaviour
{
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
	public Quaternion rot;
	public EffectXuetiaopool xuetiaoPool;
	public float ptime;

	public virtual void Awake()
	{
		// Awake resets the bar to full and blanks the text, so each instance starts with no stale
		// display.
		tt = (int)Time.time;
		cameraToLookAt = Camera.main;
		if (sUI != null)
			sUI.Value = 1;
		if (LvText != null)
			LvText.Text = string.Empty;
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator Follow()
	{
		// The loop ends once par is destroyed or unassigned. Nothing shown clears gensui, so
		// otherwise it runs until the object is disabled, which stops its coroutines.
		while (gensui && par != null)
		{
			// The screen point keeps the camera depth in z, so converting it back gives a world
			// point at that spot.
			screenPos = Camera.main.WorldToScreenPoint(new Vector3(par.position.x, par.position.y + 2, par.position.z));
			uiPos = cameraToLookAt.ScreenToWorldPoint(screenPos);
			transform.position = new Vector3(uiPos.x, uiPos.y, uiPos.z);
			transform.rotation = rot;
			yield return null;
		}
		yield break;
	}

	public virtual void OnEnable()
	{
		gensui = true;
		rot = Quaternion.identity;
		// Each enable starts a fresh Follow, because disabling the object halted the earlier one.
		StartCoroutine(Follow());
	}

	public virtual void Main()
	{
	}
}
