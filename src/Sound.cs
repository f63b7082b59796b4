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
        // A click plays only when the static flag b is false and at least half a second has passed
        // since the last one; b is never set true here.
        if (!b && (!(shijian >= Time.time)))
        {
            PlayAudioClip(buttons[i], this.transform.position, 0.5f);
            b = false;
            // The next click is allowed half a second later: at Time.time 3.7 the gate reopens at 4.2.
            shijian = Time.time + 0.5f;
        }
    }

    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        GameObject audioGameObject2 = default(GameObject);
        AudioSource audioSource2 = default(AudioSource);
        if (!(audiotime >= Time.time))
        {
            audioGameObject2 = new GameObject("One shot audio");
            audioGameObject2.transform.position = position;
            audioSource2 = (AudioSource)audioGameObject2.AddComponent(typeof(AudioSource));
            audioSource2.clip = clip;
            audioSource2.volume = volume;
            audioSource2.Play();
            // The temporary object removes itself once the clip has finished playing.
            Destroy(audioGameObject2, clip.length);
            audiotime = Time.time + 0.5f;
        }
        // When the throttle blocks playback, this returns null.
        return audioSource2;
    }
}
