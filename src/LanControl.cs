/*
 * Runs a LAN lobby. Start reads the chosen mode from PlayerPrefs, and GetHost and GoHost create a
 * room. GetRefresh asks CCS for hosts and builds a scroll list of those whose names share the
 * mode's first two letters. Each listed host gets two UseNSobj copies kept at the host's own
 * index. jiaru stores the chosen index, and GoJoin joins that host with the typed password.
 */
using UnityEngine;
using System;

[Serializable]
public class NetWork
{
	public String name;
	public HostData cont;
	public int num;
}


[Serializable]
public class UseList
{
	public PrefabListItem preList;
	public int xx = 5;
}

[Serializable]
public class LanControl : MonoBehaviour
{
	public string MapStr;
	public ConnectGuiMasterServer CCS;
	public GameObject HostYes;
	public String LevelStr;
	public NetworkLevelLoad NLL;
	public int hum;
	public NetWork[] NetWorkObj;
	public GameObject ButtonPre;
	public  Transform[] buttonPos;
	public  GameObject[] buttonObj;
	public  UIButton UIbutton;
	public NetWork joinNetWorkObj;
	public NetWorkSelectObj NWSObj;
	public  SpriteText HostName;
	 public  Chat CT;
	
     //设置游戏场景
	 public  GameObject GamerList;
    //建立房间列表
	 public  GameObject ListObj;
	 public  UIScrollList UISL;
	 public  Transform ListPos;
	 public  PrefabListItem UseList;
     //Usepreitem单行景物的游戏信息调用
     public  UseList[] UFlist;
	 public  GameObject UseNSobj;
	 public  GameObject[] UseNSobjpre;
	 public  GameObject[] UseNSobjpre1;
	 public  NetWorkSelectObj UseNSo;
     //密码
     public  SpriteText mima;
     //输入用户密码的输入框
	 public  SpriteText shurumima;
	 public  GameObject HostGO;
	 public  GameObject JoinGO;
	 public  HostData[] NNwork;
	 public  GameObject[] biaoti;
	 public SpriteText tex;
	
	public string strname;



	//单行游戏信息调用NetWorkSelectObj
	public NetWorkSelectObj oo;
   //展现游戏房间信息
   public NetWork[] newNWSO;
	public UseList[] uu;
	public int mmm;


	//初始游戏为战斗还是合作
	public virtual void  Start (){
		
	    HostYes.SetActiveRecursively(false);
		MapStr = PlayerPrefs.GetString("LanName");
		// VSmap sets hum to 1 and HZmap sets it to 7. Any other stored string leaves LevelStr, hum
		// and both title objects untouched. GoHost passes hum first to CCS.GoLan.
		if(MapStr =="VSmap"&& MapStr != null)
		{
			 biaoti[0].active= true;
			 biaoti[1].active= false;
			 print("dui zhan");
			 LevelStr = "VSmap";
		     hum =1;
			
		}
		else if(MapStr =="HZmap"&& MapStr != null)
		{
			 biaoti[1].active= true;
			 biaoti[0].active= false;
			 LevelStr = "HZmap"; 
			 print("he zuo");
		     hum =7;
		
		}
		
		CCS.StartLan();
		HostGO.SetActiveRecursively(false);
		JoinGO.SetActiveRecursively(false);
	}

	public virtual void  Update (){
	}
	
	public virtual void back()
	{
		// Scene index 4 is also the only scene where LoadedUI stays active.
		Application.LoadLevel(4);
	}
	
	//建立游戏
	public virtual void  GetHost (){
		tex.Text ="如果你不想被打扰，请设置一个密码";
		HostGO.SetActiveRecursively(true);
		JoinGO.SetActiveRecursively(false);
			CCS.StartLan();
		HostYes.SetActiveRecursively(true);
		
         
	}
	
	public virtual void  GoHost (){
		tex.Text =" now loading ....";
		print("---"+HostName+"+++");
		// An empty room name sends nothing. Otherwise the level is prefixed to the name, so
		// "VSmap" and "Room" give "VSmapRoom", whose first two letters GetRefresh later matches
		// against MapStr.
		if(HostName.Text != string.Empty)
		{
		     strname =LevelStr+HostName.Text;
		     CCS.GoLan(hum ,strname ,mima.Text);
		     NLL.GoLan(LevelStr ,1);
		}
	}
	
