/*
 * On the client that owns this networked object, creates the on-screen move and jump sticks, plus
 * the attack and three skill sticks outside level 5, and gives each skill display the same
 * PrivateStatus. Each frame it writes stick axes and button states into static fields, so every
 * reader sees the one shared input state. Update runs only while the player is controllable and
 * alive, and an attack or skill press switches the player into battle mode.
 */
using UnityEngine;

[System.Serializable]
public class alljoy : MonoBehaviour
{
	[System.NonSerialized]
	public static float v;
	[System.NonSerialized]
	public static float h;
	[System.NonSerialized]
	public static bool jumpButton;
	[System.NonSerialized]
	public static bool attackButton;
	[System.NonSerialized]
	public static bool skill1Button;
	[System.NonSerialized]
	public static bool skill2Button;
	[System.NonSerialized]
	public static bool skill3Button;
	private Joystick moveJoystick;
	private Joysticks rotateJoystick;
	private Joysticks attack;
	private Joysticks skill1;
	private Joysticks skill2;
	private Joysticks skill3;

	public GameObject moveJoy;
	public GameObject jumpjoy;
	public GameObject attackjoy;
	public GameObject skill1joy;
	public GameObject skill2joy;
	public GameObject skill3joy;

	private GameObject joystickMoveGO;
	private GameObject joystickJumpGO;
	private GameObject joystickAttackGO;
	private GameObject joystickSk1GO;
	private GameObject joystickSk2GO;
	private GameObject joystickSk3GO;

	private bool getUserInput = true;

	private PrivateStatus Status;

	private zhuanshow zhuanS;
	private chongshow chongS;
	private dunshow dunS;
	private attackshow attackS;

	public virtual void Awake() {

		// Copies owned by other peers create no controls and skip input reading in Update, so only
		// the owner writes the static fields.
		if(networkView.isMine)  getUserInput = true; else  getUserInput = false;

		Status = GetComponent<PrivateStatus>();

		if(getUserInput == true){
			joystickMoveGO = Instantiate(moveJoy) as GameObject;
			joystickMoveGO.name = "Joystick Move";
			moveJoystick = joystickMoveGO.GetComponent<Joystick>();


			joystickJumpGO = Instantiate(jumpjoy) as GameObject;
			joystickJumpGO.name = "Joystick Jump";
			rotateJoystick =  joystickJumpGO.GetComponent<Joysticks>();

			// In level 5 only move and jump exist, so attack and the skill fields stay null and
			// Update leaves their buttons alone.
			if(Application.loadedLevel!=5){
			joystickAttackGO = Instantiate(attackjoy) as GameObject;
			attackS = joystickAttackGO.GetComponent<attackshow>();
			attackS.PS = Status;
			joystickAttackGO.name = "Joystick Attack";
			attack =  joystickAttackGO.GetComponent<Joysticks>();

			joystickSk1GO = Instantiate(skill1joy) as GameObject;
			dunS = joystickSk1GO.GetComponent<dunshow>();
			dunS.PS = Status;
			joystickSk1GO.name = "Joystick Skill1";
			skill1 =  joystickSk1GO.GetComponent<Joysticks>();

			joystickSk2GO = Instantiate(skill2joy) as GameObject;
			chongS = joystickSk2GO.GetComponent<chongshow>();
			chongS.PS = Status;
			joystickSk2GO.name = "Joystick Skill2";
			skill2 =  joystickSk2GO.GetComponent<Joysticks>();

			joystickSk3GO = Instantiate(skill3joy) as GameObject;
			zhuanS = joystickSk3GO.GetComponent<zhuanshow>();
			zhuanS.PS = Status;
			joystickSk3GO.name = "Joystick Skill3";
			skill3 =  joystickSk3GO.GetComponent<Joysticks>();
			}
			Joystick.funk = false;
			Joysticks.funk = false;
		}
	}


	public virtual void GanBack() {
		// DontRequireReceiver stops SendMessage from logging an error when nothing on the stick
		// handles back.
		if(moveJoystick) moveJoystick.SendMessage("back",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update() {

		if (getUserInput && ThirdPersonController.isControllable && !Status.dead) {

			if (moveJoystick != null) {
				v  = moveJoystick.position.y;
				h  = moveJoystick.position.x;
			}



			// With no touches, the keyboard axes overwrite the stick values read above, so the
			// stick drives movement only while a finger is on screen.
			if(Input.touchCount == 0){
				v = Input.GetAxisRaw("Vertical");
				h = Input.GetAxisRaw("Horizontal");
			}

			// Tilting so that the accelerometer z goes above 1 also counts as a jump.
			if(rotateJoystick.IsFingerDown()||Input.acceleration.z>1)
			jumpButton = true;
			else
			jumpButton = false;


			// The else pairs with the inner if, so when attack is null attackButton keeps its
			// earlier value; the three skill checks below work the same way.
			if(attack!=null)
			if(attack.IsFingerDown())
			attackButton = true;
			else
			attackButton = false;

			if(skill1!=null)
			if(skill1.IsFingerDown())
			skill1Button = true;
			else
			skill1Button = false;

			if(skill2!=null)
			if(skill2.IsFingerDown())
			skill2Button = true;
			else
			skill2Button = false;

			if(skill3!=null)
			if(skill3.IsFingerDown())
			skill3Button = true;
			else
			skill3Button = false;


			// Any attack or skill press zeroes movement for this frame and records battletime in
			// whole seconds, e.g. a Time.time of 12.7 stores 12.
			if (attackButton || skill1Button || skill2Button || skill3Button) {
				v = 0;
				h = 0;
				Status.battlemod=true;
				Status.battletime=(int)Time.time;
			}

		}
	}
}
