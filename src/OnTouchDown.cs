/*
 * Turns touches into mouse-style messages. Each touch that begins is raycast from this camera, and
 * the object it hits gets OnMouseDown. When a touch ends, OnMouseUp goes to the last object that
 * was hit. Start resizes the camera for 1024-wide screens, and a mouse release over icon clears
 * iconfollow.follow one frame later.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class OnTouchDown : MonoBehaviour
{
	private GameObject touched;
	public Camera Cam ;
	public bool changeSize=false;
	public Vector3 pos;
	public GUITexture icon;
	public GameObject ditukuang;
	
	

	public void  Start () {
	
	
	 Cam = (Camera)GetComponent(typeof(Camera));
			if(changeSize==true){
	// Only a width of exactly 1024 applies this size and the ditukuang layout; other widths keep
	// the scene values.
	if(Screen.width==1024)
	{
	Cam.orthographicSize=360;
	if(ditukuang!=null){
	ditukuang.transform.localPosition=new Vector3(-132.4593f, 279.6832f, 430);
	ditukuang.transform.localScale=new Vector3(0.6531192f, 0.6531192f, 0.6531192f);
	}
	}
			}
	}
	
	public void  Update () {
	
	if(icon!=null)
	{
	pos=Input.mousePosition;
	if(Input.GetMouseButtonUp(0))
	{
	if(icon.GetScreenRect().Contains(pos))
	StartCoroutine("Up");
	}
	}
	
		int mask=(1<<8);
        //layer 8 is a user defined layer for the bounding box etc
        mask=~mask;//I need to do this cos pengti layer 8 is not specified...
       
	   RaycastHit hit = new RaycastHit();
	
	  
	    //check through all touches in scene
          for (var i = 0; i < Input.touchCount; i++) {
				
				
				
                 if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
  
                    if (Physics.Raycast(ray,out hit, 5000 ,mask)) {
					hit.transform.gameObject.SendMessage("OnMouseDown",SendMessageOptions.DontRequireReceiver);
					touched=hit.transform.gameObject;
                      
                       
                    }
                 
                }//mouse phase began
				  if (Input.GetTouch(i).phase == TouchPhase.Ended) {
				  if(touched!=null)
				 touched.SendMessage("OnMouseUp",SendMessageOptions.DontRequireReceiver);
				  
				  }
            
            }
	
	
	
	}
	
	public IEnumerator Up () {
	// Waits one frame before clearing follow.
	yield return null;
	iconfollow.follow=false;
	

	}
	
	public void  Main () {}
}
