/*
 * Handles the death screen. back shows the ground panel with the blood-stone cost to revive, Look
 * switches the camera to another player, and fu/fuhuo pays the cost and revives through
 * PrivateStatus. backchoose and backcamp leave the scene; backcamp first clears saved state and
 * the network connection. In scenes 28 and 29, Start finds a helpscreencontrol, and its help
 * coroutine runs after the panel is shown and after reviving.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class DieBack : MonoBehaviour
{
	public SpringFollowCamera2 cam;
	public GameObject ground;
	public GameObject[] Players;
	public GameObject Player;
	public PrivateStatus PS;
	public GameObject quit;
	public GameObject look;
	public GameObject FHobj;
	public DebugText deb;
	public SpriteText needblood;
	public int needoo;
	public int num;
	public bool help;
	public helpscreencontrol HSC;
	public bool JoyBool;
	public int Selid;
	
	public DieBack ()
	{
	}
	
	public virtual void Start ()
	{
		ground.SetActiveRecursively (false);
		cam = (SpringFollowCamera2)Camera.main.gameObject.GetComponent (typeof(SpringFollowCamera2));
		if (Application.loadedLevel == 28 || Application.loadedLevel == 29)
			HSC = (helpscreencontrol)UnityEngine.Object.FindObjectOfType (typeof(helpscreencontrol));
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void back ()
	{
		ground.SetActiveRecursively (true);
		// The cost is zero up to level 3, then (level - 2) / 2 truncated: level 5 costs 1, and
		// level 10 costs 4.
		if (PS.level <= 3)
			needoo = 0;
		else
			needoo = (int)((PS.level - 2) * .5f);
		
		needblood.Text = "need " + needoo;
		
		if (Application.loadedLevel != 19)
			look.SetActiveRecursively (false);
		
		if (Application.loadedLevel == 18)
			FHobj.SetActiveRecursively (false);
		
		if (HSC != null) {
			print (gameObject);
			HSC.StartCoroutine (HSC.help (num, true, false));
		}
	}
	
	public virtual void Look ()
	{
		ground.SetActiveRecursively (false);
		var istrue = true;
		ground.SetActiveRecursively (false);
		// The istrue check runs once, before the loop, so the camera ends on the last tagged
		// Player that differs from Player in the returned order.
		var players = GameObject.FindGameObjectsWithTag ("Player");
		
		if (istrue) {
			foreach (var other in players) {
				if (other != Player) {
					cam.target = other.transform;
					istrue = false;
				}
			}
		}
	}
	
	public virtual IEnumerator fuhuo ()
	{
		print ("fuhuo");
		
		if (PS != null) {
			// The cost is recomputed here rather than reusing the value shown by back.
			if (PS.level <= 3)
				needoo = 0;
			else
				needoo = (int)((PS.level - 2) * .5f);
			
			// Stones are deducted only when the player has at least the cost. Otherwise a message
			// is shown through deb and nothing else changes.
			if (PS.bloodstone >= needoo) {
				if (needoo > 0)
					PS.AddBloodStone (-1 * needoo);
				
				PS.Getfuhuo ();
				ground.SetActiveRecursively (false);
				// Help is shown one second after reviving, passing the JoyBool flag.
				yield return new WaitForSeconds (1);
				if (HSC != null) {
					print (gameObject);
					HSC.StartCoroutine (HSC.help (num, JoyBool));
				}
			} else {
				deb.StartCoroutine (deb.Deb ("没有足够的血石!"));
			}
		}
	}
	
	public virtual void fu ()
	{
		StartCoroutine (fuhuo ());
	}
	
	public virtual void backchoose ()
	{
		Application.LoadLevel (4);
	}
	
	public virtual void backcamp ()
	{
		// The key evaluates to "5LevelPoint".
		var key = 5 + "LevelPoint";
		PlayerPrefs.DeleteKey (key);
		ThirdPersonController.yun = false;
		ThirdPersonController.isControllable = true;
		SpawnPrefab2.cooperdie = false;
		Network.Disconnect ();
		
		if (Application.loadedLevel == 19) {
			PlayerPrefs.SetInt ("Loaded", 4);
			// Random.Range with ints excludes the upper bound, so one of scenes 20 to 23 loads.
			// The two branches differ only in the stored "Loaded" value.
			Application.LoadLevel (UnityEngine.Random.Range (20, 24));
		} else {
			PlayerPrefs.SetInt ("Loaded", 5);
			Application.LoadLevel (UnityEngine.Random.Range (20, 24));
		}
	}
	
	public virtual void Main ()
	{
	}
	}
