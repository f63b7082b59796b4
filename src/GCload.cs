/*
 * Declares a Unity component whose constructor, Start and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GCload : MonoBehaviour
{
	public GCload()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
