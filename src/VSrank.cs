/*
 * Shows the match result panel once and fills five star slots from the hero's Rank over Ranknum.
 */
using UnityEngine;
[System.Serializable]
public class VSrank :MonoBehaviour{

public GameObject obj;
public GameObject win;
public GameObject lose;
public GameObject[] star;
public GameObject[] Starpre;
public GameObject[] StarObj;
public float shenglv;
public float lv1;
public float lv2;
public PrivateStatus	pppp;
public int xx;
/// <summary>
/// gei lets Getrank act only on its first call.
/// </summary>
bool	gei;


public virtual void Start () {
gei=false;
	obj.SetActiveRecursively(false);
	}

public virtual void Getrank(PrivateStatus ps){
			if(!gei)
			gei=true;
			else
			return;
			
		// When ps is locally owned, win is hidden and rank gets -1; otherwise lose is hidden and
		// the local player's own hero (the chosen "SelectP") gets +1.
		if(ps.gameObject.networkView.isMine)
{
			obj.SetActiveRecursively(true);
		win.active=false;
		ps.AddRank(-1);
		
		}	else
{
			// Replaces ps with the locally owned hero whose SelectID matches the saved selection;
			// if none matches, ps keeps the passed value.
			foreach(PrivateStatus p in FindObjectsOfType(typeof(PrivateStatus)))
				if(p.networkView.isMine && p.SelectID == PlayerPrefs.GetInt("SelectP")) ps = p;
			obj.SetActiveRecursively(true);
		lose.active=false;
		ps.AddRank(1);
		
		}
		
		lv1=ps.Rank;
		lv2=ps.Ranknum;
		

	// With fewer than ten ranked games, every star uses Starpre[0]. At a 70 rate, stars 0–2 use
	// Starpre[2], star 3 uses Starpre[1] (70 − 60 − 10 = 0) and star 4 uses Starpre[0].
	for(int a=0;a<5;a++)
	{
		if(ps.Ranknum>=10){
		
		
		 shenglv=(lv1/lv2)*100;
		 if(shenglv-20*a>=20)
		StarObj[a]=Instantiate(Starpre[2])as GameObject;
		else
		 if(shenglv-20*a-10>=0)
		StarObj[a]=Instantiate(Starpre[1])as GameObject;
		else
		StarObj[a]=Instantiate(Starpre[0])as GameObject;
		}
		else
		StarObj[a]=Instantiate(Starpre[0])as GameObject;
		
		
		if(StarObj[a]!=null)
		{
			StarObj[a].transform.parent=star[a].transform;
		// Each star sits at the centre of its slot, offset to local z −1.
		StarObj[a].transform.localPosition=new Vector3(0,0,-1);
		}
	}
		
	}

public virtual void back () {
	
	// Saves Loaded as 17 before switching to scene index 20.
	PlayerPrefs.SetInt("Loaded",17);
		Application.LoadLevel(20);
		}

	public virtual void Main () {}
}
