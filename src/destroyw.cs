/*
 * Destroys the object after dtime seconds unless dtime is negative. Each frame, it sets the
 * renderer's material alpha to dalpha, then lowers dalpha by db per second, clamped to the range 0
 * to 1.
 */
using UnityEngine;

[System.Serializable]
public class destroyw : MonoBehaviour
{
	public int dtime = -1;
	public float dalpha =1;
	public int db;
	public virtual void Awake(){
		if (dtime>=0) Destroy (gameObject,dtime);
	}

	public virtual void Update () {
		if (!renderer)
			return;
		Color color = renderer.material.color;
		color.a=dalpha;
		renderer.material.color=color;
		// The alpha is applied before the decrease, so with db 2 it reaches 0 after 0.5 seconds.
		dalpha = dalpha - db * Time.deltaTime;
		dalpha = Mathf.Clamp01(dalpha);


	}
}
