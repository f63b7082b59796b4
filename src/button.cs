/*
 * Plays this object's audio whenever p is called while b is false.
 */
using UnityEngine;

[System.Serializable]
public class button : MonoBehaviour {
	
public	bool	b; 
public	AudioClip	buttons;
public	virtual void p () {
		if(!b)
 		 {
		audio.Play();
 		b=false;
		}
		}
		

	public virtual void Main () {}
	}
