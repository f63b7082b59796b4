/*
 * Runs a three-slot furnace screen: the player drains soul from PS into one slot, the result is
 * stored in PlayerPrefs, and a later claim pays it out as blood stones, money or both. Start
 * starts the ring spin, hides the effects and shows indicators for slots that PlayerPrefs marks as
 * filled. A Getfazhen coroutine picks a slot into build and shows the confirm box. GetSoul moves
 * soul into Soulshu and then hands off to saved, which writes the slot's amount, outcome and busy
 * flag. A JiaQian method sets QDnum and shows the reward popup, and QDjia pays the slot that QDnum
 * names and clears it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public class Furnace : MonoBehaviour
{
	/// <summary>
	/// Moves soul from PS into Soulshu at 11 per frame until PS.Soul reaches zero, and spawns a
	/// SoulGhost flying toward the chosen slot at most every 0.25 seconds, then starts saved.
	/// </summary>
	public IEnumerator GetSoul ()
	{
		// A second call while a drain is running does nothing, so two loops never subtract at
		// once.
		if (!isGetSoul) {
			isGetSoul = true;
			canfei = false;
			// The soul held at the start is the ceiling for Soulshu, so the last partial step
			// cannot add more than was taken.
			ZCmon = PS.Soul;
			quedingkuang.SetActiveRecursively (false);
			while (isGetSoul) {
					// Example: with 30 soul, the frames give Soul 19, 8, then -3 (stored as 0),
					// and Soulshu 11, 22, then 33, cut back to 30 by ZCmon.
					PS.Soul = PS.Soul-11;
					// ghosts stop spawning once close sets canfei; ktime starting at -0.25 lets
					// the first check pass as soon as any game time has elapsed.
					if(Time.time-ktime>0.25f&&!canfei){
						kulouObj = (SoulGhost)(((GameObject)Instantiate(kulousou.gameObject)).GetComponent (typeof(SoulGhost)));
						ktime = Time.time;
			 			kulouObj.gameObject.transform.position = kuloupos[0].position;
						}
				// Each frame points the most recently spawned ghost from kuloupos[0] to the
				// kuloupos entry whose index equals build.
				kulouObj.from = kuloupos[0];
				if(build==1)kulouObj.target = kuloupos[1];
				else if(build==2)kulouObj.target = kuloupos[2];
				else if(build==3)kulouObj.target = kuloupos[3];
				
					Soulshu += 11;
					if(PS.Soul <= 0){
						PS.Soul = 0;
						isGetSoul = false;
					}
					if(Soulshu>ZCmon)
						Soulshu = ZCmon;
					Soulnum.Text = PS.Soul.ToString();
					SoulJia.Text = Soulshu.ToString();
					yield return null;
				
			}
			// saved runs only after the loop ends, which happens when PS.Soul hits zero or
			// isGetSoul is cleared elsewhere.
			StartCoroutine (saved ());
		}
	}
	
	//保存!
	public System.DateTime startDate;
	/// <summary>
	/// Current date parts, overwritten by Start and by every JianCe call.
	/// </summary>
	public int day;
	public int hour;
	public int minute;
	public int year;
	public int TimeM;
	private string saveStr;
	public bool is0;
	public bool is12;
	public bool is24;
	public SellInventory Sellinv;
	public UIPanelManager UIPLFZ1;
	private bool xuanzhong1;
	private bool xuanzhong2;
	private bool xuanzhong3;
	public GameObject XS0;
	public GameObject XS12;
	public GameObject XS24;
	public GameObject bloodXS0;
	public GameObject bloodXS12;
	public GameObject bloodXS24;
	public int jiablood1;
	public int jiablood2;
	
	public GameObject quedingkuang;
	/// <summary>
	/// True while a GetSoul drain runs; Getfazhen coroutines refuse to pick a slot while it is set.
	/// </summary>
	public bool isGetSoul;
	public SoulGhost kulousou;
	public SoulGhost kulouObj;
	public Transform[] kuloupos;
	/// <summary>
	/// Static, so every Furnace instance shares it; true stops GetSoul from spawning more ghosts.
	/// </summary>
	public static bool canfei;
	public GameObject tanchukuang;
	public SpriteText tankuangtext;
	public SpriteText tankuangtext2;
	private bool m11;
	private bool m23;
	
	private int fen0;
	/// <summary>
	/// Slot that QDjia will pay: 1, 2 or 3, set by the matching JiaQian method and reset to 0 after
	/// payout.
	/// </summary>
	public int QDnum;
	
	private int Xfen0;
	private int Xfen;
	private int Xfen1;
	private int fen;
	private int fen1;
	
	/// <summary>
	/// When true, the confirm box is not shown and close does nothing.
	/// </summary>
	public bool ZCjia;
	public int ZCmon;
	/// <summary>
	/// Time of the last ghost spawn.
	/// </summary>
	public float ktime=-0.25f;
	private string ttt;
	/// <summary>
	/// Pause between the three ring replays in saved.
	/// </summary>
	public float wtime;
	/// <summary>
	/// One colour shared by all three rings; each ring animation writes its fading alpha into it.
	/// </summary>
	private Color color1 = Color.white;
	/// <summary>
	/// Starting alpha of a ring animation; mm1 is the alpha lost per second.
	/// </summary>
	public float mm;
	public float mm1;
	
	/// <summary>
	/// Records the current date, starts the ring spin, hides every ring and indicator, then shows
	/// indicators for filled slots from their stored outcome.
	/// </summary>
	public void  Start (){
		if (quedingkuang!=null)quedingkuang.SetActiveRecursively (false);
		startDate=DateTime.Now;
		day=startDate.Day;
		hour=startDate.Hour;
		minute=startDate.Minute;
		year=startDate.Year;
		canfei = false;
		// Must be true before the rotate coroutines start, or their loops exit at once.
		xuanzhuan=true;
		
		StartCoroutine (rotate (0));
		StartCoroutine (rotate (1));
		StartCoroutine (rotate (2));
		
		FZ [0].active = false;
		FZ [1].active = false;
		FZ [2].active = false;
		bloodXS0.active = false;
		XS0.active = false;
		bloodXS12.active = false;
		XS12.active = false;
		bloodXS24.active = false;
		XS24.active = false;
		if(tanchukuang!=null)tanchukuang.SetActiveRecursively (false);
		// Loads the busy flags before the checks below read them.
		is1224();
		if(is12){
			if(PlayerPrefs.GetInt ("LJfen1",0)==1){
				bloodXS12.active = true;
			}else if(PlayerPrefs.GetInt ("LJfen1",0)==2){
				XS12.active = true;
			}
		}
		if(is24){
			// The 24 slot shows both indicators only once an hour has passed since its save time.
			m23 = JianCe(1);
			if(m23){
				bloodXS24.active = true;
				XS24.active = true;
			}
		}
		if(is0){
			if(PlayerPrefs.GetInt ("LJfen0",0)==1){
				bloodXS0.active = true;
			}else if(PlayerPrefs.GetInt ("LJfen0",0)==2){
				XS0.active = true;
			}
		}
	}
	/// <summary>
	/// Sets each flag when its PlayerPrefs key equals 1 (a missing key reads as 0); it never sets a
	/// flag back to false.
	/// </summary>
	public void is1224(){
		int busy;
		busy=PlayerPrefs.GetInt ("0houris");
			if(busy==1){
				is0=true;
			}
			busy=PlayerPrefs.GetInt ("12houris");
			if(busy==1){
				is12=true;
			}
			busy = PlayerPrefs.GetInt("24houris");
			if(busy==1)
			{
				is24= true;
			}
	}
	public void tongbu(){
		Soulnum.Text = PS.Soul.ToString();
	}
	/// <summary>
	/// Opens the reward popup for slot 1 and arms QDjia for it; the amounts shown use the same
	/// rates QDjia pays.
	/// </summary>
	public void JiaQian0(){
		QDnum = 1;
		Xfen0=PlayerPrefs.GetInt("0hourfen");
		tanchukuang.SetActiveRecursively (true);
		
		 // Outcome 1 gives one blood stone per 50 stored soul, at least 1 (120 soul shows 2);
		 // outcome 2 gives the stored amount in money, at least 1.
		 if(PlayerPrefs.GetInt ("LJfen0",0) == 1){
				tankuangtext.Text = "熔炼成功！";
				tankuangtext2.Text="你获得了 "+(Xfen0/50)+" 血石";
				if(Xfen0/50==0)
					tankuangtext2.Text="你获得了 "+1+" 血石";
			}else if(PlayerPrefs.GetInt ("LJfen0",0) == 2){
				tankuangtext.Text = "熔炼失败";
				tankuangtext2.Text="你获得了 "+Xfen0+" 金币";
				if(Xfen0==0)
					tankuangtext2.Text="你获得了 "+1+" 金币.";
			}
			
			// Only the text uses this copy; QDjia reads the amount from PlayerPrefs again.
			Xfen0 = 0;
	}
	public void Jia0(){
	}
	/// <summary>
	/// Slot 2 rates: one blood stone per 25 soul or money of half the soul, each at least 1 (e.g.
	/// 75 soul gives 3 stones or 37 money).
	/// </summary>
	public void JiaQian12(){
	   	QDnum=2;
		tanchukuang.SetActiveRecursively (true);
		Xfen=PlayerPrefs.GetInt("12hourfen");
		if(PlayerPrefs.GetInt ("LJfen1",0) == 1){
				tankuangtext.Text = "熔炼成功！";
				tankuangtext2.Text="你获得了 "+(Xfen/25)+" 血石";
				if(Xfen/25==0)
					tankuangtext2.Text="你获得了 "+1+" 血石";
			}else if(PlayerPrefs.GetInt ("LJfen1",0) == 2){
				tankuangtext.Text = "熔炼失败";
				tankuangtext2.Text="你获得了 "+(Xfen/2)+" 金币";
				if(Xfen/2==0)
					tankuangtext2.Text="你获得了 "+1+" 金币";
			}
			Xfen=0;
	}
	/// <summary>
	/// Slot 3 gives both money equal to the stored soul and one blood stone per 100; text appears
	/// only when LJfen2 is 1.
	/// </summary>
	public void JiaQian24(){
	   	QDnum=3;
		tanchukuang.SetActiveRecursively (true);
		Xfen1=PlayerPrefs.GetInt("24hourfen");
		
		if(PlayerPrefs.GetInt ("LJfen2",0) == 1){
				tankuangtext.Text = "Smelting Succeeded!";
				tankuangtext2.Text="你获得了 "+(Xfen1/100)+" 血石 和 "+Xfen1+" 金币";
				if(Xfen1/100==0)
					tankuangtext2.Text="你获得了 "+1+" 血石 和 "+Xfen1+" 金币";
			}
			Xfen1=0;
	}
	/// <summary>
	/// Pays the slot chosen by QDnum from the amounts in PlayerPrefs, clears its busy key and
	/// indicators, then closes the popup; QDnum 0 only closes it.
	/// </summary>
	public void QDjia(){
		if(QDnum==1){
			fen0=PlayerPrefs.GetInt("0hourfen");
			if(PlayerPrefs.GetInt ("LJfen0",0) == 1){
				// Integer division: 49 soul gives 0 stones, which the else branch raises to 1.
				if(fen0/50 >0){
				 	PS.AddBloodStone(fen0/50);
				 }else{
				 	PS.AddBloodStone(1);
				 }
			}else if(PlayerPrefs.GetInt ("LJfen0",0) == 2){
				if(fen0>0){
					PS.AddMoney(fen0);
				}else{
					PS.AddMoney(1);
				}
			}
			fen0=0;
			is0 = false;
			PlayerPrefs.GetInt ("LJfen0",0);
			// Clearing the busy key lets saved and Getfazhen1 use this slot again; the amount and
			// outcome keys stay until the next save overwrites them.
			PlayerPrefs.SetInt("0houris",0);
			bloodXS0.active = false;
			XS0.active = false;
		}else if(QDnum==2){
			fen=PlayerPrefs.GetInt("12hourfen");
			if(PlayerPrefs.GetInt ("LJfen1",0) == 1){
				if(fen/25 >0){
				 	PS.AddBloodStone(fen/25);
				 }else{
				 	PS.AddBloodStone(1);
				 }
				}else if(PlayerPrefs.GetInt ("LJfen1",0) == 2){
				if(fen/2>0){
					PS.AddMoney(fen/2);
				}else{
					PS.AddMoney(1);
				}
			}
			fen=0;
			is12 = false;
			PlayerPrefs.SetInt("12houris",0);
			bloodXS12.active = false;
			XS12.active = false;
		}else if(QDnum==3){
			// Slot 3 pays regardless of its outcome key. Example: 250 soul gives 250 money and 2
			// blood stones.
			fen1=PlayerPrefs.GetInt("24hourfen");
			if(fen1>0){
				PS.AddMoney(fen1);
			}else{
				PS.AddMoney(1);
			}
			if(fen1/100>0){
				 PS.AddBloodStone(fen1/100);
			}else{
				 PS.AddBloodStone(1);
			}
			fen1=0;
			is24=false;
			PlayerPrefs.SetInt("24houris",0);
			bloodXS24.active = false;
			XS24.active = false;
		}
		tanchukuang.SetActiveRecursively (false);
		QDnum=0;
	}
	/// <summary>
	/// Cancels a pending slot choice: stops ghost spawning, hides the confirm box, refreshes both
	/// labels and clears the selection.
	/// </summary>
	public void close(){
		if(ZCjia==false){
			if(xuanzhong1||xuanzhong2||xuanzhong3){
	   			canfei=true;
	   			quedingkuang.SetActiveRecursively (false);
	   			Soulnum.Text = PS.Soul.ToString();
	   			SoulJia.Text = Soulshu.ToString();
		   		xuanzhong1=false;
				xuanzhong2=false;
				xuanzhong3=false;
			}
		}
	}
	
	/// <summary>
	/// Returns true when at least stime hours have passed since the time saved under "24hour". The
	/// saved date is written in the invariant culture and read at fixed positions: month at 0-1, day
	/// at 3-4, year at 6-9, hour at 11-12 and minute at 14-15. Both stime values read the same key.
	/// </summary>
	public bool JianCe(int stime){
		// Also overwrites the shared date fields and sets Month, which only this method uses.
		startDate=DateTime.Now;
		day=startDate.Day;
		hour=startDate.Hour;
		minute=startDate.Minute;
		year=startDate.Year;
		Month=startDate.Month;
		int b;
		string saveStr2 = null;
		 if(stime==1){
		 	saveStr2=PlayerPrefs.GetString( "24hour" );
		 }else if(stime==23){
			saveStr2=PlayerPrefs.GetString( "24hour" );
		}
	// Any later year or month counts as enough time without comparing hours. The day and hour
	// checks compare hours and minutes forward within the same month and year.
	if(year>UnityBuiltins.parseInt(saveStr2.Substring(6,4))){
		
		return true;
	}else if(Month>UnityBuiltins.parseInt(saveStr2.Substring(0,2))){
		return true;
	}else if(day>UnityBuiltins.parseInt(saveStr2.Substring(3,2))){
			// Minutes from the saved time to now. Example: saved day 5 at 23:59, now day 6 at 00:30,
			// gives ((6-5)*24+0-23)*60+30-59 = 31 minutes, less than one hour.
			b = ((day-UnityBuiltins.parseInt (saveStr2.Substring(3,2)))*24+hour-UnityBuiltins.parseInt (saveStr2.Substring(11,2)))*60+minute-UnityBuiltins.parseInt (saveStr2.Substring(14,2));
		if(b>=stime*60){
			return true;
		}else{
			return false;
		}
	}else if((hour-UnityBuiltins.parseInt (saveStr2.Substring(11,2)))*60+minute-UnityBuiltins.parseInt (saveStr2.Substring(14,2))>=stime*60){
		return true;
	}else{
		return false;
	}
	}

	//轮转!
	public float Speed;
	/// <summary>
	/// Rings spun by rotate, one per slot index 0-2.
	/// </summary>
	public Transform[] fazhenObj;
	public GameObject[] FZ;
	public bool xuanzhuan ;
	private float Speed1;
	private float Speed2;
	private float Speed3;
	private bool bianda1;
	private bool bianda2;
	private bool bianda3;
	/// <summary>
	/// Selected slot 1-3, set by a Getfazhen coroutine, read by GetSoul and saved, and set to 0 at
	/// the end of saved.
	/// </summary>
	public int build;
	public PrivateStatus PS;
	public SpriteText Soulnum;
	public SpriteText SoulJia;
	public int Soulshu;
	public int Month;
	private float usuNum;
	private int useJia;
	private float ptime;
	private int StimeA;
	private int StimeB;
	/// <summary>
	/// Spins ring id about its z axis by Speed degrees per second each frame until xuanzhuan is
	/// false.
	/// </summary>
	public IEnumerator rotate(int id){
		while(xuanzhuan){
			fazhenObj[id].Rotate (Vector3.forward*Time.deltaTime*Speed);
			yield return null;
		}
	}
	//左下角法阵膨胀!
	public IEnumerator Getfazhen1(){
		// Does nothing if slot 1 is busy or a drain runs; otherwise selects slot 1, plays the ring
		// growth, then may show the confirm box.
		int oos = PlayerPrefs.GetInt("0houris");
		if(oos==1){
			
		}else{
			if(!isGetSoul){
			xuanzhong1=true;
			xuanzhong2=false;
			xuanzhong3=false;
			build = 1;
			// Starting scale is about 0.775 on every axis.
			FZ [0].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda1 = true;
			Speed1 = 1.50f;
			FZ [0].active = true;
			bool bianan = true;
			float m = mm;
			while(bianda1){
				FZ [0].transform.localScale = FZ[0].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed1;
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[0].renderer.material.SetColor ("_TintColor", color1);
				// Growth rate drops 0.02 per frame from 1.5; after 51 frames it reaches 0.48 and
				// stays there.
				if(Speed1 >= 0.5f)
					Speed1 -= 2*0.01f;
				if(FZ [0].transform.localScale.x >=1.10f) {
					bianan = false;
				}
				// At scale 1.3 the loop ends and the ring is hidden.
				if(FZ [0].transform.localScale.x >=1.30f){
					bianda1 = false;
					FZ [0].active = false;
				}
				
				yield return null;
			}
			// The box appears only when nothing blocks it and there is soul to drain.
			if(ZCjia==false&&PS.Soul!=0)quedingkuang.SetActiveRecursively (true);	
			}
		}
	}
	/// <summary>
	/// Same growth and fade as Getfazhen1 but without selecting the slot or showing the confirm
	/// box; saved replays it.
	/// </summary>
	public IEnumerator Yesfazhen1(){
			FZ [0].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda1 = true;
			Speed1 = 1.50f;
			FZ [0].active = true;
			bool bianan = true;
			float m = mm;
			while(bianda1){
				FZ [0].transform.localScale = FZ[0].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed1;
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[0].renderer.material.SetColor ("_TintColor", color1);
				if(Speed1 >= 0.5f)
					Speed1 -= 2*0.01f;
				if(FZ [0].transform.localScale.x >=1.10f) {
					bianan = false;
				}
				if(FZ [0].transform.localScale.x >=1.30f){
					bianda1 = false;
					FZ [0].active = false;
				}
				
				yield return null;
			}
	}
	/// <summary>
	/// Slot 2 counterpart of Getfazhen1, checking the 12houris key.
	/// </summary>
	public IEnumerator Getfazhen2(){
		int oos=PlayerPrefs.GetInt("12houris");
		if(oos==1){
			
		}else{
			if(!isGetSoul){
			xuanzhong1=false;
			xuanzhong2=true;
			xuanzhong3=false;
			build = 2;
			FZ [1].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda2 = true;
			Speed2 = 1.50f;
			FZ [1].active = true;
			float m = mm;
			while(bianda2){
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[1].renderer.material.SetColor ("_TintColor", color1);
				FZ [1].transform.localScale = FZ[1].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed2;
				if(Speed2 >= 0.5f)
				Speed2 -= 2*0.01f;
				if(FZ [1].transform.localScale.x >=1.30f){
					bianda2 = false;
					FZ [1].active = false;
				}
				yield return null;
			}
			if(ZCjia==false&&PS.Soul!=0)quedingkuang.SetActiveRecursively (true);
			}
		}
	}
	/// <summary>
	/// Slot 2 replay animation used by saved.
	/// </summary>
	public IEnumerator Yesfazhen2(){
			FZ [1].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda2 = true;
			Speed2 = 1.50f;
			FZ [1].active = true;
			float m = mm;
			while(bianda2){
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[1].renderer.material.SetColor ("_TintColor", color1);
				FZ [1].transform.localScale = FZ[1].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed2;
				if(Speed2 >= 0.5f)
				Speed2 -= 2*0.01f;
				if(FZ [1].transform.localScale.x >=1.30f){
					bianda2 = false;
					FZ [1].active = false;
				}
				yield return null;
			}
			
	}
	/// <summary>
	/// Slot 3 counterpart of Getfazhen1, checking the 24houris key.
	/// </summary>
	public IEnumerator Getfazhen3(){
		int oos1=PlayerPrefs.GetInt("24houris");
		if(oos1==1){
			
		}else{
			if(!isGetSoul){
			xuanzhong1=false;
			xuanzhong2=false;
			xuanzhong3=true;
			build = 3;
			FZ [2].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda3 = true;
			Speed3 = 1.50f;
			FZ [2].active = true;
			float m = mm;
			while(bianda3){
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[2].renderer.material.SetColor ("_TintColor", color1);
				FZ [2].transform.localScale = FZ[2].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed3;
				if(Speed3 >= 0.5f)
				Speed3 -= 2*0.01f;
				if(FZ [2].transform.localScale.x >=1.30f){
					bianda3 = false;
					FZ [2].active = false;
				}
				yield return null;
			}
			print ("dian fa zhen 3"+ZCjia);
			if(ZCjia==false&&PS.Soul!=0)quedingkuang.SetActiveRecursively (true);
			}				
		}
	}
	/// <summary>
	/// Slot 3 replay animation used by saved.
	/// </summary>
	public IEnumerator Yesfazhen3(){
			FZ [2].transform.localScale = new Vector3 (165.2221f*0.004693158f,165.2221f*0.004693158f,165.2221f*0.004693158f);
			bianda3 = true;
			Speed3 = 1.50f;
			FZ [2].active = true;
			float m = mm;
			while(bianda3){
				m -= mm1 * Time.deltaTime;
  				color1.a = m;
				FZ[2].renderer.material.SetColor ("_TintColor", color1);
				FZ [2].transform.localScale = FZ[2].transform.localScale+new Vector3(1f,1f,1f)*Time.deltaTime*Speed3;
				if(Speed3 >= 0.5f)
				Speed3 -= 2*0.01f;
				if(FZ [2].transform.localScale.x >=1.30f){
					bianda3 = false;
					FZ [2].active = false;
				}
				yield return null;
			}
	}
	/// <summary>
	/// Stores the drain result for the selected slot, unless that slot's busy flag from startup is
	/// set, plays the ring three times, then resets build.
	/// </summary>
	public IEnumerator saved(){
		int Selid=PlayerPrefs.GetInt("SelectP");
		xuanzhong1=false;
		xuanzhong2=false;
		xuanzhong3=false;
		if(build == 1&&!is0){
			ttt=Selid+"ChaSoul";
  			// Remaining soul is saved under a key prefixed with the selected player id.
  			PlayerPrefs.SetInt(ttt, PS.Soul);
			StartCoroutine (Yesfazhen1());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen1());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen1());
			yield return  new WaitForSeconds(wtime);
			
			// Soulshu is stored before it is zeroed; QDjia and the popups read this key.
			PlayerPrefs.SetInt("0hourfen",Soulshu);
			Soulshu = 0;
			SoulJia.Text = Soulshu.ToString();
			// Unity's integer Random.Range excludes its upper bound, so values 81-99 win blood
			// stones: 19 of 99 draws.
			if(UnityEngine.Random.Range (1,100)>80){
				PlayerPrefs.SetInt("LJfen0",1);
				bloodXS0.active = true;
			}else{
				PlayerPrefs.SetInt("LJfen0",2);
				XS0.active = true;
			}
			// Marks the slot busy, so Getfazhen1 refuses it until QDjia clears it.
			PlayerPrefs.SetInt("0houris",1);
		}
		if(build == 2&&!is12){
			ttt=Selid+"ChaSoul";
  			PlayerPrefs.SetInt(ttt, PS.Soul);
			StartCoroutine (Yesfazhen2());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen2());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen2());
			yield return  new WaitForSeconds(wtime);
			
			PlayerPrefs.SetInt("12hourfen",Soulshu);
			Soulshu = 0;
			SoulJia.Text = Soulshu.ToString();
			// Only 91-99 count, 9 of 99 draws.
			if(UnityEngine.Random.Range (1,100)>90){
				PlayerPrefs.SetInt("LJfen1",1);
				bloodXS12.active = true;
			}else{
				PlayerPrefs.SetInt("LJfen1",2);
				XS12.active = true;
			}			
			PlayerPrefs.SetInt("12houris",1);
		}
		// Slot 3 saves only when this run moved some soul and its busy key is clear; it also
		// records the time that JianCe later measures from.
		if(build == 3&&!is24){
		int oo1=PlayerPrefs.GetInt("24houris");
		if(oo1==1){
		}else{
		if(Soulshu != 0){
			StartCoroutine (Yesfazhen3());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen3());
			yield return  new WaitForSeconds(wtime);
			StartCoroutine (Yesfazhen3());
			yield return  new WaitForSeconds(wtime);
			// The moment of this save, in the invariant culture, so JianCe reads its fields at fixed
			// positions on any device.
			saveStr = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
			print(saveStr);
			usuNum = PS.Soul;
			// Outcome is fixed to 1 for this slot.
			PlayerPrefs.SetInt("LJfen2",1);
			PlayerPrefs.SetString("24hour" , saveStr);
			PlayerPrefs.SetInt("24hourfen",Soulshu);
			PlayerPrefs.SetInt("24houris",1);
			quedingkuang.SetActiveRecursively (false);
	   			
			ttt=Selid+"ChaSoul";
  			PlayerPrefs.SetInt(ttt, PS.Soul);
			print ("deng 1 xiaoshi zhuan huan!");
			Soulshu = 0;
			SoulJia.Text = Soulshu.ToString();
			ZCmon = 0;
			isGetSoul = false;
			// Counts down from the remaining soul by 11 per frame, so the coroutine ends after
			// about Soul/11 frames.
			while(usuNum!=0){
				usuNum -= 11;
				if(usuNum<0){
					usuNum=0;
				}
				yield return null;
			}
		}
		}
		}
		print (build);
		// Runs on every path, so a later drain must pick a slot again.
		build = 0;
	}
	
}
