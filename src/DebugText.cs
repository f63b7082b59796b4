/*
 * Shows timed on-screen banners through a shared UIPanelManager. Deb and Skill flash tex or
 * skilltex, and Map flashes an area name in Maptex when the scene starts. Start hides the texts
 * and, depending on the loaded scene index, starts either the Select loop or a single Map banner.
 * The Select loop keeps repeating Str until isSelect turns true. Each banner brings panel 0 in,
 * holds it, moves it back, and hides its text 0.7 s later.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class DebugText : MonoBehaviour
{
	public SpriteText tex;
	public SpriteText Maptex;
	public SpriteText skilltex;
	public UIPanelManager UIPM;
	public bool isSelect;
	public bool yanchang=false;
	public float yanchangtime;
	public string Str;
	public bool can = false;
	private int tombFloor;
	public float ptime;
	
	public DebugText ()
	{
		// Starting at -1.4 makes Select's first banner appear once Time.time passes 0.1 s, because
		// Select waits until Time.time - ptime exceeds 1.5.
		ptime = -1.4f;
	}
	
	public virtual void Start ()
	{
		tex.gameObject.SetActiveRecursively (false);
		if (skilltex != null)
			skilltex.gameObject.SetActiveRecursively (false);
		
		if (Application.loadedLevel == 3)
			StartCoroutine (Select ());
		
		if (Application.loadedLevel == 5)
			StartCoroutine (Map ("庇护所"));
		
		if (Application.loadedLevel >= 32 && Application.loadedLevel <= 36) {
			// Scenes 32 to 36 map to floors 3 to 7; for example, scene 34 gives floor 5.
			var graveFloor = Application.loadedLevel - 29;
			StartCoroutine (Map ("废弃坟墓地下 " + graveFloor + " 层"));
		}
		
		if (Application.loadedLevel == 9)
			StartCoroutine (Map ("阴影之地-野外"));
		
		if (Application.loadedLevel == 15)
			StartCoroutine (Map (" 北方洞穴地下 2 层"));
		
		if (Application.loadedLevel == 14)
			StartCoroutine (Map (" 北方洞穴地下 1 层"));
		
		if (Application.loadedLevel == 16)
			StartCoroutine (Map (" 北方洞穴地下 3 层"));
		
		if (Application.loadedLevel == 7)
			StartCoroutine (Map ("废弃坟墓地下 1 层"));
		
		if (Application.loadedLevel == 8)
			StartCoroutine (Map ("废弃坟墓地下 2 层"));
		
		if (Application.loadedLevel == 25)
			StartCoroutine (Map ("帝王陵墓地下 1 层"));
		
		if (Application.loadedLevel == 26)
			StartCoroutine (Map ("帝王陵墓地下 2 层"));
		
		if (Application.loadedLevel >= 37 && Application.loadedLevel <= 43) {
			// Scenes 37 to 43 give floors 3 to 9; for example, scene 40 yields floor 6. The result
			// is also kept in tombFloor.
			tombFloor = Application.loadedLevel - 34;
			StartCoroutine (Map ("帝王陵墓地下 " + tombFloor + " 层"));
		}
		
		if (Application.loadedLevel == 27)
			StartCoroutine (Map ("古代帝王陵墓"));
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual IEnumerator Deb (string str)
	{
		// Waits one frame before setting the text.
		yield return null;
		tex.Text = str;
        tex.gameObject.SetActiveRecursively (true);
		UIPM.BringIn( 0, UIPanelManager.MENU_DIRECTION.Forwards);
		// The hold time is yanchangtime when yanchang is set, otherwise 3 s.
		if(yanchang)
        yield return new WaitForSeconds(yanchangtime);
		else
		yield return new WaitForSeconds (3);
		UIPM.MoveBack();
		// The text stays visible for 0.7 s after MoveBack before it is hidden.
		yield return new WaitForSeconds(.7f);
		tex.gameObject.SetActiveRecursively (false);
	}
	
	public virtual IEnumerator Select ()
	{
		while (!isSelect) {
			// A new Deb run starts only when more than 1.5 s have passed since the last one. With
			// the default 3 s hold plus 0.7 s, successive runs overlap on the same tex and panel.
			if (Time.time - ptime <= 1.5f) {
			} else {
				ptime = Time.time;
				StartCoroutine (Deb (Str));
			}
			
			yield return null;
		}
	}
	
	public virtual IEnumerator Skill ()
	{
		yield return null;
		// Unlike Deb, this does not set the skill text's content; it only changes visibility.
		skilltex.gameObject.SetActiveRecursively (true);
		UIPM.BringIn( 0, UIPanelManager.MENU_DIRECTION.Forwards);
		if(yanchang)
        yield return new WaitForSeconds(yanchangtime);
		else
		yield return new WaitForSeconds (3);
		UIPM.MoveBack();
		yield return new WaitForSeconds(.7f);
		skilltex.gameObject.SetActiveRecursively (false);
	}
	
	public virtual IEnumerator Map (string str)
	{
		// can is read once on entry; when it is true, the whole banner is skipped.
		if(can == false)
		{
		yield return null;
		Maptex.Text = str;
        Maptex.gameObject.SetActiveRecursively (true);
		UIPM.BringIn( 0, UIPanelManager.MENU_DIRECTION.Forwards);
		yield return new WaitForSeconds (3);
		UIPM.MoveBack();
		yield return new WaitForSeconds(.7f);
		Maptex.gameObject.SetActiveRecursively(false);	
		}
	}
	
	public virtual void Main ()
	{
	}
	}
