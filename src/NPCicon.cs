/*
 * Shows one of three marker objects over an NPC, chosen by the saved value under "Task" plus
 * NPCID; values 0, 1 and 2 show the matching marker and 3 hides all three.
 */
using UnityEngine;

[System.Serializable]
public class NPCicon : MonoBehaviour
{
private string key;
public GameObject[] fuhao;
public int NPCID;

public void Start()
{
Fuhao();
}
public void Fuhao()
{
key= "Task"+ NPCID;
// A key that was never saved reads as 0, so a fresh save shows the first marker; values outside 0
// to 3 leave the markers as they were.
if(PlayerPrefs.GetInt(key,0)==0)
{
fuhao[0].active=true;
fuhao[1].active=false;
fuhao[2].active=false;
}
if(PlayerPrefs.GetInt(key,0)==1)
{
fuhao[0].active=false;
fuhao[1].active=true;
fuhao[2].active=false;
}
if(PlayerPrefs.GetInt(key,0)==2)
{
fuhao[0].active=false;
fuhao[1].active=false;
fuhao[2].active=true;
}
if(PlayerPrefs.GetInt(key,0)==3)
{
fuhao[0].active=false;
fuhao[1].active=false;
fuhao[2].active=false;
}
}
}
