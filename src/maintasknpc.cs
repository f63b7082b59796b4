/*
 * Decides whether this NPC belongs to the player's current main task and which of three fuhao
 * marker objects to show. The task id comes from PlayerPrefs under "MainTask" plus the selected
 * slot, defaulting to 901001. Ids that are 0, below 100000, or whose 2nd and 6th digits read "1"
 * and "2" are ignored. GetMinMax picks the range idmin to idMax from the id and the loaded scene
 * index. InTask tests the id against that range, and SetTaskId advances the saved id past idMax.
 * GetFuhao runs at start and after every SetTaskId, so the markers track the saved id.
 */
using UnityEngine;

[System.Serializable]
public class maintasknpc : MonoBehaviour {

         /// <summary>
         /// InTask treats idmin and idMax as inclusive bounds. SetTaskId treats ids below idMax as
         /// in progress and idMax itself as the step to advance past.
         /// </summary>
         public int idmin;
         public int idMax;
         /// <summary>
         /// Most methods reread this from PlayerPrefs first, so the field only holds the value from
         /// the latest read.
         /// </summary>
         public int MainTaskid;
         public MainTask MT;
         public int Selid;
         public string t;
        public SelectInventory trans;
        public bool Gett;
        /// <summary>
        /// fuhao needs at least three entries. GetFuhao turns all three off and then turns at most
        /// one on.
        /// </summary>
        public GameObject[] fuhao;
        public int npcid;
        public NPCui2 ui2;
	
	public void Start () {
                Selid = PlayerPrefs.GetInt("SelectP");
                t = "MainTask"+Selid;
                GetFuhao();
	}

