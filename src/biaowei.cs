/*
 * Each frame that the first touch's position hits this GUI texture, opens a fixed Twitter page.
 */
using UnityEngine;

[System.Serializable]
public class biaowei :MonoBehaviour{
public virtual void Update () {
	Touch	touch = new Touch();
		if(Input.touchCount!=0)
		touch= Input.GetTouch(0) ;
		if(guiTexture.HitTest(touch.position))
		Application.OpenURL("https://twitter.com/studio_example");
		}
	public virtual void Main () {}
	}
