/*
 * Makes a clickable pet model that loops sit, idle and look animations at random intervals and,
 * when clicked, asks the scene's SellInventory to select it by PetID.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectPet : MonoBehaviour
{	
	public int PetID;
	public SellInventory sell;
	
	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		animation.Play("sit");
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void OnMouseDown()
	{
		audio.Play();
		// A PetID of 0 is never sent for selection.
		if(PetID!=0 && !SpawnPrefab2.cooper)
		{	
			if(sell==null)
			{
				sell=(SellInventory)FindObjectOfType(typeof(SellInventory));
			}
			// The coroutine runs on sell's own behaviour, not this one.
			sell.StartCoroutine(sell.SelectPet(PetID));
		}
		
	}
	
	public void OnEnable()
	{
		animation.Play("sit");
		StartCoroutine(idle());
	}
		
	public IEnumerator idle()
	{
		while( true )
		{	
			// Integer Range excludes its maximum, so this wait is 10 to 24 whole seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(10,25));
			animation.CrossFade("idle0", 0.4f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(10,15));
			animation.CrossFade("look", 0.4f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(5,25));	
			animation.CrossFade("sit", 0.4f);	
		}
	}
}
