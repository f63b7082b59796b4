/*
 * Loops in step with the datie clip: about 30% into each cycle, if datie is playing, it turns on a
 * scene emitter and plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tiezhang : MonoBehaviour {

	 public AudioClip tSound;
	 private GameObject particleObject;
	 private ParticleEmitter tiezhangp;

	 private bool aa = true;
	
	 public virtual void Awake ()
	{
		particleObject = GameObject.Find("tiezhanParticle");
		tiezhangp= (ParticleEmitter) particleObject.GetComponent(typeof(ParticleEmitter));
	}
	
	 public virtual IEnumerator Start ()
	{
		while (true) {
			// After the 30% wait, the frame wait and the 70% wait, one pass lasts about one clip
			// length.
			yield return new WaitForSeconds (animation ["datie"].length*0.3f);
			if (animation.IsPlaying("datie")) {
				tiezhangp.emit=true;
				audio.PlayOneShot(tSound,1/audio.volume);
			}
			yield return null;
			// Waiting one frame first keeps emit on for a single frame.
			tiezhangp.emit=false;
			yield return new WaitForSeconds (animation ["datie"].length*0.7f);
		}
	}


}
