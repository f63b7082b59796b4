/*
 * Each frame that the first touch's position hits this GUI texture, opens a fixed web address.
 */
using UnityEngine;

[System.Serializable]
public class biaow :MonoBehaviour{
public virtual void Update () {
	Touch	touch = new Touch();
		if(Input.touchCount!=0)
		touch= Input.GetTouch(0) ;
		if(guiTexture.HitTest(touch.position))
		Application.OpenURL("http://www.studio.example");
		}
		
		
	public virtual void Main () {}
	}
