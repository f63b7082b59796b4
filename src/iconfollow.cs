/*
 * Makes an inventory icon draggable under the UI camera, and on release acts on whichever GUI slot
 * the mouse is over. Setting gensui makes Update raise the static follow flag and start move,
 * which keeps the icon under the cursor. Whenever follow is false, Update snaps the icon back to
 * its local origin. OnMouseDown copies ID, num and myname into whichever of the SelectInventory,
 * CangKuInventory and SellInventory references are set. OnMouseUp then hit-tests the cursor
 * against the slot textures and calls the matching inventory method. Because follow is static,
 * releasing any icon ends every drag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class iconfollow : MonoBehaviour {
	public Color mouseOverColor = Color.blue;
	    public Camera UIcamera;
	    Color originalColor;
        [System.NonSerialized]
        public static bool huanJN;
        [System.NonSerialized]
	    public static bool follow;
        public bool gensui;
        public SelectInventory Selectpre;
        public CangKuInventory cangkupre;
        public SellInventory salepre;
        /// <summary>
        /// Belong is compared with "bag" and "cang" to choose which inventory handles reordering
        /// and moves.
        /// </summary>
        public string Belong;
        public int ID;
        public int num;
        public string myname;
	    public GUITexture[] iconGUI;
        public GUITexture[] iconbag;
        public GUITexture[] iconcang;
        public GUITexture selled;
        public GUITexture hecheng;
        public GUITexture mairu;
        public Vector3 pos;
        /// <summary>
        /// weizhi is filled with the starting world position when it is left at the zero vector.
        /// </summary>
        public Vector3 weizhi;
	    [System.NonSerialized]
	    public static bool hui;
        public GUITexture maiDes;
        public GUITexture iconxiaohao;
        public Pickup PU;
	
	public void Start () {
	        UIcamera = GameObject.Find("GUICamera").camera;
            if(weizhi == new Vector3(0,0,0))
               weizhi = transform.position;
	}
	
	public void Update () {
			if(gensui == true){
			    // gensui is cleared at once, so one request starts exactly one move coroutine.
			    gensui = false;
			    follow = true;
				StartCoroutine(move());
                }
				// This runs every frame, so once a drag ends the icon returns to its slot centre
				// on the next Update.
				if(follow==false && transform.localPosition != new Vector3(0,0,0)){
					transform.localPosition = new Vector3(0,0,0);
                    }
	}
	 public void  OnMouseUp (){
			    follow = false;
                // Both branches reset the local position; the (1,1,1) case only adds a print.
                if(weizhi == new Vector3(1,1,1)){
                	transform.localPosition = new Vector3(0,0,0);
                	print("0,0,0");
                }else{
                    transform.localPosition = new Vector3(0,0,0);
                }
                pos = Input.mousePosition;
                // Only a left-button release triggers the slot tests below.
                if(Input.GetMouseButtonUp(0)){
	    // Dropping on iconGUI slot 0 to 3 passes this item and that slot index to SetItem. iconGUI
	    // must have at least five entries, because index 4 is read next.
	    for(var i = 0 ;i<4; i++){
	    if(iconGUI[i] != null){
                if(iconGUI[i].GetScreenRect().Contains(pos)){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
	                Selectpre.InvpreNAME = myname;
                    Selectpre.SetItem(myname,i);
	            }
                }
	 }
	    // Slot 4 of iconGUI calls DesInved instead of SetItem.
	    if(iconGUI[4] != null){
                if(iconGUI[4].GetScreenRect().Contains(pos)){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
	                Selectpre.InvpreNAME = myname;
                	Selectpre.DesInved();
                }
	    }
                if(maiDes != null){
                if(maiDes.GetScreenRect().Contains(pos)){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
	                Selectpre.InvpreNAME = myname;
                    Selectpre.Desmai();
	            }
                }
                if(mairu != null){
                if(mairu.GetScreenRect().Contains(pos)){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
	                Selectpre.InvpreNAME = myname;
                    Selectpre.GetItem();
	            }
                }
                if(selled != null){
                if(selled.GetScreenRect().Contains(pos)){
                	salepre.InvpreID = ID;
	                salepre.InvpreNUM = num;
	                salepre.InvpreNAME = myname;
                    salepre.GetItem();
	            }
                }
               // iconbag and iconcang must each hold at least nine entries. For a bag icon,
               // dropping on bag slot i reorders it, and dropping on warehouse slot i moves it to
               // the warehouse. Warehouse icons mirror this: their own slot reorders, and a bag
               // slot moves the item back.
               for(var i = 0 ;i<9; i++){
               if(Belong=="bag"){
                if(iconbag[i].GetScreenRect().Contains(pos)){
                	Selectpre.InvprebagID = i;
                    Selectpre.ChangeOrder();
                }
                if(iconcang[i] != null){
                if(iconcang[i].GetScreenRect().Contains(pos)){
                	cangkupre.InvprebagID = i;
                	cangkupre.InvpreID = i;
                          Selectpre.movecang(myname);
                    }
                }
               }

               if(Belong=="cang"){
                if(iconcang[i].GetScreenRect().Contains(pos)){
                	cangkupre.InvprebagID = i;
                    cangkupre.ChangeOrder();
                }
                if(iconbag[i] != null){
                if(iconbag[i].GetScreenRect().Contains(pos)){
                	Selectpre.InvprebagID = i;
                	Selectpre.InvpreID = i;
                          cangkupre.movebag(myname);
                    }
                }
               }
                // An icon named "equ" dropped on bag slot i unequips through OffEqu, passing its
                // ID, num and the target slot.
                if(myname=="equ"){
                if(iconbag[i] != null){
                if(iconbag[i].GetScreenRect().Contains(pos)){
                            Selectpre.OffEqu(ID,num,i);
                    }
                }
               }
               }
                // The hecheng target passes ID and num but not myname; the name goes to
                // movehecheng as its argument instead.
                if(hecheng != null){
                if(hecheng.GetScreenRect().Contains(pos)){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
                    Selectpre.movehecheng(myname);
	            }
                }
    }
	}
	 public void  OnMouseDown (){
                if(Selectpre){
                	Selectpre.InvpreID = ID;
	                Selectpre.InvpreNUM = num;
	                Selectpre.InvpreNAME = myname;
	                // Warehouse icons pass Belong rather than myname, so liangDown receives "cang"
	                // for them.
	                if(Belong != "cang")
                       Selectpre.liangDown(myname,ID);
                    else
                       Selectpre.liangDown(Belong,ID);
                }
                // Only icons named "inv" write their data into the warehouse inventory.
                if(myname == "inv" && cangkupre){
                	cangkupre.InvpreID = ID;
	                cangkupre.InvpreNUM = num;
	                cangkupre.InvpreNAME = myname;
                    }
                if(salepre){
                	salepre.InvpreID = ID;
	                salepre.InvpreNUM = num;
	                salepre.InvpreNAME = myname;
                    salepre.GetProperty("ON");
                    }
	}
   public IEnumerator move () {
        Vector3 screenSpace = UIcamera.WorldToScreenPoint(transform.position);
        // offset keeps the grab point fixed. If the icon centre starts 0.1 world units right of
        // the cursor, it stays 0.1 units right for the whole drag.
        Vector3 offset = transform.position - UIcamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
        while (follow) {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPosition = UIcamera.ScreenToWorldPoint(curScreenSpace) + offset;
            transform.position = curPosition;
            // The local z is forced to -60 every frame, so the icon's depth within its parent
            // stays fixed while it is dragged.
            transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y,-60);
            yield return null;
        }
    }
}
