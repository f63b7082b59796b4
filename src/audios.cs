/*
 * At start, plays or pauses this object's audio according to the saved music flag, which defaults
 * to 1 (play). Other values change nothing.
 */
using UnityEngine;

[System.Serializable]
public class audios :MonoBehaviour{

	public virtual void Pause () {
		audio.Pause();
	}
	public virtual void Play () {
		audio.Play();
	}
	public virtual void Start () {
	if(PlayerPrefs.GetInt("music",1)==0)
	audio.Pause();
	if(PlayerPrefs.GetInt("music",1)==1)
	audio.Play();
	}

	public virtual void Main () {}
}