	//得到多个游戏并显示
	public virtual void  GetRefresh (){
		
		print("yun xing");
		
		tex.Text =string.Empty;
		HostGO.SetActiveRecursively(false);
		JoinGO.SetActiveRecursively(true);
		HostYes.SetActiveRecursively(false);

        CCS.StartLan();
		
		if(NNwork != null)
		{
			// Old entries are nulled so that the array handed to CCS.shuaxin holds no hosts from
			// an earlier refresh.
			for(var i=0;i<NNwork.Length;i++)
			{
				if(NNwork[i] != null)
				NNwork[i]=null;
			}
		}
		
		
	
		
		//重置前清除《代码记忆体》之记忆
		
	    NNwork =CCS.shuaxin(NNwork );

		// Builds a list only when the host count is below the uu length, because each listed host
		// reuses the uu slot at its own index; entries emptied above and not refilled list nothing.
		if(NNwork!=null &&NNwork.Length <uu.Length)
		{
		    buttonObj = new GameObject[NNwork.Length];
			//单一游戏
			newNWSO = new NetWork[NNwork.Length];
	
			// Copies made by the previous refresh are destroyed here, before the arrays holding
			// them are replaced and their references are lost.
			for(var dex = 0; dex<UseNSobjpre1.Length ;dex++)
			{
		        if(UseNSobjpre1[dex] != null)
				Destroy(UseNSobjpre1[dex]);
			}
			
		    UseNSobjpre = new GameObject[NNwork.Length];

		    UseNSobjpre1 = new GameObject[NNwork.Length];
			
			UFlist = new UseList[NNwork.Length];

			for(var i=0;i<NNwork.Length;i++)
			{
		        if(NNwork[i] != null && NNwork[i].gameName != string.Empty)
				{
					//挑选同类游戏
				    if(NNwork[i].gameName.Substring(0,2)==MapStr.Substring(0,2))
				    {
			            UseNSobjpre[i] = Instantiate(UseNSobj) as GameObject;
			            UseNSobjpre1[i] = Instantiate(UseNSobj) as GameObject;
					    // The first copy learns its host index and this controller, and the second
					    // becomes the visible list item.
					    UseNSo =(NetWorkSelectObj) UseNSobjpre[i].GetComponent(typeof(NetWorkSelectObj));
			            UseNSo.num = i;
			            UseNSo.LC = this;
						UFlist[i] = uu[i];
						print((UFlist[i].xx)+"0");
						print((UFlist[i].preList)+"1");
						print((UseNSobjpre1[i])+"2");
						print((UFlist[i].preList.item)+"3");
						UFlist[i].preList.item = UseNSobjpre1[i] ;
						UFlist[i].preList.itemText =NNwork[i].gameName;
		                print(i+"--"+ NNwork[i].gameName);
					}
					else
					{
						print(NNwork[i].gameName);
					}

					// The list item's NetWorkSelectObj keeps its paired copy in Des. Both slots
					// are filled together or both stay null.
					if(UseNSobjpre1[i] != null)
					oo =(NetWorkSelectObj) UseNSobjpre1[i].GetComponent(typeof(NetWorkSelectObj));
					if(UseNSobjpre[i] != null)
				    oo.Des =UseNSobjpre[i];
				}
		                
			}
			
		    //生成多游戏列景图
		    if(ListObj != null)
			Destroy(ListObj);
		// A fresh list replaces the destroyed one under ListPos, at local z 25.
		ListObj = Instantiate(GamerList) as GameObject;
		ListObj.transform.parent = ListPos;
			ListObj.transform.localPosition= new Vector3(0,0,25);
		UISL =(UIScrollList) ListObj.GetComponent(typeof(UIScrollList));
		// prefabItems is sized to every host, but only slots with a created copy are filled; the
		// rest stay null.
		UISL.prefabItems = new PrefabListItem[NNwork.Length];
	
		    for(var h=0;h<NNwork.Length;h++)
		    {
		        if(UseNSobjpre1[h] !=null)
			    {
		            print(h+" -- "+NNwork[h].gameName +" --");
			    	UISL.prefabItems[h] = UFlist[h].preList;
				    UISL.prefabItems[h].item = UseNSobjpre1[h] ;
				    UISL.prefabItems[h].itemText = NNwork[h].gameName;
			    }
		    }
			
	
		}
	
	}
	public virtual void  jiaru (int i){
	       // This only records the index, which GoJoin uses to pick NNwork[mmm].
	       mmm=i;

		
	}
	
	//joingame
	public virtual void  GoJoin (){

		// Within this class only GetRefresh assigns ListObj, so joining waits until a list has
		// been built.
		if(ListObj != null)
		{
			tex.Text= "Connecting ...";
		    CCS.JoinLevel(NNwork[mmm],shurumima.Text);
			
		}
	}
	public virtual void Main ()
    {
    }
}
