/*
 * Produces random numeric task IDs and decodes IDs into Taskquest objects by reading fixed decimal
 * digit positions. MakeTask concatenates a category digit, a zero-padded two-digit monster type, a
 * two-digit count and a final variant digit of 1. GetTask reads those positions back, scales the
 * award by LevelStatus.leve and picks explanation text by the variant digit.
 */
using UnityEngine;

[System.Serializable]
public class TaskRequest : MonoBehaviour
{
	// 提前铺设好的任务清单
    public Taskquest loot;
	public string[] lootNPCExplain1;
	public string[] lootNPCExplain2;
	public string[] lootNPCExplain3;
	public string[] lootPlayerExplain1 ;
	public string[] lootPlayerExplain2;
	public string[] lootPlayerExplain3;
	public string[] lootPlayerExplain4;
	public Taskaward[] lootAward;
	
	private int IDspe;
	private int IDtype;
	private int IDnum;
	private int[] xiaobingInt = new int[] { 5, 3, 4, 6, 7, 8, 1, 2 };
	private int[] bossInt = new int[] { 12, 20, 14, 15, 16, 9, 10, 13, 24, 21, 11 };
	private int[] bigbossInt = new int[] { 13, 24, 21, 11 };
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		
	}
	
	/// <summary>
	/// Replaces the incoming task with a new one, and ID 0 returns null. The ID needs at least six
	/// digits: 105121 gives category 1, index 5, count 12, variant 1.
	/// </summary>
	public virtual Taskquest GetTask ( int TaskID,   Taskquest  task  )
	{
		if( TaskID == 0 )
		{
			return null;
		}
		task = new Taskquest();
		task.Award = new Taskaward();
		int typeDigit = int.Parse(TaskID.ToString().Substring(0, 1));
		int awardIndex = int.Parse(TaskID.ToString().Substring(1, 2));
		int monsterCount = int.Parse(TaskID.ToString().Substring(3, 2));
		// 判断任务类型
		switch (typeDigit)
		{
		    case 1:
		        task.questType = QuestType.monster;
		        break;
		    case 2:
		        task.questType = QuestType.boss;
		        break;
		    case 3:
		        task.questType = QuestType.Collect;
		        break;
		    case 4:
		        task.questType = QuestType.Dialogue;
		        break;
		}
		
		// The two-digit field indexes lootAward directly, so IDs from MakeTask need entries up to
		// index 24. Each amount is multiplied by the level, so 10 gold at leve 3 gives 30.
		task.Award.Monster = this.lootAward[awardIndex].Monster;
		task.Award.awardGold =  this.lootAward[awardIndex].awardGold * LevelStatus.leve;
		task.Award.awardBlood = this.lootAward[awardIndex].awardBlood * LevelStatus.leve;
		task.Award.awardExp =  this.lootAward[awardIndex].awardExp * LevelStatus.leve;
		
		string killText = "ni yao qu sha " + task.Award.Monster.ToString();
		string countText = monsterCount + " ge ";
		string rewardText = "wo hui jiang li ni " + task.Award.awardGold + " Gold " + task.Award.awardBlood + " Blood " + task.Award.awardExp + " Exp";
		int variant = int.Parse(TaskID.ToString().Substring(5, 1));
		// Variant 2 shows the composed kill text. Variants 1, 3 and 4 draw NPC lines at indices 1
		// to 9 and player lines at 1 to 3, since integer Random.Range excludes its maximum. Any
		// other variant leaves both texts unset.
		if(variant == 1)
		{
			task.ExplainNPC = lootNPCExplain1[ Random.Range(1,10) ];
			task.ExplainPlayer = lootPlayerExplain1[ Random.Range(1,4) ];
		}
		else if( variant == 2 )
		{
			task.ExplainNPC = killText + countText + rewardText;
			task.ExplainPlayer = lootPlayerExplain2[ Random.Range(1,4) ];
		}
		else if(variant == 3)
		{
			task.ExplainNPC = lootNPCExplain2[ Random.Range(1,10) ];
			task.ExplainPlayer = lootPlayerExplain3[ Random.Range(1,4) ];
		}
		else if(variant == 4)
		{
			task.ExplainNPC = lootNPCExplain3[ Random.Range(1,10) ];
			task.ExplainPlayer = lootPlayerExplain4[ Random.Range(1,4) ];
		}

		task.monsterNum =  monsterCount;
		task.Schedule = int.Parse(TaskID.ToString().Substring(5, 1));
		// The award is dropped after its values went into the text, so the returned task carries
		// none.
		task.Award = null;
		if( int.Parse(TaskID.ToString().Substring(1, 2)) < 10 )
			task.monsterType = "0" + int.Parse(TaskID.ToString().Substring(1, 2));
		else
			task.monsterType = "" + int.Parse(TaskID.ToString().Substring(1, 2));
		return task;
	}
	
	public virtual int  MakeTask ()
	{
		int returnValue = 0;
		// Integer Random.Range excludes 3, so the category is 1 or 2, choosing the regular or boss
		// type list.
		IDspe = Random.Range(1, 3);
		switch (IDspe)
		{
		    case 1: IDtype = xiaobingInt[ Random.Range(0, xiaobingInt.Length) ]; break;
		    case 2: IDtype = bossInt[ Random.Range(0, bossInt.Length) ]; break;
		    case 3: IDtype = Random.Range(31, 41); break;
		    case 4: IDtype = Random.Range(41, 51); break;
		}
		IDnum = Random.Range(1, 50);
		// A type below 10 is padded to two digits, and so is the count: type 1, monster 5, count 12
		// builds 105121, count 7 builds 105071.
		if (IDtype < 10)
			returnValue = int.Parse("" + IDspe.ToString() + "0" + IDtype.ToString() + IDnum.ToString("00") + "1");
		else
			returnValue = int.Parse("" + IDspe.ToString() + IDtype.ToString() + IDnum.ToString("00") + "1");
		return returnValue;
	}
}
