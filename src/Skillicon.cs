/*
 * Clicking a skill icon passes its name and id to the shared Skillicon1 button, shows that button,
 * and asks SkillsStats to display the skill's information.
 */
using UnityEngine;

[System.Serializable]
public class Skillicon : MonoBehaviour
{
public string myname;
public SkillsStats Skill;
public int myid;
public Skillicon1 Sk1;
public void Awake()
{
 Skill = FindObjectOfType(typeof(SkillsStats)) as SkillsStats;
 Sk1 = FindObjectOfType(typeof(Skillicon1)) as Skillicon1;
}
public void OnMouseUp()
{
Sk1.gameObject.active = true;
Sk1.myname = myname;
Sk1.myid = myid;
Skill.StartCoroutine(Skill.SkillInformation(myname,myid));
}
}
