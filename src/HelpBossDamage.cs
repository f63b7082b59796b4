/*
 * Three frames after start, if the boss's damage is above 15, caps it at 15 and sets EM's max and
 * current HP to 600.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HelpBossDamage :MonoBehaviour{

public EnemyBoss ED;
public EnemyDamage EM;

public	virtual IEnumerator Start () {
yield	return null;
yield	return null;
yield	return null;
	if(ED.damage>15)
	{ED.damage=15;
	EM.setMaxHP(600);
	EM.hitPoints=600;}
	}
	public virtual void Main () {}
	}
