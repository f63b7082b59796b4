/*
 * Sets up the attack button: Awake finds the scene's SelectInventory and SkillsStats and takes the
 * first hand icon. In level 5, Start resets and disables the joystick and hides the button, its
 * ring and its moveshow. guiwei rescales the button's pixel inset to the screen height.
 */
using UnityEngine;

[System.Serializable]
public class attackshow : MonoBehaviour
{
	public PrivateStatus PS;
	public SelectInventory ST;
	[System.NonSerialized]
	public static bool show = false;
	public SkillsStats SS;
	public GUITexture GUIPic;
	public Texture2D[] icon;

	public bool xianshi = false;
	public Vector3 pos;
	public int nuqi = 0;

	private GUITexture gui;

	public Joysticks js;
	public bool shi5 = false;
	public GUITexture quan;
	public moveshow ms;

	private float insetX;
	private float insetY;
	private float insetWidth;
	private float insetHeight;

	public virtual void Awake(){
		gui = GetComponent<GUITexture>();
		ST = FindObjectOfType(typeof(SelectInventory)) as SelectInventory;
		SS = FindObjectOfType(typeof(SkillsStats)) as SkillsStats;
		js = GetComponent<Joysticks>();
		// Awake needs a SelectInventory in the scene, because the icon is read through ST.
		GUIPic = ST.iconhand[0];
		GetPic();
	}

	public virtual void Start(){
		if(Application.loadedLevel ==5){
		js.ResetJoystick();
		js.enabled = false;
		guiTexture.enabled = false;
		quan.guiTexture.enabled = false;
		shi5 = true;
		ms = GetComponent<moveshow>();
		ms.enabled = false;
		}

	}


	public virtual void Update () {

	}

	public virtual void GetPic(){

	}

	public virtual void guiwei(){

		gui = GetComponent<GUITexture>();
		// 0.0015625 is 1/640, so each inset value scales by Screen.height/640; at a height of 1280
		// an x of 100 becomes 200.
		insetX = gui.pixelInset.x *0.0015625f*Screen.height;
		insetY = gui.pixelInset.y *0.0015625f*Screen.height;
		insetWidth = gui.pixelInset.width *0.0015625f*Screen.height;
		insetHeight = gui.pixelInset.height *0.0015625f*Screen.height;
		gui.pixelInset = new Rect(insetX , insetY,insetWidth,insetHeight);

		// At a screen width of exactly 1024, the button is moved a further 75 pixels left.
		if(Screen.width ==1024)
		gui.pixelInset = new Rect(insetX-75 , insetY,insetWidth,insetHeight);
	}
}
