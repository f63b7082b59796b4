/*
 * Component with only an empty Main method, no fields and no state.
 */
using UnityEngine;
using System;

[Serializable]
public class LanControl1 : MonoBehaviour
{
	
	public virtual void Main ()
    {
    }
}
