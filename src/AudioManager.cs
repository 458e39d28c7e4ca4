/*
 * Keeps the most recently woken instance in a static field and plays sounds in two ways: a clip
 * loaded as "sound_" plus an id, played at a world point, or a given clip played once through its
 * own AudioSource, which Awake adds if the object has none. Both ways return silently while sound
 * is switched off.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, unless the player switched sound off (PlayerPrefs "sound" 1).
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager mInstance;

    public static AudioManager Instance
    {
        get { return mInstance; }
    }

    private AudioSource mAudioSource;

    void Awake()
    {
        mInstance = this;
        mAudioSource = GetComponent<AudioSource>();
        if (mAudioSource == null)
        {
            mAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    private static bool IsSoundOff
    {
        // GetInt gives 0 for a key never set, so sound is on until something stores 1.
        get { return PlayerPrefs.GetInt("sound") == 1; }
    }

    public void PlayAudio(int id, Vector3 pos, float volume)
    {
        if (IsSoundOff)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(ResourceManager.Load<AudioClip>(ResourceType.Sound, "sound_" + id), pos, volume);
    }

    public void PlayAudio(AudioClip clip)
    {
        if (IsSoundOff)
        {
            return;
        }
        mAudioSource.PlayOneShot(clip);
    }
}
