/*
 * Keeps per-character counts of five consumables, loaded in Start from PlayerPrefs under keys
 * prefixed with the selected character index. Each Add method adds its argument to one count,
 * saves the new total under the same key, and refreshes the UI through UIControlLoader.GetSelectXP
 * when a loader was found.
 */
using UnityEngine;

[System.Serializable]
public class PotionManage : MonoBehaviour {

	public int MinorHealthPotion;
	public int HealthPotion;
	public int RagePotion;
	public int ManaPotion;
	public int TransferRoll;
	int Selid;

public UIControlLoader uicl;

	void Start () {
// Selid stays 0 until Start runs, so an Add call made earlier reads and writes the "0…" keys; with
// Selid 2 the key is "2ChaMHPotion".
Selid=PlayerPrefs.GetInt("SelectP");
				MinorHealthPotion= PlayerPrefs.GetInt(Selid+"ChaMHPotion",0);
				HealthPotion=PlayerPrefs.GetInt(Selid+"ChaHPotion",0);
				RagePotion=PlayerPrefs.GetInt(Selid+"ChaRPotion",0);
				ManaPotion=PlayerPrefs.GetInt(Selid+"ChaMPotion",0);
				TransferRoll=PlayerPrefs.GetInt(Selid+"ChaTRoll",0);

			uicl=(UIControlLoader)FindObjectOfType(typeof(UIControlLoader));
	}
	
	public virtual void AddMHPotion(int i)
	{
		// The count has no bounds, so a negative i lowers it and can go below zero.
		MinorHealthPotion+=i;		
PlayerPrefs.SetInt(Selid+"ChaMHPotion", MinorHealthPotion);
if(uicl!=null)
uicl.StartCoroutine(uicl.GetSelectXP ());
	}
	public virtual void AddHPotion(int i)
	{
		HealthPotion+=i;
		
PlayerPrefs.SetInt(Selid+"ChaHPotion", HealthPotion);
if(uicl!=null)
uicl.StartCoroutine(uicl.GetSelectXP ());
	}
	public virtual void AddRPotion(int i)
	{
		RagePotion+=i;
		
PlayerPrefs.SetInt(Selid+"ChaRPotion", RagePotion);
if(uicl!=null)
uicl.StartCoroutine(uicl.GetSelectXP ());
	}
	public virtual void AddMPotion(int i)
	{
		ManaPotion+=i;
		
PlayerPrefs.SetInt(Selid+"ChaMPotion", ManaPotion);
if(uicl!=null)
uicl.StartCoroutine(uicl.GetSelectXP ());
	}
	
	public virtual void AddTRoll(int i)
	{
		TransferRoll+=i;
		
PlayerPrefs.SetInt(Selid+"ChaTRoll", TransferRoll);
if(uicl!=null)
uicl.StartCoroutine(uicl.GetSelectXP ());
	}
}
