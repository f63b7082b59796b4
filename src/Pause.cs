/*
 * In-game pause menu that slides a panel in and out, toggles music, the minimap and a follower's
 * attack or follow mode, plays help videos, and leaves the level after a confirmation. Start sets
 * the toggle icons from the saved music flag and from the static minimap and fattack fields, which
 * keep their values when another scene loads. It then waits three frames before looking for a
 * follower, and shows the follower controls only when a FollowerAI or FollowerAIPet is found.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour
{
public int laba;
public GameObject[] labaObj;

public UIPanelManager UIPM;

public GameObject backqueren;
public GameObject helpye;

public GameObject MC;
public GameObject[] MCobj;
[System.NonSerialized]
public static bool minimap = true;
[System.NonSerialized]
public static bool fattack = true;

public GameObject SPanniu;
public conScript CS;
public GameObject gensui;
public GameObject[] FLobj;
public FollowerAI followai;
public FollowerAIPet followaiPet;
public GameObject buyChild;

public IEnumerator Start()
{
// In this menu labaObj[0] is the music-on icon and labaObj[1] the off icon; a flag that was never
// saved reads as 1.
laba = PlayerPrefs.GetInt("music",1);//获取声音开启类型        
        if(laba == 1)        
        {        
        labaObj[1].active = false;
        labaObj[0].active = true;
        }        
        else        
        {        
        labaObj[1].active = true;
        labaObj[0].active = false;        
        }        
        
        
        // The map camera is looked up by name; with minimap off it is switched off and the off
        // icon MCobj[0] is shown.
        MC = GameObject.Find("MapCamera");
        if(!minimap)
        {        
        MC.gameObject.active=false;
        MCobj[1].active = false;
        MCobj[0].active = true;
        }        
        else        
        {
        MCobj[0].active = false;
        MCobj[1].active = true;
        }        
        
        if(SPanniu != null)
{
SPanniu.SetActiveRecursively(false); 
}

// The follower search runs only after three frames, so a follower created after this Start began
// can still be found.
yield return null;		
yield return null;		
yield return null;		
        
		followai = FindObjectOfType(typeof(FollowerAI)) as FollowerAI;		
		followaiPet = FindObjectOfType(typeof(FollowerAIPet)) as FollowerAIPet;    		
		// With no follower the follow controls stay hidden; otherwise they are shown with the icon
		// that matches fattack, the same as PetGensui does.
		if(followai == null && followaiPet == null)		
		{		
		if(gensui != null)		
		gensui.SetActiveRecursively(false); 		
		}		
		else		
		{		
		    gensui.SetActiveRecursively(true);        
        if(!fattack)         
        {         
        FLobj[1].active = false;    
        FLobj[0].active = true;    
        }         
        else         
        {    
        FLobj[0].active = false;    
        FLobj[1].active = true;  
        }
		}
}

public void Update()
{
}

public void PetGensui()
{
gensui.SetActiveRecursively(true);        
        if(!fattack)         
        {         
        FLobj[1].active = false;    
        FLobj[0].active = true;    
        }         
        else         
        {    
        FLobj[0].active = false;    
        FLobj[1].active = true;  
        }
}

public void close()
{
Application.LoadLevel("loader");
}

public void back()
{
backqueren.SetActiveRecursively(true);
}        

/// <summary>
/// Disconnects from the network, then loads scene index 4 when the current scene index is 18 or 19,
/// and the loader scene otherwise.
/// </summary>
public void querenback()
{
backqueren.SetActiveRecursively(false);
Network.Disconnect();
if(Application.loadedLevel == 18 || Application.loadedLevel == 19)
	Application.LoadLevel(4);
else
	Application.LoadLevel("loader");
}
public void noback()
{
backqueren.SetActiveRecursively(false);
}  
      
public void HelpST()
{
SPanniu.SetActiveRecursively(true);
}

public void Abowt()
{
SPanniu.SetActiveRecursively(false);
}

public void moveout()
{
UIPM.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
}
/// <summary>
/// The help and buy sub-panels are hidden and BuyActive.a is reset to 0 before the slide back, so
/// they stay closed the next time moveout runs.
/// </summary>
public void moveback()
{
SPanniu.SetActiveRecursively(false);
buyChild.SetActiveRecursively(false);
BuyActive.a = 0;
UIPM.MoveBack();
}
public void musicON()        
{        
PlayerPrefs.SetInt("music",1);        
audios a=FindObjectOfType(typeof(audios)) as audios;        
if(a)    
{        
a.Play(); 
}
labaObj[0].active = true;
labaObj[1].active = false;  
}        
        
public void musicOFF()        
{        
PlayerPrefs.SetInt("music",0);        
audios a=FindObjectOfType(typeof(audios)) as audios;        
if(a)    
{        
a.Pause();    
}
labaObj[0].active = false;
labaObj[1].active = true;    
} 

/// <summary>
/// mapON and mapOFF store the choice in the static minimap field and switch the map camera and its
/// two icons.
/// </summary>
public void mapON()        
{        
minimap = true;
MCobj[0].active = false;
MCobj[1].active = true;
MC.SetActiveRecursively(true);
}        
        
public void mapOFF()        
{        
minimap = false;

MCobj[1].active = false;
MCobj[0].active = true;
MC.SetActiveRecursively(false);

}       


/// <summary>
/// Each SP method plays a bundled video full screen on black, and a touch cancels it.
/// </summary>
public void SP1()
{
print("bofang");
iPhoneUtils.PlayMovie("Basic.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);
}
public void SP2()
{
iPhoneUtils.PlayMovie("change.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);

print("bofang");
}

public void SP3()
{
iPhoneUtils.PlayMovie("Transaction.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);

print("bofang");
}

/// <summary>
/// Starts the followme coroutine on CS and sets fattack false; folowOFF calls attack instead and
/// sets fattack true.
/// </summary>
public void folowON()
{
CS.StartCoroutine( CS.followme());
fattack = false;
FLobj[1].active = false;
FLobj[0].active = true;
}
public void folowOFF()
{
CS.attack();
fattack = true;
FLobj[0].active = false;
FLobj[1].active = true;
}
}
