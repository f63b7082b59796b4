/*
 * Shows the explosive panel with the count held by SelectInventory and a hint text, briefly slides
 * a panel in and out through Deb, and passes explosive use to the zhayao object in the scene.
 * Start hides the panel; show, UseZY and xiaoshi are triggered from other objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZhaYaoControl : MonoBehaviour {

	public GameObject[]ZhaYaoicon;
	public GameObject ZhaYaoUI;
	public SelectInventory trans;
	public SpriteText ZhaYaonum;
	public SpriteText ZhaYaotishi;
	private int ZYnum;
	
	public GameObject tex;
	public UIPanelManager UIPM;
	
	// Use this for initialization
	public void Start () 
	{
		trans = (SelectInventory)FindObjectOfType(typeof(SelectInventory));
		exit();
	}
	
	// Update is called once per frame
	public void Update () 
	{
	}
	
	public void show()
	{
		if(trans==null)
		trans = (SelectInventory)FindObjectOfType(typeof(SelectInventory));
		
		if(trans!=null)
		{
		// If no SelectInventory is found, ZYnum keeps its previous value, which starts at zero.
		ZYnum = trans.GetZY();
		ZhaYaonum.Text=ZYnum.ToString();
		}
		
		ZhaYaoUI.SetActiveRecursively(true);
		ZhaYaotishi.active=true;
		// With a positive count element 1 of ZhaYaoicon is hidden, and with none element 0 is, so
		// the array needs at least two entries.
		if(ZYnum>0)
		{
			ZhaYaoicon[1].SetActiveRecursively(false);
			ZhaYaotishi.Text="点击炸药图标以安装炸药";	
			 StartCoroutine(Deb());
		}
		else
		{
			ZhaYaoicon[0].active=false;
			ZhaYaotishi.Text="你需要找到商人购买强力炸弹来炸开岩石";
			 StartCoroutine(Deb());
		}
		
	}
	
	public void exit()
	{
		ZhaYaoUI.SetActiveRecursively(false);
		ZhaYaotishi.active=false;
	}
	
	zhayao ZhaY;
	public void UseZY()
	{
		print("===");
		ZhaY = (zhayao)FindObjectOfType(typeof(zhayao));
		if(ZhaY!=null)
		{
			// The panel closes only when use reports success.
			if(ZhaY.use())
			ZhaYaoUI.SetActiveRecursively(false);
		}
	
	}
	
	public void xiaoshi()
	{
		print("123123123");
		if(ZhaYaoUI.active)
		ZhaYaoUI.SetActiveRecursively(false);
	}
	
	
	
	/// <summary>
	/// Shows tex, brings panel 0 in for two seconds, then moves it back and hides tex 0.7 seconds
	/// later so the move-back can finish.
	/// </summary>
	public IEnumerator Deb()
	{
		
		tex.gameObject.SetActiveRecursively(true);
		
		UIPM.BringIn(0, UIPanelManager.MENU_DIRECTION.Forwards);
		
		yield return new WaitForSeconds(2);
		
		UIPM.MoveBack();
		yield return new WaitForSeconds(0.70f);
		
		tex.gameObject.SetActiveRecursively(false);
		

	}
}
