/*
 * Holds the warehouse inventory: an item array whose slots are saved to PlayerPrefs under "CI"
 * plus the slot index, with 0 for an empty slot. Every filled slot gets an icon instance under its
 * slot transform, and that icon is wired to this component's GetItem and given references to the
 * select, warehouse and sell inventories. The Invpre* fields act as the inputs of the move, swap
 * and add methods in place of parameters, so they must be set before those calls. Each change to
 * the array is written back through UpdateInven.
 */
using UnityEngine ;

[System.Serializable]
public class CangKuInventory : MonoBehaviour
{
    public string t;
    public InventoryItem[] inventory;
    public InventoryItem[] equipped;
    public EquipmentSlot[] equippedSlot;
    public GameObject[] Invicon;
    public Transform[] InviconPos;
    public SelectInventory trans;
    public CangKuInventory crans;
    public SellInventory srans;
    public GameObject[] Invpre;
    /// <summary>
    /// Current slot index, item ID, icon name and second slot index, read by AddItem,
    /// AddItemReturn, GetItem, ChangeOrder and movebag.
    /// </summary>
    public int InvpreID;
    public int InvpreNUM;
    public string InvpreNAME;
    public int InvprebagID;
    public UIButton UIbutton;
    public iconfollow invOn;
    public GUITexture[] iconbag;
    public UIControlLoader UIL;
    public int inventoryLength;
    public bool IsInvicon;
    public int SelectP;
    public GameObject pl;
    public WeaponSelectNet ws;
    public GUITexture[] iconcang;
    public Transform[] cangiconPos;
    public GameObject[] cangicon;
    public GameObject[] cangpre;
    public int cangID;
    private int a;
    private Inventorymaker InvMake;
    private InventoryItem tempitem;
    public void Awake ()
    {
    }
    public void GetInv ()
    {
        // The array is rebuilt from saved data only in scene 5; in any other scene this call does
        // nothing.
        if (Application.loadedLevel == 5) {
            inventory = new InventoryItem[inventoryLength];
            for (int i = 0; i < inventory.Length; i++) {
                inventory[i] = null;
                // Icons from an earlier load are destroyed before rebuilding, so repeated calls do
                // not leave stale icons behind.
                Destroy(Invpre[i]);
            }
            if (InvMake == null) 
                InvMake = FindObjectOfType(typeof(Inventorymaker)) as Inventorymaker;
            for (int i = 0; i < inventory.Length; i++) {
                t = "CI" + i;
                // A stored value of 0 means empty; any other value is looked up as an item ID
                // through the Inventorymaker.
                if (PlayerPrefs.GetInt(t, 0) != 0) {
                    InventoryItem Invtemp = null;
                    Invtemp = InvMake.FindItem(PlayerPrefs.GetInt(t, 0), Invtemp);
                    inventory[i] = Invtemp;
                    Invpre[i] = Instantiate(Invtemp.EZicon) as GameObject;
                    Invpre[i].transform.parent = InviconPos[i];
                    Invpre[i].transform.localPosition = new Vector3(0, 0, -1);
                    UIbutton = Invpre[i].GetComponent(typeof(UIButton)) as UIButton;
                    UIbutton.scriptWithMethodToInvoke = crans;
                    UIbutton.methodToInvoke = "GetItem";
                    invOn = Invpre[i].GetComponent(typeof(iconfollow)) as iconfollow;
                    invOn.cangkupre = crans;
                    invOn.Selectpre = trans;
                    invOn.salepre = srans;
                    invOn.ID = i;
                    invOn.myname = "inv";
                    invOn.Belong = "cang";
                    invOn.num = Invtemp.itemID;
                    // The first nine bag and warehouse icon textures are copied to each new icon,
                    // so both arrays need at least nine entries.
                    a = 0;
                    for (; a  < 9; a ++) {
                        invOn.iconbag[a] = iconbag[a];
                        invOn.iconcang[a] = iconcang[a];
                    }
                }
                if (PlayerPrefs.GetInt(t, 0) == 0) 
                    inventory[i] = null;
            }
        }
    }
    /// <summary>
    /// Places the item in slot InvpreID only when that slot is empty; an occupied slot leaves
    /// everything unchanged and returns false. The result is true only when a new icon was built
    /// for the slot.
    /// </summary>
    public bool AddItem (InventoryItem item)
    {
        if (inventory[InvpreID] == null) {
            inventory[InvpreID] = item;
            UpdateInven();
            trans.liangUp();
            if (Invpre[InvpreID] == null) {
                Invpre[InvpreID] = Instantiate(item.EZicon) as GameObject;
                Invpre[InvpreID].transform.parent = InviconPos[InvpreID];
                Invpre[InvpreID].transform.localPosition = new Vector3(0, 0, -1);
                UIbutton = Invpre[InvpreID].GetComponent(typeof(UIButton)) as UIButton;
                UIbutton.scriptWithMethodToInvoke = crans;
                UIbutton.methodToInvoke = "GetItem";
                invOn = Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
                invOn.Selectpre = trans;
                invOn.cangkupre = crans;
                invOn.salepre = srans;
                invOn.ID = InvpreID;
                invOn.num = InvpreNUM;
                invOn.myname = "inv";
                invOn.Belong = "cang";
                a = 0;
                for (; a < 9; a++) {
                    invOn.iconbag[a] = iconbag[a];
                    invOn.iconcang[a] = iconcang[a];
                }
                UpdateInven();
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Puts the item into slot InvpreID whatever the slot held, rebuilds its icon, and returns the
    /// item it displaced (null if the slot was empty). A null item changes nothing and returns
    /// null.
    /// </summary>
    public InventoryItem AddItemReturn (InventoryItem item)
    {
        if (item != null) {
            var previous = inventory[InvpreID];
            inventory[InvpreID] = item;
            UpdateInven();
            Destroy(Invpre[InvpreID]);
            Invpre[InvpreID] = Instantiate(item.EZicon) as GameObject;
            Invpre[InvpreID].transform.parent = InviconPos[InvpreID];
            Invpre[InvpreID].transform.localPosition = new Vector3(0, 0, -1);
            UIbutton = Invpre[InvpreID].GetComponent(typeof(UIButton)) as UIButton;
            UIbutton.scriptWithMethodToInvoke = crans;
            UIbutton.methodToInvoke = "GetItem";
            invOn = Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
            invOn.Selectpre = trans;
            invOn.cangkupre = crans;
            invOn.salepre = srans;
            invOn.ID = InvpreID;
            invOn.num = item.itemID;
            invOn.myname = "inv";
            invOn.Belong = "cang";
            a = 0;
            for (; a < 9; a++) {
                invOn.iconbag[a] = iconbag[a];
                invOn.iconcang[a] = iconcang[a];
            }
            UpdateInven();
            InventoryItem inva = null;
            // Afterwards the item with ID InvpreNUM is looked up and handed to the select
            // inventory; this needs InvMake, which is found in GetInv.
            inva = InvMake.FindItem(InvpreNUM, inva);
            trans.AddItemSelect(inva);
            return previous;
        }
        return null;
    }
    /// <summary>
    /// For an "inv" icon, records where the icon in slot InvpreID is now and sets it to follow.
    /// </summary>
    public void GetItem ()
    {
        iconfollow invotemp = null;
        if (InvpreNAME == "inv") {
            invotemp = Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
            invotemp.weizhi = Invpre[InvpreID].transform.position;
            invotemp.gensui = true;
        }
    }
    /// <summary>
    /// Passes the item at InvprebagID as itemDown and the item at InvpreID as itemUp, so Down is
    /// InvpreID and Up is InvprebagID.
    /// </summary>
    public void ChangeOrder ()
    {
        ChangeItemDown(inventory[InvprebagID], inventory[InvpreID], InvpreID, InvprebagID);
    }
    public void ChangeItemDown (InventoryItem itemDown, InventoryItem itemUp, int Down, int Up)
    {
        int i;
        Destroy(Invpre[Down]);
        // This checks slot Up before any change. For items A in slot 2 (Down) and B in slot 5
        // (Up), slot 5 gets A and slot 2's icon is rebuilt from B.
        if (inventory[InvprebagID] != null) {
            inventory[Up] = itemUp;
            Invpre[Down] = Instantiate(itemDown.EZicon) as GameObject;
            Invpre[Down].transform.parent = InviconPos[Down];
            Invpre[Down].transform.localPosition = new Vector3(0, 0, -1);
            UIbutton = Invpre[Down].GetComponent(typeof(UIButton)) as UIButton;
            UIbutton.scriptWithMethodToInvoke = crans;
            UIbutton.methodToInvoke = "GetItem";
            invOn = Invpre[Down].GetComponent(typeof(iconfollow)) as iconfollow;
            invOn.Selectpre = trans;
            invOn.cangkupre = crans;
            invOn.salepre = srans;
            invOn.ID = Down;
            invOn.num = itemDown.itemID;
            invOn.myname = "inv";
            invOn.Belong = "cang";
            i = 0;
            for (; i < 9; i++) {
                invOn.iconbag[i] = iconbag[i];
                invOn.iconcang[i] = iconcang[i];
            }
            UpdateInven();
        }
        Destroy(Invpre[Up]);
        // The check now reads the value written above, so a swap continues here: slot 2 gets B and
        // slot 5's icon is rebuilt from A.
        if (inventory[InvprebagID] != null) {
            inventory[Down] = itemDown;
            Invpre[Up] = Instantiate(itemUp.EZicon) as GameObject;
            Invpre[Up].transform.parent = InviconPos[Up];
            Invpre[Up].transform.localPosition = new Vector3(0, 0, -1);
            UIbutton = Invpre[Up].GetComponent(typeof(UIButton)) as UIButton;
            UIbutton.scriptWithMethodToInvoke = crans;
            UIbutton.methodToInvoke = "GetItem";
            invOn = Invpre[Up].GetComponent(typeof(iconfollow)) as iconfollow;
            invOn.Selectpre = trans;
            invOn.cangkupre = crans;
            invOn.salepre = srans;
            invOn.ID = Up;
            invOn.num = itemUp.itemID;
            invOn.myname = "inv";
            invOn.Belong = "cang";
            i = 0;
            for (; i < 9; i++) {
                invOn.iconbag[i] = iconbag[i];
                invOn.iconcang[i] = iconcang[i];
            }
            UpdateInven();
        } else {
            inventory[Down] = null;
            inventory[Up] = itemUp;
            Invpre[Up] = Instantiate(itemUp.EZicon) as GameObject;
            Invpre[Up].transform.parent = InviconPos[Up];
            Invpre[Up].transform.localPosition = new Vector3(0, 0, -1);
            UIbutton = Invpre[Up].GetComponent(typeof(UIButton)) as UIButton;
            UIbutton.scriptWithMethodToInvoke = crans;
            UIbutton.methodToInvoke = "GetItem";
            invOn = Invpre[Up].GetComponent(typeof(iconfollow)) as iconfollow;
            invOn.Selectpre = trans;
            invOn.cangkupre = crans;
            invOn.salepre = srans;
            invOn.ID = Up;
            invOn.num = InvpreNUM;
            invOn.myname = "inv";
            invOn.Belong = "cang";
            i = 0;
            for (; i < 9; i++) {
                invOn.iconbag[i] = iconbag[i];
                invOn.iconcang[i] = iconcang[i];
            }
            UpdateInven();
        }
    }
    /// <summary>
    /// Moves the "inv" icon's item out of slot InvpreID. If AddItem on crans accepts it, the source
    /// slot is just cleared.
    /// </summary>
    public void movebag (string Name)
    {
        if (Name == "inv") {
            InventoryItem inva = null;
            inva = InvMake.FindItem(InvpreNUM, inva);
            if (crans.AddItem(inva)) {
                Destroy(Invpre[InvpreID]);
                inventory[InvpreID] = null;
                UpdateInven();
            } else {
                Destroy(Invpre[InvpreID]);
                inventory[InvpreID] = null;
                var invo = trans.AddItemReturn(inva);
                AddItemReturn(invo);
                UpdateInven();
            }
        }
    }
    /// <summary>
    /// Writes every slot, so the saved keys always mirror the whole array.
    /// </summary>
    public void UpdateInven ()
    {
        for (int i = 0; i < inventory.Length; i++) {
            if (inventory[i] != null) {
                int id = inventory[i].itemID;
                string t = "CI" + i;
                PlayerPrefs.SetInt(t, id);
            } else {
                string t = "CI" + i;
                PlayerPrefs.SetInt(t, 0);
            }
        }
    }
    /// <summary>
    /// Removes every item carrying one of these three IDs, saving and destroying its icon as each
    /// one is found.
    /// </summary>
    public void heishuijing ()
    {
        for (int i = 0; i < inventory.Length; i++) {
            if (inventory[i] != null) {
                if (inventory[i].itemID == 580133 || inventory[i].itemID == 581133 || inventory[i].itemID == 582133) {
                    inventory[i] = null;
                    UpdateInven();
                    if (Invpre[i] != null) 
                        Destroy(Invpre[i]);
                }
            }
        }
    }
}
