/*
 * Shows one-time help pictures in certain scenes. Start hides the three pictures and waits a
 * second. In level 5 it then offers tip 1, or tip 3 if tip 1 is already seen; in level 9 it offers
 * tip 2. Select keeps replaying Deb, which slides the picture's panel in and back out, until help
 * sets the static isSelect flag and records the tip as seen in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpPic : MonoBehaviour
{
	public GameObject[] pic;
	public GameObject bangzhu;
	public int mm;
	public SpriteText tex;
	public SpriteText Maptex;
	public SpriteText skilltex;
	public UIPanelManager UIPM;
	[NonSerialized] public static bool isSelect;
	public bool yanchang;
	public float yanchangtime;
	public string Str;
	public bool can;
	public float ptime;
	public HelpPic()
	{
		// Starting below zero lets Select's 1.5-second gap test pass once Time.time passes 0.1.
		ptime = -1.4f;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		pic[0].active = false;
		pic[1].active = false;
		pic[2].active = false;
		isSelect = false;
		yield return new WaitForSeconds(1);
		if (Application.loadedLevel == 5)
		{
			mm = PlayerPrefs.GetInt("help1", 0);
			if (mm == 0)
			{
				StartCoroutine(Select(0));
			}
			else
			{
				mm = PlayerPrefs.GetInt("help3", 0);
				if (mm == 0)
				{
					StartCoroutine(Select(2));
				}
			}
		}
		else if (Application.loadedLevel == 9)
		{
			mm = PlayerPrefs.GetInt("help2", 0);
			if (mm == 0)
			{
				StartCoroutine(Select(1));
			}
		}
		yield break;
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator Deb(int i)
	{
		yield return null;
		pic[i].gameObject.SetActiveRecursively(true);
		UIPM.BringIn(0, UIPanelManager.MENU_DIRECTION.Forwards);
		if (yanchang)
		{
			yield return new WaitForSeconds(yanchangtime);
		}
		else
		{
			yield return new WaitForSeconds(0.7f);
		}
		UIPM.MoveBack();
		yield return new WaitForSeconds(0.7f);
		pic[i].gameObject.SetActiveRecursively(false);
		yield break;
	}

	public virtual System.Collections.IEnumerator Select(int i)
	{
		// Select takes a 0-based index but the keys are 1-based, so Select(2) checks help3.
		if (PlayerPrefs.GetInt("help" + (i + 1), 0) == 0)
		{
			// Deb is restarted at most once every 1.5 seconds, while moveshow.show holds and
			// isSelect is unset.
			while (!isSelect && moveshow.show)
			{
				if (!(Time.time - ptime <= 1.5f))
				{
					ptime = Time.time;
					StartCoroutine(Deb(i));
				}
				yield return null;
			}
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator help(int i)
	{
		print(i);
		isSelect = true;
		// Here i is the 1-based key number. For example, help(1) stores help1, then after two
		// seconds clears isSelect and runs Select(2), so the help3 tip follows.
		PlayerPrefs.SetInt("help" + i, 1);
		yield return new WaitForSeconds(2);
		if (i == 1)
		{
			isSelect = false;
			StartCoroutine(Select(2));
		}
		yield break;
	}

	public virtual void Main()
	{
	}

}
