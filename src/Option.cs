/*
 * Options menu that turns music on or off through the saved "music" flag and the audios object,
 * switches between two help panels, and returns to the loader scene.
 */
using UnityEngine;

[System.Serializable]
public class Option : MonoBehaviour
{
public int laba;
public GameObject[] labaObj;
public GameObject movelist;
public GameObject listHelppre;
public GameObject listArenapre;
public Transform listpos;
public GameObject Helpobj;
public GameObject areObj;
	public GameObject about;
	
public void Start()
{
	// Both panels start hidden; HelpST shows about and Abowt shows Helpobj, and each hides the
	// other.
	Helpobj.SetActiveRecursively(false); 
	about.SetActiveRecursively(false); 
	
// A flag that was never saved reads as 1, so music counts as on; here labaObj[1] is the on icon
// and labaObj[0] the off icon, the reverse of the arrays in Pause.
laba = PlayerPrefs.GetInt("music",1);//获取声音开启类型   
print(laba);
if(laba == 1)
{
labaObj[1].active = true;
labaObj[0].active = false;
}
else
{
labaObj[1].active = false;
labaObj[0].active = true;
}
}

public void Update()
{
}

public void close()
{
Application.LoadLevel("loader"); 
}

public void HelpST()
{
print("help ");

Helpobj.SetActiveRecursively(false); 
about.SetActiveRecursively(true); 
}
public void Abowt()
{
print("Abowt");

Helpobj.SetActiveRecursively(true); 
about.SetActiveRecursively(false); 
}
public void daxing()
{
print("da xing");
}

public void musicON()        
{        
PlayerPrefs.SetInt("music",1);        
// The flag is saved even when no audios object exists; Play or Pause is called only when one is
// found.
audios a=FindObjectOfType(typeof(audios)) as audios;        
if(a)    
{        
a.Play();   
}
labaObj[1].active = true;
labaObj[0].active = false;  
}        
        
public void musicOFF()        
{        
PlayerPrefs.SetInt("music",0);        
audios a=FindObjectOfType(typeof(audios)) as audios;        
if(a)    
{        
a.Pause();        
}
labaObj[1].active = false;     
labaObj[0].active = true;   
} 
}
