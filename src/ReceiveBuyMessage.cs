/*
 * Takes purchase results as string messages from the Android activity and adds blood stones
 * through a PrivateStatus component. Alipay, Mobile and GetCount only store their strings; Update
 * checks them every frame, pays out once, then overwrites the string so the same result is not
 * paid twice.
 */
using UnityEngine;

[System.Serializable]
public class ReceiveBuyMessage : MonoBehaviour
{
private string mobileCount="";
private string payMoney="";
private string mobileResult="";

private AndroidJavaClass jc;
private AndroidJavaObject jo;

private bool alipaySuccess=false;
private bool mobileSuccess=false;

private PrivateStatus addStone;

private bool canQuit=false;
   
public void Awake () {    
	// Keeps the game running while another activity has focus, so Update still checks for incoming
	// results.
	Application.runInBackground = true;    
}   

public void Start()
{
	// The PrivateStatus owner is looked up three seconds after Start, under HeroSelect when that
	// object exists and under HeroineSelect otherwise.
	Invoke("FindAdd",3);
}

public void FindAdd()
{
	if(GameObject.Find("HeroSelect"))
	{
		addStone = GameObject.Find("HeroSelect").GetComponent<PrivateStatus>();    
	
	}
	else
	{
		addStone = GameObject.Find("HeroineSelect").GetComponent<PrivateStatus>(); 
	}
}     
    
public void Update ()     
{    
// payMoney must exactly equal one of the three product strings; after a payout it is set to "00",
// which matches none of them, so the payout ends.
if(payMoney == "充值2元购买20个血石" || payMoney == "充值10元购买120个血石" || payMoney == "充值30元购买350个血石")
alipaySuccess = true;
else
alipaySuccess = false;
    // mobileResult is set to "failed" once it has been read, so one success message pays out once;
    // the amount comes from mobileCount, which GetCount must set first.
    if(mobileResult == "success")
    {
    mobileSuccess = true;
    mobileResult = "failed";
    }
    if(alipaySuccess)
    {
    AlipaySuccess();
    payMoney = "00";
    }       
    if(mobileSuccess)
    {
    MobileSuccess();
    mobileSuccess = false;
    }
}

 
public void AlipayInvoke (){
    jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    jo = jc.GetStatic<AndroidJavaObject>("currentActivity");   
    // Calls a Java method by name on the current Unity player activity.
    jo.Call("StartActivity0", "one");
}

public void MobileInvoke (){
    jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    jo = jc.GetStatic<AndroidJavaObject>("currentActivity");   
    jo.Call("StartActivity1", "one2");
}
    
public void Alipay (string money){
    payMoney = money;
}
    
public void Mobile (string result){
    mobileResult = result;
}

public void GetCount (string count)
{
mobileCount = count;
}

public void AlipaySuccess()
{
if(payMoney == "充值2元购买20个血石")
{
addStone.AddBloodStone(20);
}     
if(payMoney == "充值10元购买120个血石") 
{
addStone.AddBloodStone(120);
}    
if(payMoney == "充值30元购买350个血石")   
{
addStone.AddBloodStone(350);
}    
}

public void MobileSuccess()
{
// Counts 1, 5 and 10 give 20, 100 and 200 stones; any other count adds nothing.
if(mobileCount == "1")
{
addStone.AddBloodStone(20);
}   
if(mobileCount == "5")
{
addStone.AddBloodStone(100);
}   
if(mobileCount == "10")
{
addStone.AddBloodStone(200);
}
}
}
