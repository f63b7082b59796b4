/*
 * Shows a skill button, made of this GUITexture, the quan texture and a Joysticks component, whose
 * icon, size and threshold follow the weapon in ST.equipped[2]. Start loads four levels for each
 * skill group from PlayerPrefs. GetPic runs once from Awake and then every ten seconds; it picks
 * the icon, the pixel rect and the nuqi threshold, and sets xianshi from the fourth level of the
 * matching group. Update shows the button only while PS.nuqi reaches that threshold, xianshi is
 * set and moveshow.show is true.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class zhuanshow : MonoBehaviour
{
	public PrivateStatus PS;
	public SelectInventory ST;
	public SkillsStats SS;
	public GUITexture GUIPic;
	public Texture2D[] icon;
	public bool xianshi;
	public Vector3 pos;
	public int nuqi;
	private GUITexture gui;
	public Joysticks js;
	public GUITexture quan;
	public moveshow ms;
	public bool nn;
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
	private float insetX;
	private float insetY;
	private float insetWidth;
	private float insetHeight;
	public int aa;
	public int bb;
	public int aa1;
	public int bb1;
	public virtual void Awake()
	{
		ms = (moveshow)GetComponent(typeof(moveshow));
		ms.enabled = false;
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		ST = (SelectInventory)UnityEngine.Object.FindObjectOfType(typeof(SelectInventory));
		SS = (SkillsStats)UnityEngine.Object.FindObjectOfType(typeof(SkillsStats));
		js = (Joysticks)GetComponent(typeof(Joysticks));
		GUIPic = ST.iconhand[0];
		StartCoroutine_Auto(GetPic());
	}
	public virtual IEnumerator Start()
	{
		int Selid = UnityEngine.PlayerPrefs.GetInt("SelectP");
		
		// The loop's increment copies each loaded SkillLevel into the matching level array after
		// the body runs, so indices 0 to 3 of all five arrays end up holding the saved values.
		// Keys join the selection, the group name and the index: selection 2, group beidong, index
		// 3 gives "2beidong3".
		for (int i = 0; i < 4; jiandunLevel[i] = skilljiandun[i].SkillLevel, shuangjianLevel[i] = skillshuangjian[i].SkillLevel, dajianLevel[i] = skilldajian[i].SkillLevel, juchuiLevel[i] = skilljuchui[i].SkillLevel, beidongLevel[i] = skillbeidong[i].SkillLevel, i++)
		{
			string UpingName = (Selid + "jiandun") + i;
			skilljiandun[i].SkillLevel = UnityEngine.PlayerPrefs.GetInt(UpingName);
			UpingName = (Selid + "shuangjian") + i;
			skillshuangjian[i].SkillLevel = UnityEngine.PlayerPrefs.GetInt(UpingName);
			UpingName = (Selid + "dajian") + i;
			skilldajian[i].SkillLevel = UnityEngine.PlayerPrefs.GetInt(UpingName);
			UpingName = (Selid + "juchui") + i;
			skilljuchui[i].SkillLevel = UnityEngine.PlayerPrefs.GetInt(UpingName);
			UpingName = (Selid + "beidong") + i;
			skillbeidong[i].SkillLevel = UnityEngine.PlayerPrefs.GetInt(UpingName);
		}
		while (true)
		{
			// Every ten seconds GetPic runs again, so a changed weapon is picked up.
			yield return new WaitForSeconds(10);
			
			yield return StartCoroutine(GetPic());
		}
	}
	public virtual void Update()
	{
		if ((PS.nuqi >= nuqi) && xianshi && moveshow.show)
		{
			// Enabling only on the change from hidden to shown avoids switching it every frame;
			// hiding also resets the joystick.
			if (!guiTexture.enabled)
			{
				guiTexture.enabled = true;
				quan.guiTexture.enabled = true;
				js.enabled = true;
			}
		}
		else if (guiTexture.enabled)
		{
			guiTexture.enabled = false;
			quan.guiTexture.enabled = false;
			js.ResetJoystick();
			js.enabled = false;
		}
	}
	public virtual IEnumerator GetPic()
	{
		// The half-second wait lets Start fill the level arrays before they are read on the first
		// run.
		yield return new WaitForSeconds(0.5f);
		if (!((ST.equipped[2]) == null))
		{
			if (ST.equipped[2].weaponType == WeaponType.jiandun)
			{
				if (jiandunLevel[3] > 0)
				{
					xianshi = true;
				}
				else
				{
					xianshi = false;
				}
				guiTexture.texture = icon[0];
				js.can = true;
				js.ResetJoystick();
				// Rects are given in a reference layout 960 wide and 640 high, and guiwei later
				// scales the chosen rect to the screen.
				guiTexture.pixelInset = new Rect(853.5767f, 173.5654f, 58.47195f, 73.26467f);
				js.huan();
				js.can = false;
				nuqi = 20;
			}
			if (ST.equipped[2].weaponType == WeaponType.shuangdao || ((ST.equipped[2]) == null))
			{
				if (shuangjianLevel[3] > 0)
				{
					xianshi = true;
				}
				else
				{
					xianshi = false;
				}
				guiTexture.texture = icon[1];
				js.can = true;
				js.ResetJoystick();
				guiTexture.pixelInset = new Rect(854.4741f, 176.1949f, 65.98138f, 73.26467f);
				js.huan();
				js.can = false;
				nuqi = 15;
			}
			if (ST.equipped[2].weaponType == WeaponType.dajian)
			{
				if (dajianLevel[3] > 0)
				{
					xianshi = true;
				}
				else
				{
					xianshi = false;
				}
				guiTexture.texture = icon[2];
				js.huan();
				js.can = true;
				js.ResetJoystick();
				guiTexture.pixelInset = new Rect(843.2971f, 187.0097f, 86.07108f, 61.03472f);
				js.can = false;
				nuqi = 50;
			}
			if (ST.equipped[2].weaponType == WeaponType.hammer)
			{
				if (juchuiLevel[3] > 0)
				{
					xianshi = true;
				}
				else
				{
					xianshi = false;
				}
				guiTexture.texture = icon[3];
				js.can = true;
				js.ResetJoystick();
				guiTexture.pixelInset = new Rect(843.2971f, 187.0097f, 86.07108f, 61.03472f);
				js.huan();
				js.can = false;
				nuqi = 60;
			}
		}
		else
		{
			// With no weapon in slot 2, the jiandun icon and level are used with a threshold of 5.
			if (jiandunLevel[3] > 0)
			{
				xianshi = true;
			}
			else
			{
				xianshi = false;
			}
			guiTexture.texture = icon[0];
			js.can = true;
			js.ResetJoystick();
			guiTexture.pixelInset = new Rect(853.5767f, 173.5654f, 58.47195f, 73.26467f);
			js.huan();
			js.can = false;
			nuqi = 5;
		}
		guiwei();
		// js.defaultRect receives the screen-scaled rect, not the reference one.
		js.defaultRect = guiTexture.pixelInset;
		js.huan();
	}
	public virtual void guiwei()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// 0.0015625 is 1/640, so sizes scale with screen height and x keeps its distance from the
		// right edge. On a 1280x720 screen, an x of 853.5767 lies 106.42 from the 960 edge; scaled
		// by 1.125 that becomes 119.73, so insetX is 1160.27.
		insetX = UnityEngine.Screen.width - ((960 - gui.pixelInset.x) * 0.0015625f * UnityEngine.Screen.height);
		insetY = (gui.pixelInset.y * 0.0015625f) * UnityEngine.Screen.height;
		insetWidth = (gui.pixelInset.width * 0.0015625f) * UnityEngine.Screen.height;
		insetHeight = (gui.pixelInset.height * 0.0015625f) * UnityEngine.Screen.height;
		gui.pixelInset = new Rect(insetX, insetY, insetWidth, insetHeight);
	}
	public virtual void Main()
	{
	}
}
