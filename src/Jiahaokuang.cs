/*
 * While the static jiahaoshan flag is true, Select starts Deb at most every 1.4 seconds, and Deb
 * waits a frame, moves UIPM forward and then back. Start clears the flag, which every instance
 * shares.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Jiahaokuang : MonoBehaviour
{
	//發光顏色
	public Color CC;
	//開關
	[NonSerialized]
	public static bool jiahaoshan;
	//設定UIPanelManager
	public UIPanelManager UIPM;
	//時間設定
	public float stime = -0.7F;
	//是否等待執行動作
	public bool wait;
    //時間設定
    public float ptime = -1.4F;


    //初始化狀態
    public virtual void Start()
    {
        jiahaoshan = false;
    }

	public virtual void  Update (){
	}

    public virtual IEnumerator Deb()
	{
		wait = false;
		yield return null;
		UIPM.MoveForward();
		// With stime left at -0.7, this test holds once Time.time is above 0, and it resets ptime.
		if(Time.time-stime>0.7F)
		{
			 ptime = Time.time;
		 	 wait =true;
		     UIPM.MoveBack();
		}
		
		
		UIPM.MoveBack();
	}
	
	
	public virtual IEnumerator Select()
	{

		while(true==jiahaoshan)
		{
			if (Time.time - ptime > 1.4F)
			{
				ptime = Time.time;
				StartCoroutine(Deb());
			}
			yield return null;
		} 
	
	}
	
	public virtual void Main ()
	{
	}
}
