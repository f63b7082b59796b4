/*
 * On each enable, alpha resets to 1; two seconds later, child mesh materials fade for two seconds,
 * then alpha holds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class yuneffect : MonoBehaviour {

	private float alpha = 1;
	private bool fading;

	 public virtual void OnEnable ()
	{
		StartCoroutine(TimeOut());
		alpha = 1;
	}
	
	 public virtual void Update ()
	{
	  
	  	Component[] renderers = GetComponentsInChildren(typeof(MeshRenderer));
		for (int i=0; i < renderers.Length; i++) {
			Color color=renderers[i].renderer.material.color;
			color.a = alpha;
			renderers[i].renderer.material.color = color;
		
			if (fading) {
				// This runs once per renderer each frame, so with one renderer alpha drops 0.4
				// over the two-second fade.
				alpha -= 0.2f * Time.deltaTime;
				alpha = Mathf.Clamp01 (alpha);
			}
		}
	}
	
	 public virtual IEnumerator TimeOut ()
	{
		yield return new WaitForSeconds (2);
		fading = true;
		yield return new WaitForSeconds (2);
		fading = false;
	}
}
