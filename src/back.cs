/*
 * When the first touch lands on this GUI texture, calls button.p if a button exists and loads
 * scene index 20.
 */
using UnityEngine;

[System.Serializable]
public class back :MonoBehaviour{

public Touch touch;
public button	bn;
public virtual void Update () {
	}

public virtual void Start(){
	
	this.bn=FindObjectOfType(typeof(button))as button;
}

public virtual void OnGUI () {

		if(Input.touchCount!=0)
		this.touch= Input.GetTouch(0) ;


		// touch keeps its last value when no finger is down, so the touchCount check stops a stale
		// position from triggering.
		if(guiTexture.HitTest(this.touch.position)&&Input.touchCount!=0){
		
		if(bn!=null)
		bn.p();
		
		Application.LoadLevel(20);
		}
	}

	public virtual void Main () {}
	}
