using UnityEngine;

/// <summary>
/// Filled by TaskRequest.GetTask. Schedule holds the sixth digit of the task ID.
/// </summary>
[System.Serializable]
public class Taskquest
{
	public  int QuestID;
	public  QuestType questType;
	public  string ExplainNPC;
	public  string ExplainPlayer;
	public  int monsterNum;
	public  string monsterType;
	public  int Schedule;
	public  Taskaward Award;
}

[System.Serializable]
public class Taskaward
{
	public GameObject Monster;
	public  float awardGold;
	public  float awardBlood;
	public  float awardExp;
}
