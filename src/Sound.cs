/*
 * Plays a button sound from the buttons array through a throwaway GameObject carrying an
 * AudioSource, destroyed once the clip has run. Two half-second gates apply: p checks the static
 * flag b and shijian, and PlayAudioClip checks audiotime, so a call within 0.5 s of the last sound
 * is dropped.
 */
using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour
{
    [System.NonSerialized]
    public static bool b = false;
    public AudioClip[] buttons;
    private float shijian = 0;
    private float audiotime = 0;
    public virtual void p(int i)
    {
        if (!b && (!(shijian >= Time.time)))
        {
            PlayAudioClip(buttons[i], this.transform.position, 0.5f);
            b = false;
            // The next click is allowed half a second later: at Time.time 3.7 the gate reopens at 4.2.
            shijian = Time.time + 0.5f;
        }
    }

    /// <summary>
    /// Returns null when the audiotime gate is still closed, so callers must allow for a null
    /// result.
    /// </summary>
    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        GameObject audioGameObject = default(GameObject);
        AudioSource audioSource = default(AudioSource);
        if (!(audiotime >= Time.time))
        {
            audioGameObject = new GameObject("One shot audio");
            audioGameObject.transform.position = position;
            audioSource = (AudioSource)audioGameObject.AddComponent(typeof(AudioSource));
            audioSource.clip = clip;
            audioSource.volume = volume;
            audioSource.Play();
            Destroy(audioGameObject, clip.length);
            audiotime = Time.time + 0.5f;
        }
        return audioSource;
    }
}
