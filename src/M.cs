/*
 * In scene index 3, shows Str on a UI panel over and over until isSelect is true. Select starts a
 * Deb run when more than 1.5 seconds have passed since the last one. Each run shows the text,
 * brings panel 0 forward, waits, moves the panel back and hides the text 0.7 seconds later.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class M : MonoBehaviour
{
	public SpriteText tex;
	public UIPanelManager UIPM;
	public bool isSelect;
	public bool yanchang;
	public float yanchangtime;
	public string Str;
	//wait
	public float ptime = -1.4F;


	//初始化显示滚动文本
	public virtual void  Start (){
		tex.gameObject.SetActiveRecursively(false);

		if (Application.loadedLevel == 3)
			StartCoroutine(Select());


	}
	
	public virtual void  Update (){
	
	}

	public virtual IEnumerator Deb(string str)
	{
		yield return null;
		tex.Text = str;
		tex.gameObject.SetActiveRecursively(true);
		UIPM.BringIn(0, UIPanelManager.MENU_DIRECTION.Forwards);
		// With yanchang off, a run lasts about 1.4 seconds, under the 1.5-second spacing. A
		// yanchangtime above 0.8 makes runs overlap.
		if (yanchang)
		{
			yield return new WaitForSeconds(yanchangtime);
		}
		else
			yield return new WaitForSeconds(0.7F);

			UIPM.MoveBack();
			
		yield return new WaitForSeconds(0.7F);
		
			tex.gameObject.SetActiveRecursively(false);
			
	}
	
	
	public virtual IEnumerator Select()
	{
		while(isSelect == false)
		{

			if (Time.time - ptime > 1.5F)
			{
				ptime = Time.time;
				StartCoroutine(Deb(Str));
			}
			
			
			yield return null;
			
		}
		
	}

	public virtual void Main ()
	{
	}

}
