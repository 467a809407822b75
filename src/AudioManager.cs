/*
 * Keeps a single AudioManager across scene loads. Awake destroys the object of any later copy and
 * keeps the first one, whose AudioSource PlayOnce uses for one-shot clips, so PlayOnce needs that
 * Awake to have run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
    public static AudioManager instance;

    public AudioClip takeSound, jumpSound, rotateSound, wrongSound, successSound, clickSound, sweepSound,
                     butPlaySound, pressSound, eraseSound, pickSound, flipSound, winSound;

    private AudioSource source;

    void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        source = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public static void PlayOnce(AudioClip _clip)
    {
        instance.source.PlayOneShot(_clip);
    }
}
