/*
 * Hides its own object and all its children when Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Invstart : MonoBehaviour {
		public virtual void Start (){
				this.gameObject.SetActiveRecursively(false);
			}
			
	public virtual void Main (){}
}
