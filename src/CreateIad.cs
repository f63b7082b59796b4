/*
 * An empty component whose Start and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class CreateIad :MonoBehaviour{

	public virtual void Start () {
	}

	public virtual void Main () {}
}
