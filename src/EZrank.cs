/*
 * Shows the rank panel obj, hidden at Start, with one of its two results turned off.
 */
using System;
using UnityEngine;

[Serializable]
public class EZrank : MonoBehaviour
{
	
	public GameObject obj;
	public	GameObject lose;
	public	GameObject win;
	
	public EZrank ()
	{
	}
	
	public virtual void Start ()
	{
		obj.SetActiveRecursively (false);
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void GoRank (int i)
	{
		// A value of 0 hides lose; any other value hides win.
		if (i == 0) {
			obj.SetActiveRecursively (true);
			lose.active = false;
		} else {
			obj.SetActiveRecursively (true);
			win.active = false;
		}
		
	}
	
	public virtual void Main ()
	{
	}
}
