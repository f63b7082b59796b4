/*
 * Runs a store panel in which an icon click picks an entry id, GetCom shows a confirmation object
 * and moves a highlight marker to that entry's slot with its description, and Buy carries out the
 * trade. Ids 6 and 7 swap bloodstone for money through PS. Id 8 draws an item from the loot table
 * into the inventory, at most three times, with the count saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyStore : MonoBehaviour {
	public Transform liang;
	public Transform[] invpos;
	public int downid;
	public GameObject yes;
	public bool Boo1;
	public bool Boo2;
	public bool Boo3;
	public bool Boo4;
	public bool Boo5;
	public bool Boo6;
	public bool Boo7;
	public PrivateStatus PS;
	public SpriteText shuoming;
	private LootTable LT;
	private InventoryItem zhaoyao;
	private SelectInventory trans;
	private bool jia;
	public DebugText Det;
	private int ZYnum;
	public SpriteText ZYnumText;
	public int m;
	public string mmm1;
	public string mmm2;
	public string mmm3;
	public int StoreCount;
	
	/// <summary>
	/// Shows the remaining bomb count as 3 minus the saved count, so a saved 1 displays 2.
	/// </summary>
	public IEnumerator  Start (){
		if (yes != null)yes.SetActiveRecursively(false);
		if(shuoming!=null)shuoming.Text=string.Empty;
		StoreCount = PlayerPrefs.GetInt("StoreCount" ,0);
		ZYnum = PlayerPrefs.GetInt("ZYnum" ,0);
		ZYnumText.Text=(3-ZYnum).ToString();
		LT = (LootTable) FindObjectOfType(typeof(LootTable));
		trans = (SelectInventory) FindObjectOfType(typeof(SelectInventory));
		yield return new WaitForSeconds (1);

		if (PS!=null) Jia();
	}

	public void  GetCom (){
		yes.SetActiveRecursively(true);
		liangDown(downid);
	}

	/// <summary>
	/// id must be a valid index into invpos. Ids outside 0–8 keep the previous description text.
	/// </summary>
	public void  liangDown ( int id  ){
		liang.position = invpos[id].position;
		if(id==0)shuoming.Text="IAP: 购买50血石";
		if(id==1)shuoming.Text="IAP: 购买 200 血石";
		if(id==2)shuoming.Text="IAP: 购买 1000 血石";
		if(id==3)shuoming.Text="IAP: 购买 3000 金币";
		if(id==4)shuoming.Text="IAP: 购买 10000 金币";
		if(id==5)shuoming.Text="IAP: 购买 10000 金币";
		if(id==6)shuoming.Text="花费 1 血石换取 120 金币";
		if(id==7)shuoming.Text="花费 10 血石换取 1200 金币";
		if(id==8)shuoming.Text="强力炸弹能炸开挡在路上的石头让你到达其他地图,花费50血石。";
	}

	public void  liangUp (){
		liang.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		if(shuoming!=null)shuoming.Text=string.Empty;
	}

	/// <summary>
	/// Each trade checks the balance before deducting. Ids 0–5 make no trade here and only hide the
	/// confirmation.
	/// </summary>
	public IEnumerator  Buy (){
		if(downid == 6)
		{
			if(PS.bloodstone>=1)
			{
				PS.AddMoney(120);
				PS.AddBloodStone(-1);
			}
			else Det.StartCoroutine(Det.Deb("没有足够的血石!"));
		}

		if(downid == 7)
		{
			if(PS.bloodstone>=10)
			{
				
				PS.AddMoney(1200);
				PS.AddBloodStone(-10);
			}
			else Det.StartCoroutine(Det.Deb("没有足够的血石!"));
		}
		if(downid == 8)
		{
			if(ZYnum<3)
			{
				if(PS.bloodstone>=50)
				{
					if(LT==null)
					{
						LT = (LootTable) FindObjectOfType(typeof(LootTable));
						trans = (SelectInventory) FindObjectOfType(typeof(SelectInventory));
					}
					// Uses the first item of the returned list.
					zhaoyao = LT.NewPickContentShuiJing(989)[0];
					// Bloodstone is spent only if the inventory accepts the item.
					if (trans.AddItem (zhaoyao)) {
						PS.AddBloodStone(-50);
						// Re-reads the saved count before adding one, so a stored 2 becomes 3, the
						// text shows 0, and the next attempt gets the limit message.
						ZYnum = PlayerPrefs.GetInt("ZYnum" ,0);
						ZYnum+=1;
						PlayerPrefs.SetInt("ZYnum", ZYnum);
						ZYnumText.Text=(3-ZYnum).ToString();
					}
				}
				else Det.StartCoroutine(Det.Deb("没有足够的血石!"));
			}
			else
			{
				Det.StartCoroutine(Det.Deb("限量供应，你只需要3个炸弹"));
			}
		}
		// The confirmation is hidden whatever the outcome.
		yes.SetActiveRecursively(false);

		while(Boo1||Boo2||Boo3||Boo4||Boo5||Boo6||Boo7)
		{
			Jia();
			yield return new WaitForSeconds (0.5f);
		}
	}

	public void  Jia (){

	}

	public void  Main (){
	}
}
