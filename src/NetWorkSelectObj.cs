/*
 * A clickable entry in a list of network games; clicking it hands its stored NetWork and index to
 * LanControl, which joins that game.
 */
using UnityEngine;

[System.Serializable]
public class NetWorkSelectObj : MonoBehaviour
{
public NetWork NetWorkObj;
public NetWork nnn;
public LanControl LC;
public SpriteText SSS;
public GameObject Des;
public NetWorkSelectObj NWS;
public bool canDes;
public int num;
public void Start()
{
	// When Des is set, this entry takes the LanControl, NetWork and index from the component on
	// Des and then destroys Des.
	if(Des != null)
	{
		NWS = Des.GetComponent<NetWorkSelectObj>();
		LC = NWS.LC;
		NetWorkObj = NWS.NetWorkObj;
		nnn = NWS.NetWorkObj;
		num = NWS.num;
		Destroy(Des);
	}
	// Entries with canDes set remove themselves three seconds after Start.
	if(canDes)
	Destroy(gameObject,3);
}

public void Update () {
}
public void OnMouseDown()
{
if(LC != null && NetWorkObj != null)
{
LC.joinNetWorkObj = nnn;
LC.jiaru(num);
}
}

public void SetText(string str)
{
SSS.Text = "Name : "+str;
}
}
