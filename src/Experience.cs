/*
 * Computes cumulative experience needed per level, and Start prints levels 1 to 70. GetExperience
 * works in the public fields, so they keep the last call's values.
 */
using UnityEngine;

public class Experience : MonoBehaviour {
	public int extraExperience;
	public int TotalExperience;
	public int level = 0;
	public int exp = 0;
	public int addition = 0; //addition of the exp as the role level high
	public int ratio;
	// Use this for initialization
	void Start () {
	    for(int l = 1; l<71; l++)
		{
		    TotalExperience = GetExperience( l);
			print( "Level. " + l + "  -TotalExperience == " + TotalExperience );
		}
	}
	public int GetExperience(int lv)
	{
		// Level 1: exp 200+800=1000; ratio 212 gives addition 1000, so level 2 needs 2000.
		if(lv < 12)
		{
			exp = 200;
			addition = 800;
			level = 0;
			ratio  = 200;
			while(level< lv)
			{
				exp += addition;
			    ratio += (ratio*6/100 );
				addition += (ratio / 100) *100;
				
				level++;
			
			}
		
		}
		else
		{
			exp = 20600;
			level = 11;
			addition = 3100;
			while(level< lv)
			{
				// Level 12: addition (int)(3100×1.2)=3720, giving 24320.
				addition = (int)( addition * 1.2f);
				exp += addition;
			
				level++;
			
			}
				
		}
		
		return exp;

	}
	
}
