/*
 * Shows a random loading tip, then loads the scene whose build index was saved under the
 * PlayerPrefs key "Loaded". Awake fills the 40-entry tip array, picks one tip and reads the index.
 * Start runs after Awake, so LevelNum is already set when Start calls Application.LoadLevel.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadScreen : MonoBehaviour
{
	public UIProgressBar fuelMeter;
	public AsyncOperation async;
	public int mm;
	public bool load = false;
	public GameObject[] Beijing;
	public int LevelNum;
	public int ran;
	public String[] texts;
	public SpriteText EZtext;
	
	
	public virtual void  Awake (){
		// The array is rebuilt on each Awake with exactly 40 entries, matching the range used
		// below.
		texts = new String[40];
		texts[0] = "小提示:您的药水放在角色头像下面的药水管理器中，不会占用包裹。";
		texts[1] = "小提示:药水管理器可以展开并且放置不同药水。";
		texts[2] = "小提示:装备都有等级限制，必须达到最低等级要求才能装备。";
		texts[3] = "小提示:升级了别忘了使用新的技能点数去学习新的技能。";
		texts[4] = "小提示:点击角色头像可以查看角色具体状态数值。";
		texts[5] = "小提示:武器类别不同，角色技能也有所不同，别忘了学习新的技能。";
		texts[6] = "小提示:角色每升一级，就能获得不同能力的提升，同时获得一点技能点数。";
		texts[7] = "小提示:每个技能的等级上限为10级。";
		texts[8] = "小提示:您可以根据自己的喜好使用技能点提升技能等级，打造自己独一无二的角色";
		texts[9] = "小提示:某些高级装备必须使用血石才能激活";
		texts[10] = "小提示:您的角色会自动选择正前方的目标。";
		texts[11] = "小提示:连击点数越高，经验加成越大！";
		texts[12] = "小提示:队友模式下，您可以随时使用呼唤按钮召回队友。";
		texts[13] = "小提示:队友模式下，您可以随时切换装备栏给队友更换装备。";
		texts[14] = "小提示:某些高级装备需要一定量的血石来重新充能方可使用。";
		texts[15] = "小提示:近距离下点击NPC可与NPC对话或者交易。";
		texts[16] = "小提示:营地为安全区域，不会有怪物进入。";
		texts[17] = "小提示:盾挡技能如果怒气不够，会自动释放盾牌猛击";
		texts[18] = "小提示:你无法盾挡使你眩晕的技能，例如boss的重击。";
		texts[19] = "小提示:某些怪物也会使用盾挡技能，尝试从侧面或者背后攻击他们。";
		texts[20] = "小提示:某些技能如果命中则会返还一定怒气值";
		texts[21] = "小提示:队友模式下，队友所击杀的敌人灵魂会由你收取。";
		texts[22] = "小提示:你的队友不可以使用血瓶，但是可以收取血球补充体力。";
		texts[23] = "小提示:金钱和血石是人物共享的。";
		texts[24] = "小提示:你可以从npc处接受任务，完成任务可以得到额外奖励，当然你也可以完全无视他们。";
		texts[25] = "小提示:有些任务一天只能完成一次。";
		texts[26] = "小提示:你可以从商人那里购买装备，药水，甚至金币，血石。";
		texts[27] = "小提示:血石可以换购成金币，而金币无法购买血石。";
		texts[28] = "小提示:从商人处购买装备是很贵的，而你卖给他们却很便宜，当然了，无奸不商。";
		texts[29] = "小提示:蓄力技能通常伤害跟蓄能时间成正比。";
		texts[30] = "小提示:你只需要靠近就可以拾取怪物掉落的物品。";
		texts[31] = "小提示:有的物品在选择的时候以红框标记，这表示当前你还不能装备他。";
		texts[32] = "小提示:装备中，最好的装备以橙色字表示，然后依次是紫色，蓝色，绿色，白色，你可以击杀怪物获得装备，也可以从铁匠处购买新的装备，首领级的怪物要比普通怪物掉落好得多。";
		texts[33] = "小提示:游戏中死亡不会有任何惩罚。";
		texts[34] = "小提示:您的包裹栏是和跟随者共用的。";
		texts[35] = "小提示:您可以使用血石在战斗中复活。";
		texts[36] = "小提示:首领级怪物一定会掉落血石。至于数量，那得看你的运气了。";
		texts[37] = "小提示:任务日志中可以追踪最多10个任务。";
		texts[38] = "小提示:小地图可以在系统菜单中选择打开或者关闭";
		texts[39] = "小提示:使用血石来强化的物品会随机获得属性提升，物品只有一次强化机会。";
		// Integer Random.Range excludes its upper bound, so ran is 0 to 39 and always indexes a
		// filled entry. The 40 here must match the array size.
		ran = UnityEngine.Random.Range(0,40);
		EZtext.Text = texts[ran];
		// GetInt returns 0 when the key is absent, which would load build index 0.
		LevelNum = PlayerPrefs.GetInt("Loaded"); 
	}
	
	public virtual void  Start (){
		Application.LoadLevel(LevelNum);
	}
	
	public virtual void Main ()
    {
    }
}
