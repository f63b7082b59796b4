/*
 * Hides title at start. Each mouse press shows it for three seconds and then hides it, with each
 * press timing itself independently.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guide :MonoBehaviour{
public GameObject title;

public virtual void Start(){
	title.SetActiveRecursively(false);
}
public virtual IEnumerator OnMouseDown () {
	
	title.SetActiveRecursively(true);
	yield return new WaitForSeconds(3);
	title.SetActiveRecursively(false);
	}

	
	
	public virtual void Main () {}
}
