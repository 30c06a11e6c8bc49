/*
 * Plays music and sound clips loaded from Resources by name. Each is gated by an on/off flag read
 * from the PlayerPrefs keys "Sound" and "Music", where 1 (the default) means on. The last instance
 * to wake becomes the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public int sound { get; set; } = 1;
    public int music { get; set; } = 1;
    [HideInInspector]
    public static AudioManager instance;
    void Awake()
    {
        instance = this;

        sound = PlayerPrefs.GetInt("Sound", 1);
        music = PlayerPrefs.GetInt("Music", 1);
    }
    void Update()
    {
    }
    public void PlayMusic(AudioSource musicPlayer, string name)
    {
        if (music == 1)
        {
            // Music is not restarted while the player is already playing, so a call with a
            // different clip name has no effect then.
            if (!musicPlayer.isPlaying)
            {
                AudioClip clip = Resources.Load<AudioClip>(name);
                musicPlayer.clip = clip;
                musicPlayer.Play();
            }
        }
    }
    public void PlaySound(AudioSource soundPlayer, string name)
    {
        if (sound == 1)
        {
            AudioClip clip = Resources.Load<AudioClip>(name);
            soundPlayer.clip = clip;
            soundPlayer.PlayOneShot(clip);
        }
    }
}
