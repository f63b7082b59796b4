/*
 * Disables this object's SpawnMonster when the shared leve is below 10. This relies on LevelStatus
 * having run Awake first.
 */
using UnityEngine;
[System.Serializable]
public class levelcontrol : MonoBehaviour {
	
public virtual void Start () {
	if(LevelStatus.leve<10)
	((SpawnMonster)GetComponent(typeof(SpawnMonster))).enabled=false;
	}

	public virtual void Main () {}
}
