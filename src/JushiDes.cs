/*
 * At start, hides each of the first three shitou objects whose PlayerPrefs flag "shitou0" to
 * "shitou2" equals 1.
 */
using UnityEngine;

[System.Serializable]
public class JushiDes :MonoBehaviour{

public GameObject[]	shitou;
private string key;

public virtual void Start(){

for(int a=0;a<3;a++){
	key="shitou"+a;
	if(PlayerPrefs.GetInt(key,0)==1)
	shitou[a].SetActiveRecursively(false);
}
	
	}

	public virtual void Update(){}

	public virtual void Main () {}
	}
