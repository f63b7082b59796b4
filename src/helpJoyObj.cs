/*
 * Starts a help step on helpscreencontrol when a finger goes down on this object's Joystick or
 * Joysticks component, at most once per instance, tracked through help.
 */
using UnityEngine;

[System.Serializable]
public class helpJoyObj : MonoBehaviour {
	
	public Joystick js;
	public Joysticks jss;

	public int num;
	public bool help;
	public helpscreencontrol HSC;
	public bool JoyBool;
	public bool only5;

	
	// Use this for initialization
	public void Start () 
	{
	
	// With only5 set, references are looked up only in scene index 5; in other scenes they keep
	// their Inspector values.
	if(only5)
	{
	if(Application.loadedLevel==5)
		{
		HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
		js = (Joystick)GetComponent(typeof(Joystick));
		jss = (Joysticks)GetComponent(typeof(Joysticks));	
		}
	
	}
	else
	{
		HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
		js = (Joystick)GetComponent(typeof(Joystick));
		jss = (Joysticks)GetComponent(typeof(Joysticks));	
	
	}
	
	
	
	}
	
		
	// Update is called once per frame
	public void Update () 
	{
		// Joystick takes precedence over Joysticks. For Joystick the step must also be the next
		// one, e.g. num 3 fires only while HSC.num is 2; the Joysticks branch has no such order
		// check.
		if(js!=null)
		{
			if(js.IsFingerDown()&&HSC!=null&&!help&&num==HSC.num+1 )
			{
					help=true;
					print(gameObject);
					
				HSC.StartCoroutine(HSC.help(num,JoyBool));
			}
		}
		else if(jss!=null)
		{
		if(jss.IsFingerDown()&&HSC!=null&&!help)
		{
			print(num+" ======= "+(HSC.num+1));
			help=true;
			
			print(gameObject);
			HSC.StartCoroutine(HSC.help(num,JoyBool));
		}
		
		}
	

		
				
	}
	
	

}
