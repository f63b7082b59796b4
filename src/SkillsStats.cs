/*
 * Runs a skill-tree screen for the character chosen by the "SelectP" preference. It keeps five
 * parallel skill arrays of four tiers each in PlayerPrefs under keys of the form character id +
 * school name + tier. GetSkills loads those values into the SkillClass entries, their icons and
 * labels. UpgradeSkills changes only memory and sets ischange; close then shows the confirm panel,
 * whose saved or NotSave either writes memory back or reloads it. xidian wipes every tier for
 * bloodstones and refunds points from the stored level. SkillInformation rebuilds the info list
 * and shows a skill's description.
 */
using UnityEngine;
using System.Collections;

public class SkillsStats : MonoBehaviour
{
	public SpriteText EZSp ;
	public int SkillPoints = 0 ;
	/// <summary>
	/// Loop counter kept as a field and reused by GetSkills, saved and xidian.
	/// </summary>
	private int i = 0 ;
	private int cc = 0 ;
	public SkillClass skillget ;
	/// <summary>
	/// Holds the last preference key built, e.g. Selid 2, school "dajian", tier 3 gives "2dajian3".
	/// </summary>
	public string UpingName ;
	public PrivateStatus PS ;
	public int PSLevel = 0 ;
	public GameObject quedingkuang ;
	public UIPanelManager UIPanelM ;
	public GameObject xidianpre ;
	
	public Transform biankuang ;
	public SpriteText Information ;
	
	/// <summary>
	/// Copies of the loaded tier levels, refilled by each GetSkills pass; each array needs at least
	/// four elements.
	/// </summary>
	public int[] jiandunLevel ;
	public int[] shuangjianLevel ;
	public int[] dajianLevel ;
	public int[] juchuiLevel ;
	public int[] beidongLevel ;
	
	public SelectInventory ST ;
	
	
	public DebugText deb ;
	
	
	/// <summary>
	/// Indexed by tier 0 to 3; GetSkills and the reset loops touch exactly indices 0 to 3.
	/// </summary>
	public SkillClass[] skilljiandun ;
	public SkillClass[] skillshuangjian ;
	public SkillClass[] skilldajian ;
	public SkillClass[] skilljuchui ;
	public SkillClass[] skillbeidong ;
	
	/// <summary>
	/// Set by every successful UpgradeSkills; close uses it to choose between the confirm panel and
	/// leaving directly.
	/// </summary>
	public bool ischange = false ;
	/// <summary>
	/// Character id read from "SelectP"; it prefixes every skill and point key.
	/// </summary>
	private int Selid = 0 ;
	public GameObject tishijia ;
	public GameObject xinxi ;
	public UIControlLoader UICL ;
	
	public GameObject jiakuang ;
	
	public GameObject List ;
	public GameObject Listobj ;
	
	public Transform Listpos ;
	
