/*
 * Picks a random background texture and a random English tip when the scene starts. Start draws
 * one index into texture and applies that texture to this object's renderer material. It then
 * rebuilds the 29-entry tip array and reuses the same index field for a second draw, shown in
 * notestext.
 */
using UnityEngine;
using System;

[Serializable]
public class Loadback : MonoBehaviour
{
	/// <summary>
	/// Background choices assigned in the Inspector. Start needs at least one, since an empty array
	/// leaves no element for texture[index].
	/// </summary>
	public Texture[] texture;
	/// <summary>
	/// Holds the texture index first and then the tip index. The two draws are independent.
	/// </summary>
	private int index;
	public String[] texts;
	public SpriteText notestext;
	
	public virtual void  Start (){
		// Integer Random.Range excludes the upper bound, so with 3 textures index is 0, 1 or 2.
		index = UnityEngine.Random.Range(0,texture.Length);
		// Renderer.material gives this object its own material instance, so the texture change
		// does not reach other objects sharing the asset.
		GetComponent<Renderer>().material.mainTexture = texture[index];
		
		// Any tips set in the Inspector are replaced by these 29 built-in ones.
		texts = new String[29];
		texts[0]= "Tips:You really need enough wit and skills to combat with them, you know, they are not ” Loobies ” anymore.";
		texts[1]= "Tips:Put your potion in the potions manager which is under the head portrait, so it would not occupy your package. ";
		texts[2]= "Tips:You can place and display different potions in the potions manager.";
		texts[3]= "Tips:Each equipment has its grade limit, you can only use it when you reach relevant grade. ";
		texts[4]= "Tips:Don’t forget to learn new skills by using new skill point. ";
		texts[5]= "Tips:Your specific numerical value could be seen by clicking your head portrait. ";
		texts[6]= "Tips:Different weapons have different skills to be used, so again, don’t forget to learn new skills. ";
		texts[7]= "Tips:You will get different abilities and skill points every other level. ";
		texts[8]= "Tips:The rank top limit is 10 for every skill. ";
		texts[9]= "Tips:You can customize your character by using skill points according to your own preference. ";
		texts[10]= "Tips:Some high-ranking equipment could only got activated by bloodstone, and some need a number of bloodstone to recharge . ";
		texts[11]= "Tips:The role you played will chose the target right ahead automatically. ";
		texts[12]= "Tips:The higher your combo point is, the higher value will be added to your experience point. ";
		texts[13]= "Tips:Teammate mode: you can call your teammate back by pressing calling button, and change teammate’s equipment by shifting equipment sheet at any time. ";
		texts[14]= "Tips:Click NPC, you are able to talk or trade with NPC in short distance. ";
		texts[15]= "Tips:Sanctuary is safe area, no monsters. ";
		texts[16]= "Tips:About shield skill, It will gives out shield to punch if you didn’t get enough rage. ";
		texts[17]= "Tips:Some monster can also use shield skill, try to attack behind or beside. ";
		texts[18]= "Tips:The boss monster will explode when they die, dodge, if you could. ";
		texts[19]= "Tips:Some skill will return you certain rage point when you hit the target. ";
		texts[20]= "Tips:You will collect the souls of died enemy that killed by your teammate. ";
		texts[21]= "Tips:Your teammate can‘t use blood bottle but can add strength by taking blood cell. ";
		texts[22]= "Tips:Money and bloodstone as well as package sheet and storage, are shared by all roles. ";
		texts[23]= "Tips:You can take tasks then get extra awards from NPC, of course, you can ignore it. ";
		texts[24]= "Tips:Some tasks can only be done for one time in one day. ";
		texts[25]= "Tips:You can trade for equipment , potions, even gold or blood stone from merchant. ";
		texts[26]= "Tips:Pactrometer attack skills is in proportion to time. ";
		texts[27]= "Tips:You can pick up things dropped by monster when you closed to them. ";
		texts[28]= "Tips:Some chosen articles are signed in red box , which means that you can’t equip with it at present. ";
		// The bound comes from texts.Length, so adding or removing tips needs only a matching
		// array size above.
		index = UnityEngine.Random.Range(0,texts.Length);
		notestext.Text = texts[index];
	}
	
	public virtual void Main ()
    {
    }
}
