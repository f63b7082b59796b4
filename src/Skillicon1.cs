/*
 * Upgrade button for the skill last chosen through Skillicon; a click spends a skill point when
 * any remain and refreshes the skill information, and the button hides itself when its timer runs
 * out.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Skillicon1 : MonoBehaviour
{
public string myname;
public SkillsStats Skill;
public int myid;
public float mmm;
public float m = 2;
public bool oo;
public void Awake()
{
}
public void OnMouseUp()
{
if(Skill == null)
{
Skill = FindObjectOfType(typeof(SkillsStats)) as SkillsStats;
}
 if(Skill.SkillPoints> 0)
 {
 Skill.UpgradeSkills(myname,myid);
 }
 Skill.StartCoroutine(Skill.SkillInformation(myname,myid));
}

public void OnEnable()
{
StartCoroutine(des());
}
/// <summary>
/// m counts down from mmm at 2 units per second, so mmm of 4 hides the object after about 2
/// seconds, and mmm of 0 or less hides it on the first frame; every enable restarts the count.
/// </summary>
public IEnumerator des()
{
oo = false;
m = mmm;
while(!oo)
{
m = m - 2*Time.deltaTime;
if(m <= 0)
{
oo = true;
this.gameObject.active = false;
}
yield return null;
}
}
}
