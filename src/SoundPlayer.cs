using UnityEngine;

/// <summary>
/// Plays the app's sounds through one AudioSource.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer instance;
    public AudioSource audioSource;
    public AudioClip buttonSound;
    public AudioClip bubblePopSound;
    public AudioClip beepSound;

    void Awake()
    {
        instance = this;
    }

    public void PlayButtonSound()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void PlayBubblePop()
    {
        audioSource.PlayOneShot(bubblePopSound);
    }

    public void PlaySimpleBeep()
    {
        audioSource.PlayOneShot(beepSound);
    }

    // Instruction clips play on the source itself, so StopClips cuts them off.
    public void PlayClip(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void StopClips()
    {
        audioSource.Stop();
    }
}
