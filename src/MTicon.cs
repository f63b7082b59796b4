/*
 * Clicking this object's collider writes id into MainTaskIcon.Tasknum. The component is found at
 * Start and looked up again on click if missing.
 */
using UnityEngine;
using System;

[Serializable]
public class MTicon : MonoBehaviour
{
	public MainTaskIcon MTI;
	public int id;
	
	//初始化主线
	public virtual void  Start (){
		MTI =(MainTaskIcon) FindObjectOfType(typeof(MainTaskIcon));

	}
	
	public virtual void  Update (){

	}
	
	public virtual void  OnMouseDown (){
		if(MTI==null)
			MTI =(MainTaskIcon) FindObjectOfType(typeof(MainTaskIcon));
		MTI.Tasknum =id;


	}

	public virtual void Main ()
	{
	}
}
