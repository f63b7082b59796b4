/*
 * Drives the skill2 button. Start loads the saved skill levels, then reruns GetPic every 10
 * seconds. GetPic picks the icon, layout, visibility flag and nuqi cost from the weapon type in
 * equipped slot 2, or uses a fallback when that slot is empty. Update shows the button and enables
 * its joystick only while PS.nuqi reaches that cost, xianshi is set and moveshow.show is true;
 * otherwise it hides the button and resets the joystick.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class chongshow : MonoBehaviour
{
	public PrivateStatus PS;
	public SelectInventory ST;
	public SkillsStats SS;
	public GUITexture GUIPic;
	public bool xianshi = false;
	public Texture2D[] icon;
	public Vector3 pos;
	public int nuqi;

	private GUITexture gui;

	public Joysticks js;

	public GUITexture quan;
	public bool nn;
	public moveshow ms;

	public SkillClass[] skilljiandun;
	public SkillClass[] skillshuangjian;
	public SkillClass[] skilldajian;
	public SkillClass[] skilljuchui;
	public SkillClass[] skillbeidong;

	public int[] jiandunLevel;
	public int[] shuangjianLevel;
	public int[] dajianLevel;
	public int[] juchuiLevel;
	public int[] beidongLevel;

	public int aa;
	public int bb;

	private float insetX;
	private float insetY;
	private float insetWidth;
	private float insetHeight;

	public int aa1;
	public int bb1;


	public virtual void Awake(){
		ms = GetComponent<moveshow>();
		ms.enabled = false;
		gui = GetComponent<GUITexture>();
		ST = FindObjectOfType(typeof(SelectInventory)) as SelectInventory;
		SS = FindObjectOfType(typeof(SkillsStats)) as SkillsStats;
		js = GetComponent<Joysticks>();
		GUIPic = ST.iconhand[0];
		// GetPic waits half a second before reading the level arrays, so Start has already filled
		// them from PlayerPrefs.
		StartCoroutine(GetPic());

	}

	public virtual IEnumerator Start(){
		// Keys join the selected id, the tree name and the index, e.g. id 3 and index 2 give
		// "3jiandun2". A missing key reads as 0, and each array needs at least four entries.
		int Selid = PlayerPrefs.GetInt("SelectP");
		for(int i = 0 ;i<4;i++){
		 string UpingName = Selid+"jiandun"+i;
			skilljiandun[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
		 UpingName = Selid+"shuangjian"+i;
			skillshuangjian[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
		 UpingName = Selid+"dajian"+i;
			skilldajian[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
		 UpingName = Selid+"juchui"+i;
			skilljuchui[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
		 UpingName = Selid+"beidong"+i;
			skillbeidong[i].SkillLevel = PlayerPrefs.GetInt(UpingName);

		jiandunLevel[i] = skilljiandun[i].SkillLevel;
		shuangjianLevel[i] = skillshuangjian[i].SkillLevel;
		dajianLevel[i] = skilldajian[i].SkillLevel;
		juchuiLevel[i] = skilljuchui[i].SkillLevel;
		beidongLevel[i] = skillbeidong[i].SkillLevel;

		}

		// Yielding the nested coroutine makes each refresh finish before the next 10-second wait
		// begins.
		while(true){
			yield return new WaitForSeconds(10);
			yield return StartCoroutine(GetPic());
		}

	}

	public virtual void Update () {

			// The inner checks make the button change only when its state flips, not on every
			// frame.
			if( PS.nuqi >= nuqi && xianshi && moveshow.show == true){
			if(!guiTexture.enabled){
			guiTexture.enabled = true;
			js.enabled = true;
			quan.guiTexture.enabled = true;
			}
			}
			else
			if(guiTexture.enabled){
			guiTexture.enabled = false;
			quan.guiTexture.enabled = false;
			js.ResetJoystick();
			js.enabled = false;
			}

		}

	public virtual IEnumerator GetPic(){
		yield return new WaitForSeconds(0.5f);
		if(ST.equipped[2]!=null){
		if(ST.equipped[2].weaponType == WeaponType.jiandun){

		// Visibility depends on the level at index 2 of the matching weapon's tree.
		if(jiandunLevel[2]>0) xianshi = true;else xianshi = false;

		guiTexture.texture = icon[0];

		js.can = true;
		js.ResetJoystick();

		// The inset is reset to reference values before guiwei because guiwei scales the current
		// inset; without the reset, every 10-second refresh would scale it again.
		guiTexture.pixelInset = new Rect(750.0381f , 122.5f,62.40635f, 78.3596f);

		js.huan();
		guiwei();
		js.can = false;

		// nuqi is the cost that Update compares with PS.nuqi: 20 here, 30 for hammer and 15 for
		// the fallback.
		nuqi = 20;

		}
			if(ST.equipped[2].weaponType == WeaponType.shuangdao){
		if(shuangjianLevel[2]>0) xianshi = true;else xianshi = false;
		guiTexture.texture = icon[1];
		js.can = true;
		js.ResetJoystick();

		guiTexture.pixelInset = new Rect(750.0381f , 122.5f,62.40635f, 78.3596f);

		js.huan();
		guiwei();
		js.can = false;

		nuqi = 20;
		}
			if(ST.equipped[2].weaponType == WeaponType.dajian){

		if(dajianLevel[2]>0) xianshi = true;else xianshi = false;
		guiTexture.texture = icon[2];

		js.can = true;
		js.ResetJoystick();

		guiTexture.pixelInset = new Rect(732.4637f , 132.5447f,87.48868f, 53.81667f);

		js.huan();
		guiwei();
		js.can = false;

		nuqi = 20;

		}
			if(ST.equipped[2].weaponType == WeaponType.hammer){

		if(juchuiLevel[2]>0) xianshi = true;else xianshi = false;
		guiTexture.texture = icon[3];

		js.can = true;
		js.ResetJoystick();

		guiTexture.pixelInset = new Rect(754.7714f , 128.7961f,52.33177f, 65.6246f);

		js.huan();
		guiwei();
		js.can = false;

		nuqi = 30;
		}
		}
		else{


		if(shuangjianLevel[3]>0) xianshi = true;else xianshi = false;
		guiTexture.texture = icon[4];

		js.can = true;
		js.ResetJoystick();

		guiTexture.pixelInset = new Rect(743.1584f , 121.8637f,65.98138f, 73.26467f);

		js.huan();
		guiwei();
		js.can = false;

		nuqi = 15;
		}
		 // This runs for every slot state, so defaultRect always holds the last scaled inset.
		 js.defaultRect = guiTexture.pixelInset;
		 js.huan();
	}

	public virtual void guiwei(){
	gui = GetComponent<GUITexture>();
		// Keeps the distance from the right edge, measured on a 960-wide layout and scaled by
		// height/640; at 1920x1280 an x of 750 gives 1920 - 210*2 = 1500.
		insetX = Screen.width - (960 - gui.pixelInset.x) *0.0015625f*Screen.height;
		insetY = gui.pixelInset.y *0.0015625f*Screen.height;
		insetWidth = gui.pixelInset.width *0.0015625f*Screen.height;
		insetHeight = gui.pixelInset.height *0.0015625f*Screen.height;
		gui.pixelInset = new Rect(insetX , insetY,insetWidth,insetHeight);
	}
}
