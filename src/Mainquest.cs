using UnityEngine;
using System;

[Serializable]
public class Mainquest
{
	public int ID;	//id
	public QuestType Type;//Main/Side
	/// <summary>
	/// mainNPC gives the quest and sainNPC takes it back, following the field notes.
	/// </summary>
	public String mainNPC;//接
	public String sainNPC;//交
	public String textPlayerMan;//对白
	public String textPlayerWom;
	public String textTitle;//标题
	public int GoldNum;//金
	public int ExpNum;//经验
	public int BloodNum;//血
	public int monsterNum;//杀怪
	public String monsterType;
	public int Schedule;//进度
	public Taskaward Award;
}
