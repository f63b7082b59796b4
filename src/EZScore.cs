/*
 * Passes a score string to EZtiao1.setx, which runs as a coroutine on EZt so it lives with that
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class EZScore : MonoBehaviour
{
	
	public GameObject m;
	public EZtiao1 EZt;
	public EZScore ()
	{
	}
	
	public virtual void Start ()
	{
	}
	
	
	public virtual void setx (string fen)
	{
		EZt.StartCoroutine (EZt.setx (fen));
	}
	
	public virtual void Main ()
	{
	}
}