	private string stoneKey ;
	public string xinxiStr ;
	public string str1 ;
	
	
	public virtual void Awake(){
		
		
		// Shows the serialized SkillPoints value until GetSkills replaces it with the stored one.
		if( EZSp != null ){
			
			EZSp.Text = "技能树 ： " + SkillPoints ;
			
		}
	
		if( quedingkuang != null ){
			
			quedingkuang.SetActiveRecursively(false) ;
			
		}
		
		// Runs once here and again in Start, so values are loaded before other scripts' Start
		// methods run.
		GetSkills() ;
		
	}
	
	
	public virtual void Start()
	{
		// Replaces any existing list instance with a fresh copy of the List prefab.
		if(Listobj != null )
		{
			Destroy(Listobj) ;
			
		}
		
		if( List != null )
		{
			Listobj = Instantiate(List) as GameObject ;
			
		}
		GetSkills() ;
		
	}
	
	
	public virtual void Update(){
		
		// Retries the lookup every frame until an object named "control_textSkill" exists, then
		// keeps its SpriteText.
		if( xinxi == null ){
			
			 xinxi = GameObject.Find("control_textSkill") ;
			
			if( xinxi != null ){
				
				Information = xinxi.GetComponent(typeof(SpriteText)) as SpriteText ;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Reloads the whole tree from PlayerPrefs and overwrites every in-memory level and
	/// SkillPoints, discarding unsaved upgrades.
	/// </summary>
	public virtual void GetSkills(){
		
		Vector3 iconPos ;
		
		Selid = PlayerPrefs.GetInt("SelectP") ;
		
		string pointsKey = Selid + "ChaSP" ;
		
		// Missing key gives 0 points.
		SkillPoints = PlayerPrefs.GetInt(pointsKey,0) ;
	
		if( EZSp != null ){
			
			EZSp.Text = "技能树 : " + SkillPoints ;
			
		}
		

		
		// Returns the highlight frame to its fixed resting position.
		if( biankuang != null ){
			
			biankuang.position = new Vector3(-120.3908f,672.8022f,85.91385f) ;
			
		}
	
	 
		string key = Selid + "jiandun" + 0 ;
		
		
		
		// Forces "jiandun" tiers 0 and 1 to at least level 1 in storage, costing no points; this
		// also happens right after xidian zeroes them.
		if( PlayerPrefs.GetInt(key) == 0 ){
			
			PlayerPrefs.SetInt(key,1) ;
			
	
		}
		
		key = Selid + "jiandun" + 1 ;
		if( PlayerPrefs.GetInt(key) == 0 ){
			
			PlayerPrefs.SetInt(key,1) ;
			
	
		}
		
		
		for( i = 0 ;i < 4; i++ ){
			
			UpingName = Selid + "jiandun" + i ;
		
			skilljiandun[i].SkillLevel = PlayerPrefs.GetInt(UpingName) ;
			
			iconPos = skilljiandun[i].EZicon1.position ;
			// A learned tier puts EZicon1 5 units behind EZicon2 on z, an unlearned one 100 units
			// behind.
			if( skilljiandun[i].SkillLevel > 0 ){
				
				iconPos.z = skilljiandun[i].EZicon2.position.z + 5 ;
				
			}
			else{
				
				iconPos.z = skilljiandun[i].EZicon2.position.z + 100 ;
				
			}
			skilljiandun[i].EZicon1.position = iconPos ;
	
			skilljiandun[i].itemLevel.Text = "" + skilljiandun[i].SkillLevel ;
			
			UpingName = Selid + "shuangjian" + i ;
		
			skillshuangjian[i].SkillLevel = PlayerPrefs.GetInt(UpingName) ;
			
			iconPos = skillshuangjian[i].EZicon1.position ;
			if( skillshuangjian[i].SkillLevel > 0 ){
				
				iconPos.z = skillshuangjian[i].EZicon2.position.z + 5 ;
				
			}
			else{
				
				iconPos.z = skillshuangjian[i].EZicon2.position.z + 100 ;
				
			}
			skillshuangjian[i].EZicon1.position = iconPos ;
	
			skillshuangjian[i].itemLevel.Text = "" + skillshuangjian[i].SkillLevel ;
			
			UpingName = Selid + "dajian" + i ;
		
			skilldajian[i].SkillLevel = PlayerPrefs.GetInt(UpingName) ;
			
			iconPos = skilldajian[i].EZicon1.position ;
			if( skilldajian[i].SkillLevel > 0 ){
				
				iconPos.z = skilldajian[i].EZicon2.position.z + 5 ;
				
			}
			else{
				
				iconPos.z = skilldajian[i].EZicon2.position.z + 100 ;
				
			}
			skilldajian[i].EZicon1.position = iconPos ;
	
			skilldajian[i].itemLevel.Text = "" + skilldajian[i].SkillLevel ;
			
			UpingName = Selid + "juchui" + i ;
		
			skilljuchui[i].SkillLevel = PlayerPrefs.GetInt(UpingName) ;
			
			iconPos = skilljuchui[i].EZicon1.position ;
			if( skilljuchui[i].SkillLevel > 0 ){
				
				iconPos.z = skilljuchui[i].EZicon2.position.z + 5 ;
				
			}
			else{
				
				iconPos.z = skilljuchui[i].EZicon2.position.z + 100 ;
				
			}
			skilljuchui[i].EZicon1.position = iconPos ;
	
			skilljuchui[i].itemLevel.Text = "" + skilljuchui[i].SkillLevel ;
			
			UpingName = Selid + "beidong" + i ;
		
			skillbeidong[i].SkillLevel = PlayerPrefs.GetInt(UpingName) ;
			
			iconPos = skillbeidong[i].EZicon1.position ;
			if( skillbeidong[i].SkillLevel > 0 ){
				
				iconPos.z = skillbeidong[i].EZicon2.position.z + 5 ;
				
			}
			else{
				
				iconPos.z = skillbeidong[i].EZicon2.position.z + 100 ;
				
			}
			skillbeidong[i].EZicon1.position = iconPos ;
	
			skillbeidong[i].itemLevel.Text = "" + skillbeidong[i].SkillLevel ;
			
			
			// Mirrors the loaded levels into the public level arrays.
			jiandunLevel[i] = skilljiandun[i].SkillLevel ;
			shuangjianLevel[i] = skillshuangjian[i].SkillLevel ;
			dajianLevel[i] = skilldajian[i].SkillLevel ;
			juchuiLevel[i] = skilljuchui[i].SkillLevel ;
			beidongLevel[i] = skillbeidong[i].SkillLevel ;
			
		}
		
		if( UICL != null ){
			
			UICL.diantishi() ;
			
		}
		
	}
	
	
	public virtual void close(){
		
		// Pending upgrades open the confirm panel; its saved or NotSave then finishes closing.
		if( ischange == true ){
			
			quedingkuang.SetActiveRecursively(true) ;
			
		}
		else{
			UIPanelM.MoveBack() ;
			moveshow.show = true ;
		}
		
		Information.Text = "" ;
		
		biankuang.position = new Vector3(-120.3908f,672.8022f,85.91385f) ;
		
	}
	
	
	/// <summary>
	/// Only moves the highlight frame back to its resting position.
	/// </summary>
	public virtual void liangUp(){
		
		biankuang.position = new Vector3(-120.3908f,672.8022f,85.91385f) ;
			
		
	}
	
	/// <summary>
	/// Writes all twenty tier levels and the remaining points, then reloads through GetSkills so
	/// the screen matches storage.
	/// </summary>
	public virtual void saved(){
		
		for( i = 0 ;i < 4; i++ ){
			
			UpingName = Selid + "jiandun" + i ;
			
			PlayerPrefs.SetInt(UpingName,skilljiandun[i].SkillLevel) ;
			
			UpingName = Selid + "shuangjian" + i ;
			
			PlayerPrefs.SetInt(UpingName,skillshuangjian[i].SkillLevel) ;
			UpingName = Selid + "dajian" + i ;
			
			PlayerPrefs.SetInt(UpingName,skilldajian[i].SkillLevel) ;
			UpingName = Selid + "juchui" + i ;
			
			PlayerPrefs.SetInt(UpingName,skilljuchui[i].SkillLevel) ;
			UpingName = Selid + "beidong" + i ;
			
			PlayerPrefs.SetInt(UpingName,skillbeidong[i].SkillLevel) ;
		}
		
		string pointsKey = Selid + "ChaSP" ;
		
		PlayerPrefs.SetInt(pointsKey,SkillPoints) ;
		
		// Must follow the writes; before them it would reload the old values and undo the
		// upgrades.
		GetSkills() ;
		ischange = false ;
		
		moveshow.show = true ;
		quedingkuang.SetActiveRecursively(false) ;
		NPCui2.openSK = false ;
	}
	
	
	/// <summary>
	/// Drops pending upgrades by reloading from PlayerPrefs, which restores levels and SkillPoints
	/// to their stored values.
	/// </summary>
	public virtual void NotSave(){
		
		print("No !!") ;
		GetSkills() ;
		ischange = false ;
	
		quedingkuang.SetActiveRecursively(false) ;
		moveshow.show = true ;
		NPCui2.openSK = false ;
		
	}
	
	public virtual void xidian(){
		// The bloodstone count key has no character prefix, unlike the skill keys.
		stoneKey = "ChaBStone" ;
		int stones = PlayerPrefs.GetInt(stoneKey,0) ;
		
			// Called whatever the outcome below: nan for character 1, nv for any other id.
			if( Selid == 1 ){
				
				UICL.nan() ;
				
			}
			else{
				
				UICL.nv() ;
				
			}
		// The reset needs an empty equipped slot 2 and at least 10 stored stones.
		if( ST.equipped[2] == null && stones >= 10 ){
			
			
			for( i = 0 ;i < 4; i++ ){
			
				UpingName = Selid + "jiandun" + i ;
				
				PlayerPrefs.SetInt(UpingName,0) ;
				UpingName = Selid + "shuangjian" + i ;
				
				PlayerPrefs.SetInt(UpingName,0) ;
				UpingName = Selid + "dajian" + i ;
				PlayerPrefs.SetInt(UpingName,0) ;
				
				UpingName = Selid + "juchui" + i ;
				
				PlayerPrefs.SetInt(UpingName,0) ;
				UpingName = Selid + "beidong" + i ;
				PlayerPrefs.SetInt(UpingName,0) ;
				
				
			}
			
			
			
			// Stone count goes through PrivateStatus, not through the key read above.
			PS.AddBloodStone(-10) ;
		
			string key = Selid + "Chalv" ;
		
			// Refund equals stored level minus one, e.g. level 8 gives 7 points; a missing level
			// key defaults to 1, giving 0.
			int lv = PlayerPrefs.GetInt(key,1) ;
		
			SkillPoints = lv -1 ;
		
			key = Selid + "ChaSP" ;
		
			PlayerPrefs.SetInt(key,SkillPoints) ;
			
			
			// Reload sets "jiandun" tiers 0 and 1 back to 1 in storage, so they stay learned
			// without spending the refunded points.
			GetSkills() ;
			
			
			xidianpre.SetActiveRecursively(false) ;
			
			moveshow.show = true ;
			
		}
		else if( ST.equipped[2] != null ){
		
			deb.StartCoroutine(deb.Deb("你必须先移除武器。")) ;

		}
		else if( stones < 10 ){
			
			deb.StartCoroutine(deb.Deb("没有足够的血石!")) ;
			
		}
		
	}
	
	
	/// <summary>
	/// Coroutine; start it with StartCoroutine or nothing after the first yield runs.
	/// </summary>
	public virtual IEnumerator SkillInformation(string school,int id){
		
		// Replaces the info list with a fresh instance before writing text into it.
		if(Listobj != null )
		{
			Destroy(Listobj) ;
			
		}
		Listobj = Instantiate(List) as GameObject ;
		// Destroy takes effect at the end of the frame, so waiting one frame lets the Find below
		// resolve to the new instance's text object.
		yield return null ;
		
		xinxi = GameObject.Find("control_textSkill") ;
			
		if( xinxi != null ){
				
				Information = xinxi.GetComponent(typeof(SpriteText)) as SpriteText ;
				
			}
		print(school + id) ;

		// An unknown school leaves the frame and text unchanged; an id outside 0 to 3 keeps the
		// previous xinxiStr.
		if( school == "jiandun" ){
			
			biankuang.position = skilljiandun[id].pos.position ;
		
			if( id == 0 ){
				
				xinxiStr = "剑盾武器专精: 学习使用剑盾类武器，您可以装备剑盾类武器，每投入一点技能点，技能伤害都将增加。" ;
				
			}
			if( id == 1 ){
				
				xinxiStr = "冲锋 : 消耗20怒气，快速冲撞目标，如果命中，则目标被击晕3秒，同时返还一半怒气值。" ;
				
			}
			if( id == 2 ){
				
				xinxiStr = "升龙 : 消耗20怒气，快速冲撞并2挑飞目标，如果命中，则目标被击退一定距离。" ;
				
			}
			if( id == 3 ){
				
				xinxiStr = "格挡&盾牌猛击: 首次消耗10怒气，此后每3秒再消耗10怒气，按住键，格挡正前方的攻击，使防御力提升至90%，放开键，则发动盾牌猛击，击飞正前方5码内的目标，并且使击中的敌人减速5秒。" ;
				
			}
			
			Information.Text = xinxiStr ;
			
		}
		
		
		if( school == "shuangjian" ){
			
			biankuang.position = skillshuangjian[id].pos.position ;
		
			if( id == 0 ){
				
				xinxiStr = "双刀类武器专精: 学习使用双刀类武器，您可以装备双刀类武器，每投入一点技能点，技能伤害都将增加。" ;
				
			}
			if( id == 1 ){
				
				xinxiStr = "跳跃斩: 消耗15怒气，奋力跃起从头顶给敌人致命一击，使目标眩晕3秒。" ;
				
			}
			if( id == 2 ){
				
				xinxiStr = "升龙: 消耗20怒气，快速冲撞并2挑飞目标，如果命中，则目标被击退一定距离。" ;
				
			}
			if( id == 3 ){
				
				xinxiStr = "双刀反击: 消耗15怒气，使用双刀攻击对手并猛踢对手，将敌人踢飞，并且敌人减速5秒。如果踢中，则返回一定怒气值。" ;
				
			}
			
			Information.Text = xinxiStr ;
			
		}
		
		if( school == "dajian" ){
			
			biankuang.position = skilldajian[id].pos.position ;
		
			if( id == 0 ){
				
				xinxiStr = "大剑类武器专精: 学习使用双手剑斧类武器，您可以装备双手剑斧类武器，每投入一点技能点，技能伤害都将增加。" ;
				
			}
			if( id == 1 ){
				
				xinxiStr = "剑气: 消耗25怒气，向正前方挥舞巨刃，发出剑气到达10码远的地方，如果被剑气击中，则返回一定怒气值，如果被剑砍中，则目标被击晕。" ;
				
			}
			if( id == 2 ){
				
				xinxiStr = "突刺:消耗20怒气，像正前方突进猛刺，将目标击飞一段距离。" ;
				
			}
			if( id == 3 ){
				
				xinxiStr = "剑刃风暴 :消耗50怒气，快速转动手中利刃，形成剑刃风暴，给周围所有敌人造成连续攻击，如果击中，则返还一定怒气值。" ;
				
			}
			
			Information.Text = xinxiStr ;
			
		}
		
		if( school == "juchui" ){
			
			biankuang.position = skilljuchui[id].pos.position ;
		
			if( id == 0 ){
				
				xinxiStr = "锤类武器专精: 学习使用双手战锤类武器，您可以装备双手战锤武器，每投入一点技能点，技能伤害都将增加。" ;
				
			}
			if( id == 1 ){
				
				xinxiStr = "地面猛击: 消耗25怒气，猛击地面，将附近6码内的所有敌人震晕3秒。" ;
				
			}
			if( id == 2 ){
				
				xinxiStr = "蓄力猛击: 消耗30怒气，按住键则蓄力，释放键则横扫前方所有目标，将目标击倒，蓄力时间越长，伤害越大。" ;
				
			}
			if( id == 3 ){
				
				xinxiStr = "致命螺旋: 消耗60怒气，用力舞动战锤，形成致命螺旋，给周围所有敌人造成连续攻击，如果击中，则返还一定怒气值。" ;
				
			}
			
			Information.Text = xinxiStr ;
			
		}
		if( school == "beidong" ){
			
			biankuang.position = skillbeidong[id].pos.position ;
		
			if( id == 0 ){
				
				xinxiStr = "勇气光环：每点使你获得10点额外的基本防御点" ;
				
			}
			if( id == 1 ){
				
				xinxiStr = "快速恢复：每点使你使用恢复药剂的效果增加10%" ;
				
			}
			if( id == 2 ){
				
				xinxiStr = "快速升级：当你杀死怪物的时候额外获得3%的经验值" ;
				
			}
			if( id == 3 ){
				
				xinxiStr = "寻宝：每点增加5%的金币获得量。" ;
				
			}
			
			Information.Text = xinxiStr ;
			
		}

	}
	
	/// <summary>
	/// Raises one tier by a level, up to a cap of 10. A success spends a point, marks ischange,
	/// pulls the icon forward and returns true. A tier at the cap, or one whose prerequisite is
	/// unmet, returns false and changes nothing.
	/// </summary>
	public virtual bool UpgradeSkills(string school,int id){
		
		Vector3 iconPos ;
		
		str1 = "" + school + id ;
		
		if( school == "jiandun" && skilljiandun[id].SkillLevel < 10 ){
			
			// Tiers above 0 need the previous tier learned, e.g. "jiandun" tier 2 fails while tier
			// 1 is 0.
			if( id > 0 && skilljiandun[id -1].SkillLevel > 0 ){
				
				ischange = true ;
			
				iconPos = skilljiandun[id].EZicon1.position ;
				iconPos.z = skilljiandun[id].EZicon2.position.z + 5 ;
				skilljiandun[id].EZicon1.position = iconPos ;
			
				skilljiandun[id].SkillLevel += 1 ;
			
				skilljiandun[id].itemLevel.Text = "" + skilljiandun[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
			
				return true ;
			}
			else if( id == 0 ){
				
				ischange = true ;
			
				iconPos = skilljiandun[id].EZicon1.position ;
				iconPos.z = skilljiandun[id].EZicon2.position.z + 5 ;
				skilljiandun[id].EZicon1.position = iconPos ;
			
				skilljiandun[id].SkillLevel += 1 ;
			
				skilljiandun[id].itemLevel.Text = "" + skilljiandun[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
			
				return true ;
				
			}
		}
		else if( school == "shuangjian" && skillshuangjian[id].SkillLevel < 10 ){
			
			
			if( id > 0 && skillshuangjian[id -1].SkillLevel > 0 ){
			
				ischange = true ;
			
				iconPos = skillshuangjian[id].EZicon1.position ;
				iconPos.z = skillshuangjian[id].EZicon2.position.z + 5 ;
				skillshuangjian[id].EZicon1.position = iconPos ;
			
				skillshuangjian[id].SkillLevel += 1 ;
			
				skillshuangjian[id].itemLevel.Text = "" + skillshuangjian[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
			
				return true ;
			}	
			else if( id == 0 ){
			
				ischange = true ;
			
				iconPos = skillshuangjian[id].EZicon1.position ;
				iconPos.z = skillshuangjian[id].EZicon2.position.z + 5 ;
				skillshuangjian[id].EZicon1.position = iconPos ;
			
				skillshuangjian[id].SkillLevel += 1 ;
			
				skillshuangjian[id].itemLevel.Text = "" + skillshuangjian[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
			
				return true ;
			}
			
		}
		else if( school == "dajian" && skilldajian[id].SkillLevel < 10 ){
			
			
			// Only tiers 1 to 3 check the previous tier; any other id takes the else branch with
			// no prerequisite.
			if( id > 0 && id < 4 ){
			
				
				if( skilldajian[id -1].SkillLevel > 0 ){
				
					ischange = true ;
			
					iconPos = skilldajian[id].EZicon1.position ;
					iconPos.z = skilldajian[id].EZicon2.position.z + 5 ;
					skilldajian[id].EZicon1.position = iconPos ;
			
					skilldajian[id].SkillLevel += 1 ;
			
					skilldajian[id].itemLevel.Text = "" + skilldajian[id].SkillLevel ;
			
					SkillPoints-- ;
			
					EZSp.Text = "技能树 : " + SkillPoints ;
			
					return true ;
				}
			}
			else{
				
				ischange = true ;
			
				iconPos = skilldajian[id].EZicon1.position ;
				iconPos.z = skilldajian[id].EZicon2.position.z + 5 ;
				skilldajian[id].EZicon1.position = iconPos ;
			
				skilldajian[id].SkillLevel += 1 ;
			
				skilldajian[id].itemLevel.Text = "" + skilldajian[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
			
				return true ;
			}
			
		}
		else if( school == "juchui" && skilljuchui[id].SkillLevel < 10 ){
			
			
			if( id > 0 && id < 4 ){
			
				if( skilljuchui[id - 1].SkillLevel > 0 ){
					
					ischange = true ;
			
					iconPos = skilljuchui[id].EZicon1.position ;
					iconPos.z = skilljuchui[id].EZicon2.position.z + 5 ;
					skilljuchui[id].EZicon1.position = iconPos ;
			
					skilljuchui[id].SkillLevel += 1 ;
			
					skilljuchui[id].itemLevel.Text = "" + skilljuchui[id].SkillLevel ;
			
					SkillPoints-- ;
			
					EZSp.Text = "技能树 : " + SkillPoints ;
				
					return true ;
				}
			}
			else{
				ischange = true ;
			
				iconPos = skilljuchui[id].EZicon1.position ;
				iconPos.z = skilljuchui[id].EZicon2.position.z + 5 ;
				skilljuchui[id].EZicon1.position = iconPos ;
			
				skilljuchui[id].SkillLevel += 1 ;
			
				skilljuchui[id].itemLevel.Text = "" + skilljuchui[id].SkillLevel ;
			
				SkillPoints-- ;
			
				EZSp.Text = "技能树 : " + SkillPoints ;
				
				return true ;
			}
		}
		else if( school == "beidong" && skillbeidong[id].SkillLevel < 10 ){
			
			ischange = true ;
			
			iconPos = skillbeidong[id].EZicon1.position ;
			iconPos.z = skillbeidong[id].EZicon2.position.z + 5 ;
			skillbeidong[id].EZicon1.position = iconPos ;
			
			skillbeidong[id].SkillLevel += 1 ;
			
			skillbeidong[id].itemLevel.Text = "" + skillbeidong[id].SkillLevel ;
			
			SkillPoints-- ;
			
			EZSp.Text = "技能树 : " + SkillPoints ;
				
			return true ;
			
		}
		// Also reached when school matches but the tier is at the cap, because the else-if chain
		// then finds no other match.
		return false ;
	}
	
	
	
	/// <summary>
	/// Compares squared distances to skip square roots; returns null when nothing is tagged Player,
	/// and on ties keeps the first found.
	/// </summary>
	public virtual GameObject FindClosestEnemy ()
	{
		// Find all game objects tagged Player
		GameObject[] gos ;
		gos = GameObject.FindGameObjectsWithTag("Player"); 
		GameObject closest = null; 
		float distance = Mathf.Infinity; 
		Vector3 position = transform.position; 
		// Iterate through them and find the closest one
		foreach (GameObject go in gos) {
			Vector3 diff = (go.transform.position - position);
			float curDistance = diff.sqrMagnitude; 
			if (curDistance < distance) {
				closest = go; 
				distance = curDistance; 
			}
		}
		return closest; 
	} 
}
