/*
 * Forwards UI calls to LanControl, with jiaru going to GoJoin and shuaxin to GetRefresh.
 */
using UnityEngine;
	
[System.Serializable]
public class gojoin : MonoBehaviour
 {
    public LanControl LC;


 
    public void Update()
    {
    
    }

	public void jiaru()
	{
	LC.GoJoin();
	}
	public void shuaxin()
	{
   	LC.GetRefresh();     
	}





}
