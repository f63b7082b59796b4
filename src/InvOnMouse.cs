/*
 * Clicking this object's collider copies its ID, num and myname into Selectpre's InvpreID,
 * InvpreNUM and InvpreNAME.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InvOnMouse : MonoBehaviour
{
	public SelectInventory Selectpre;
	public int ID;
	public int num;
	public string myname;
	
	public virtual void  Update (){}
	
	public virtual void Main ()
	{
	}
	
	
	//當滑鼠按下此按鍵時，藥水即選擇中  
	public virtual void  OnMouseDown ()
	{
		Selectpre.InvpreID = ID;
		Selectpre.InvpreNUM = num;
		Selectpre.InvpreNAME = myname;
	}
}
