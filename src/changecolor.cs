/*
 * Tracks a 20-second window that starts at the static lasttime. Once the window has passed while
 * nq is set, it repaints the target's skinned meshes white, leaving blue ones as they are, and
 * clears nq. OnGUI shows the seconds left, and HandEffect attaches timed effect copies to the
 * objects tagged handl and handr.
 */
using UnityEngine;

[System.Serializable]
public class changecolor : MonoBehaviour
{
	private int timeout=20;
	[System.NonSerialized]
	public static int lasttime=-20;
	public int s = 0;
	public string ss = string.Empty;
	public Touch touch;
	[System.NonSerialized]
	public static int xxxnum;
	private Transform target;
	public int wlasttime;
	private int woutime = 5;

	[System.NonSerialized]
	public static bool full;
	[System.NonSerialized]
	public static int ft;
	[System.NonSerialized]
	public static bool nq;

	private GameObject handl;
	private GameObject handr;
	public Transform shixueffect;

	public AudioClip nuSound;
	public Texture2D[] text2d;
	public int framesPerSecond = 10;



	public virtual void Start(){
		// Prefers the Player tag and falls back to players; Update needs one of them to exist in
		// the scene.
		if(GameObject.FindWithTag("Player"))
		target = GameObject.FindWithTag("Player").transform;
		else if(GameObject.FindWithTag("players"))
		target = GameObject.FindWithTag("players").transform;


	}

	public virtual void Awake(){
	handl = GameObject.FindWithTag("handl");
	handr = GameObject.FindWithTag("handr");
	}

	public virtual void Update(){

		Component[] renderers = target.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach (SkinnedMeshRenderer mf in renderers){
			// The condition does not depend on the renderer, so within a frame either every mesh
			// is repainted or none is.
			if (lasttime+timeout< Time.time && nq == true){
				if(mf.renderer.material.color != Color.blue)
				mf.renderer.material.color = Color.white;
				}

			if(Input.touchCount != 0)
				touch= Input.GetTouch(0);
		}
		// nq is cleared only after the loop, so every mesh gets repainted in the frame the window
		// ends.
		if (lasttime+timeout< Time.time) nq = false;

	}
	/// <summary>
	/// Spawns the effect on both hands, each copy with a 20-second lifetime.
	/// </summary>
	public virtual void HandEffect(){


		Transform leftEffect = Instantiate (shixueffect,handl.transform.position,handl.transform.rotation) as Transform;
		// Parenting to the hand makes the effect follow the hand's movement.
		leftEffect.parent = handl.transform;
		Destroy(leftEffect.gameObject,20);

		Transform rightEffect = Instantiate (shixueffect,handr.transform.position,handr.transform.rotation) as Transform;
		rightEffect.parent = handr.transform;
		Destroy(rightEffect.gameObject,20);

		}

	public virtual void OnGUI () {
		if (lasttime+timeout>Time.time )
		{
		// The remaining time is truncated, e.g. lasttime 100 at Time.time 105.6 leaves 14.4 and
		// shows 14.
		s=(int)(lasttime+timeout-Time.time);
		ss=""+s;
		GUI.Label(new Rect (120,30,140,40),ss);
	}
	}
}
