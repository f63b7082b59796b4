/*
 * Sets the shared monster level leve at Awake from the selected player's saved Chalv value,
 * raising it to floors for certain scene indices. At each five-level step it may send a delayed
 * notice through DebugText.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class LevelStatus :MonoBehaviour{

	/// <summary>
	/// Being static, leve is read by Pick and levelcontrol without a reference to this component.
	/// </summary>
	[System.NonSerialized]
	public static int	 leve;
	private int	 monsterlevel=1;
	private	bool canNotice=true;
	public DebugText deb;
	float noticeTimer;
	
	public virtual void Awake () {
		
		noticeTimer=0;
	
		int	PSID=PlayerPrefs.GetInt("SelectP");
		string	key=(PSID+"Chalv");
		monsterlevel=PlayerPrefs.GetInt(key,1);
		// The saved value is rounded down to a multiple of five and then 2 is added. For example,
		// 13 gives 13/5 = 2, so leve = 12.
		int  lv2=monsterlevel/5;
		leve=lv2*5+2;
		if(Application.loadedLevel==7||Application.loadedLevel==8||Application.loadedLevel==14||Application.loadedLevel==15)
		{if(leve<10)
		leve=10;
		}
		
		
		if(Application.loadedLevel==12||Application.loadedLevel==16||Application.loadedLevel==24)
		{if(leve<15)
		leve=15;
		}
		if(Application.loadedLevel==6||Application.loadedLevel==25||Application.loadedLevel==26)
		{if(leve<20)
		leve=20;
		}
		
			// Scenes 28 and 29 override any floor with 1.
			if(Application.loadedLevel==28||Application.loadedLevel==29)
				leve=1;
		
		// canNotice is true at Awake, so in practice this tests only whether the saved level is an
		// exact multiple of five, such as 10.
		if((monsterlevel==lv2*5)&&canNotice)
		{canNotice=false;
		print("怪物已经升级！");
		
		if(deb)
		StartCoroutine(Deb());
		}
		else
		canNotice=true;
		
		
		}
		
	/// <summary>
	/// The timer grows by 0.3 per second, so the message is sent once, after about 3.3 seconds.
	/// </summary>
	public virtual IEnumerator Deb(){
			while(noticeTimer<1){
			noticeTimer+=0.3f*Time.deltaTime;
			
			if(noticeTimer>=1)
			deb.StartCoroutine(deb.Deb("怪物已经升级！"));
			yield return null;
			}
}
		

public virtual void Main () {}
}
