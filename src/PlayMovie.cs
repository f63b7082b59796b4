/*
 * Loads the scene named "loader" as soon as this component starts.
 */
using UnityEngine;

[System.Serializable]
public class PlayMovie :MonoBehaviour{

public virtual void Awake(){
	
	}
	
	public virtual void Start () {
		
		Application.LoadLevel("loader");
		}


	public virtual void Main () {}
	}