	/// <summary>
	/// Example: with idmin 903006 and idMax 903008 in scene 5, a saved 903007 only sets Normaltj to
	/// 1. A saved 903008 is stored as 903009, which is not in the successor list below.
	/// </summary>
	public void SetTaskId () {
                   //获取任务
                   //主线任务ID
                    MainTaskid = PlayerPrefs.GetInt(t, 901001);

                    if(MainTaskid == 0 || MainTaskid < 100000)
                      return;

                    if((MainTaskid.ToString().Substring (1,1) + MainTaskid.ToString().Substring (5,1)) == "12")
                      return;

                    // If no row in GetMinMax matches, idmin and idMax keep their earlier values,
                    // and the comparisons below use those.
                    GetMinMax ();

                     if (MainTaskid >= idmin && MainTaskid < idMax) {
                	PlayerPrefs.SetInt("Normaltj", 1);
                    }
                    if(MainTaskid == idMax){
                  	PlayerPrefs.SetInt(t, idMax+1);
                        // Only these successor ids also set Normaltj. For example, idMax 904004
                        // saves 904005, which is in the list.
                        if(idMax+1 == 904005)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 905005)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 906005)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 907008)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 908006)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 909004)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 910004)
                        PlayerPrefs.SetInt("Normaltj", 1);
                        if(idMax+1 == 910006)
                        PlayerPrefs.SetInt("Normaltj", 1);
                    }

                    GetFuhao();
	}
	/// <summary>
	/// Refreshes the range and then registers this NPC as MainTN on the first MainTask found, if
	/// there is one.
	/// </summary>
	public void SetThis () {

                    GetMinMax ();

                    MT =  FindObjectOfType(typeof(MainTask)) as MainTask;
                    if (MT != null) {
                       MT.MainTN = this;
                    	}
	}

	/// <summary>
	/// Returns true only when the saved id lies within idmin to idMax inclusive. For ids 905002,
	/// 907002 and 908002, the SelectInventory check must also pass: allHaveShuijing for 908002, and
	/// HaveShuijing with the id for the other two.
	/// </summary>
	public bool InTask () {

            	// trans is looked up only when it has not been assigned.
            	if(trans == null)
                	trans = FindObjectOfType(typeof(SelectInventory)) as SelectInventory;

                    MainTaskid = PlayerPrefs.GetInt(t, 901001);


                    
                    if(MainTaskid == 0 || MainTaskid < 100000)
                      return false;
                    
                    if(MainTaskid == 905002 || MainTaskid == 907002 || MainTaskid == 908002){
                       if(MainTaskid == 908002){
 
                       Gett = trans.allHaveShuijing();
                        if(Gett == false){
               
        	               return false;
        	               }
        	               print(Gett+" get ");
                        }else{
                        
                       Gett = trans.HaveShuijing(MainTaskid);
                        if(Gett == false){
                
        	               return false; 
        	               }
        	               print(Gett+" get ");
                        }
        	              if(MainTaskid >= idmin && MainTaskid <= idMax){   
        	               return true;  }
        	              else
        	               return false;  
                     }else{
                     	 if(MainTaskid >= idmin && MainTaskid <= idMax){
        	               return true;
                           }else
                           return false;
        	              }

                     
	}
	
	/// <summary>
	/// Each row sets idmin to the current id itself, so the range starts where the player is. For
	/// example, 903007 in scene 5 gives idmin 903007 and idMax 903008. The id intervals do not
	/// overlap, so at most one row applies.
	/// </summary>
	public void GetMinMax () {

	MainTaskid = PlayerPrefs.GetInt(t, 901001);

	if(MainTaskid == 0 || MainTaskid < 100000)
		return;
	
	
	if((MainTaskid.ToString().Substring (1,1) + MainTaskid.ToString().Substring (5,1)) == "12")
		return;
         
                    if(MainTaskid >= 901001 && MainTaskid <= 901002 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 901002;}
                    if(MainTaskid >= 903001 && MainTaskid <= 903005 && Application.loadedLevel == 29) {idmin = MainTaskid; idMax = 903005;}
                    if(MainTaskid >= 903006 && MainTaskid <= 903008 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 903008;}
                    // Unlike the other rows, this one applies in every scene except index 29.
                    if(MainTaskid >= 904003 && MainTaskid <= 904004 && Application.loadedLevel != 29) {idmin = MainTaskid; idMax = 904004;}
                    if(MainTaskid >= 905003 && MainTaskid <= 905004 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 905004;}
                    if(MainTaskid >= 906001 && MainTaskid <= 906004 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 906004;}
                    if(MainTaskid >= 907003 && MainTaskid <= 907005 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 907005;}
                    if(MainTaskid >= 907006 && MainTaskid <= 907007 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 907007;}
                    if(MainTaskid >= 908003 && MainTaskid <= 908004 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 908004;}
                    if(MainTaskid >= 908005 && MainTaskid <= 908005 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 908005;}
                    if(MainTaskid >= 909002 && MainTaskid <= 909003 && Application.loadedLevel == 31) {idmin = MainTaskid; idMax = 909003;}
                    if(MainTaskid >= 910001 && MainTaskid <= 910002 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 910002;}
                    if(MainTaskid >= 910003 && MainTaskid <= 910004 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 910004;}
                    if(MainTaskid >= 910006 && MainTaskid <= 910007 && Application.loadedLevel == 5) {idmin = MainTaskid; idMax = 910007;}
         
                    
	}

	/// <summary>
	/// ui2 runs PlayerWork when it is set. At id 908005, heishuijing is also started on trans if
	/// trans is set.
	/// </summary>
	public void PlayWork (){
                    MainTaskid = PlayerPrefs.GetInt(t, 901001);
            if(ui2 != null){
                   ui2.StartCoroutine(ui2.PlayerWork());
                   print("gong zuo");
                   if(trans != null && MainTaskid == 908005)
                       trans.StartCoroutine(trans.heishuijing());
              }
	}

	public void GetFuhao () {
                    GetMinMax ();

                    MainTaskid = PlayerPrefs.GetInt(t, 901001);
                    // All markers are cleared before the guards, so any early return leaves this
                    // NPC with no marker.
                    fuhao[0].active = false;
                    fuhao[1].active = false;
                    fuhao[2].active = false;

                    if(MainTaskid == 0 || MainTaskid < 100000)
                      return;

                    // chapter is the 2nd and 3rd digits and step the 6th, e.g. 903006 gives
                    // chapter 3, step 6.
                    int chapter = int.Parse(MainTaskid.ToString().Substring (1,2)) ;
                    int step = int.Parse(MainTaskid.ToString().Substring (5,1)) ;

                    // NPC 2 shows a marker only for ids strictly between 902002 and 903006, and
                    // NPC 3 only strictly between 909002 and 910001. NPC 0 shows one only below
                    // 910007, and other npcid values are not limited.
                    if(npcid == 2)
                    if(MainTaskid >= 903006 || MainTaskid <= 902002)
                      return;
                    if(npcid == 3)
                    if(MainTaskid >= 910001 || MainTaskid <= 909002)
                      return;
                    if(npcid == 0)
                    if(MainTaskid >= 910007)
                      return;

                    // Step 1 outside chapter 3 shows fuhao[1], the listed chapter and step pairs
                    // show fuhao[0], and everything else shows fuhao[2]. For example, 904001 gives
                    // fuhao[1], 906004 gives fuhao[0], and 906002 gives fuhao[2].
                    if(step == 1 && chapter != 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[1].active = true;
                    }
                    else if(chapter == 3 && step == 1){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 3 && step == 6){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 4 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 5 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 6 && step == 4){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 7 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 8 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 9 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 10 && step == 6){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }
                    else if(chapter == 10 && step == 3){
                    	fuhao[0].active = false;
                        fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[0].active = true;
                    }else{
                    	fuhao[0].active = false;
                    	fuhao[1].active = false;
                        fuhao[2].active = false;
                    	fuhao[2].active = true;
                    }

	}
}
